using UnityEngine;

public class StartUIBtn : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// WorldToScreenPoint returns pixels, keeping this screen-space element over the player
		// every frame.
		this.transform.position = Camera.main.WorldToScreenPoint(GameSystem.Instance.player.transform.position);
	}
}
