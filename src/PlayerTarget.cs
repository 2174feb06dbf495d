/*
 * While a Barrier-tagged collider is inside this trigger, the barrier turns red and a sound plays.
 * Each frame the player and the target overlay are tinted red, and they return to white on exit. A
 * single bool tracks contact, so any exit clears it.
 */
using UnityEngine;

public class PlayerTarget : MonoBehaviour {

	
	bool col;
	Color myColor = new Color(1, 1, 1, 1);
	
	void OnTriggerEnter2D(Collider2D other) {
	    if (other.gameObject.tag == "Barrier") {					
			col = true;
			other.gameObject.renderer.material.color = Color.red;
			AudioSource.PlayClipAtPoint(GameSounds.Instance.targetSound, transform.position);
		}
    }
	
	void OnTriggerExit2D(Collider2D other) {	
	    if (other.gameObject.tag == "Barrier"){			
			col = false;
			other.gameObject.renderer.material.color = myColor;			
		}		
    }

	// Use this for initialization
	void Start () {
		col = false;
	}
	
	// Update is called once per frame
	void Update () {		
		if(col){			
			GameSystem.Instance.player.renderer.material.color = Color.red;
			GameSystem.Instance.playerTarget.renderer.material.color = Color.red;	
		}else{			
			GameSystem.Instance.playerTarget.renderer.material.color = myColor;
			GameSystem.Instance.player.renderer.material.color = myColor;			
		}		
	}
}
