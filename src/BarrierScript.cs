/*
 * Kills the player on unshielded contact and plays the shield sound the first time a shield
 * touches this barrier.
 */
using UnityEngine;

public class BarrierScript : MonoBehaviour {
	
	private bool clash;
	
	// Use this for initialization
	void Start () {
	
		clash = false;
	
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Player" && !MyPlayer.Instance.shield)
		{
	
			// The check keeps repeated hits from replaying the death sound once the state is
			// already Dead.
			if(GameStateManager.GameState != GameState.Dead)
				AudioSource.PlayClipAtPoint(GameSounds.Instance.deadSound,Camera.main.transform.position);
			GameStateManager.GameState = GameState.Dead;
		}
		if(other.gameObject.tag == "PlayerShield" && !clash)
		{
			AudioSource.PlayClipAtPoint(GameSounds.Instance.shieldSound,Camera.main.transform.position);
			clash = true;
		}
	}
}
