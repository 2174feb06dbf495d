/*
 * Moves objects tagged Wall back to just above the screen top with their rotation cleared, and
 * destroys anything else entering this trigger.
 */
using UnityEngine;

public class Destroyer : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "Wall")
		{
			other.gameObject.transform.position = new Vector3(other.gameObject.transform.position.x,GameSystem.Instance.targetWidth.y+
			                                                    GameSystem.Instance.cellSize/2, 0);
			other.gameObject.transform.rotation = Quaternion.identity;
		}
		else
			Destroy(other.gameObject);
	}
	
}
