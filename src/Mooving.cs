using UnityEngine;

public class Mooving : MonoBehaviour {
	
	
	public Vector2 speed;
	public Vector3 move;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {		
		// Copied every frame so slow-down and speed-ups reach moving objects at once.
		speed = GameSystem.Instance.speed;
		rigidbody2D.velocity = speed;
		
	}
}
