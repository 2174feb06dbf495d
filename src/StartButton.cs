/*
 * Pressing sets the state to Playing and releasing sets it to Paused. The button spins every
 * frame, and after a release it sits one scaleSize below the player.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {
	
	private bool mouseUp;
	
	
	
	void Start(){
		mouseUp = false;		
	}
	
	void OnMouseDown() {
		GameStateManager.GameState = GameState.Playing;	
		mouseUp = false;
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
	}
	
	void OnMouseUp(){
		GameStateManager.GameState = GameState.Paused;	
		mouseUp = true;
	}
	
	
	void Update () {		
		transform.Rotate(Vector3.forward * -100 * Time.deltaTime);
		if(mouseUp){			
			transform.position = new Vector3 (GameSystem.Instance.player.transform.position.x,GameSystem.Instance.player.transform.position.y - GameSystem.Instance.scaleSize,0); 
		}
	}

}
