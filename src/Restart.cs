using UnityEngine;

public class Restart : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {		
		// Spins clockwise at 100 degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward * -100 * Time.deltaTime);		
	}
}
