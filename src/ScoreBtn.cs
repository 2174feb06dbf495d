/*
 * Button handler that plays the click sound and opens the Play Games leaderboard for GameSystem's
 * leaderboard ID.
 */
using UnityEngine;
using GooglePlayGames;

public class ScoreBtn : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowHighScories(){
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI (GameSystem.Instance.leaderBoard);
	}
}
