/*
 * Holds the game's audio clips and publishes the first instance through a static accessor. Later
 * copies remove their own component. Instance stays null until Start runs.
 */
using UnityEngine;

public class GameSounds : MonoBehaviour {
	
	public AudioClip deadSound;
	public AudioClip shieldSound;
	public AudioClip scoreSound;
	public AudioClip clickSound;
	public AudioClip takeBonusSound;
	public AudioClip targetSound;
	
	private static GameSounds instance = null;
	public static GameSounds Instance
	{
		get { return instance; }
	}

	// Use this for initialization
	void Start () {
		
		if (instance != null && instance != this) {
			Destroy(this);
			return;
		} else {
			instance = this;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
