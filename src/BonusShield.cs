using UnityEngine;

/// <summary>
/// Marker component for the shield pickup; it holds no behaviour.
/// </summary>
public class BonusShield : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
