/*
 * Singleton that holds the HUD texts and the menu buttons. ShowMenu takes a menu name, "Intro",
 * "Playing" or "Dead", and sets which buttons show and what the score, speed and best-score texts
 * read. Button handlers play a click sound, then open the leaderboard or achievements, sign out,
 * reload scene 0, or set the state to Playing. Start hides every button first, so only ShowMenu
 * brings them back.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;


public class UIScript : MonoBehaviour {
	
	private static UIScript instance = null;
	public static UIScript Instance {
		get {return instance;}
	}	
	
	public GameObject scoreUI;
	public Text scoreText;
	
	public GameObject speedUI;
	public Text speedText;
	
	public GameObject bestScoreUI;
	public Text bestScoreText;
	
	public GameObject yourScoreUI;
	public Text yourScoreText;
	
	public GameObject sendBtn;
	public GameObject highScoreBtn;
	public GameObject AchievementBtn;
	public GameObject restartBtn;
	public int fixSpeed;
	
	private bool show;
	
	
	// Use this for initialization
	void Start () {
		
		// A second UIScript destroys only this component and returns before it touches any UI.
		if(instance != null && instance != this){
			Destroy(this);
			return;
		}else{
			instance = this;
		}
		
		show = true;
		scoreText = scoreUI.GetComponent<Text>();
		speedText = speedUI.GetComponent<Text>();
		bestScoreText = bestScoreUI.GetComponent<Text>();
		yourScoreText = yourScoreUI.GetComponent<Text>();		
				
		// Because show is true, sendBtn starts hidden along with the other buttons.
		sendBtn.SetActive(!show);
		highScoreBtn.SetActive(false);
		restartBtn.SetActive(false);	
		AchievementBtn.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {		
		
		Rotate(restartBtn);
		
	}
	
	
	public void ShowScore(){
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		((PlayGamesPlatform) Social.Active).ShowLeaderboardUI (GameSystem.Instance.leaderBoard);
	}
	
	public void ShowAchievements(){
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		Social.ShowAchievementsUI();
	}
	
	public void SignOutGoogle(){
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		((PlayGamesPlatform) Social.Active).SignOut();
	}
	
	public void RestartGame(){
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		// Reloads the first scene. GameSystem's static sign-in flag keeps its value across the
		// reload.
		Application.LoadLevel(0);
	}
	
	public void StartGame(){
		GameStateManager.GameState = GameState.Playing;
		AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
		
	}
	
	public void ShowMenu(string menu){
		
		if(menu == "Intro"){			
			// The leaderboard and achievement buttons appear only after a successful sign-in.
			// Otherwise they keep their current state.
			if(GameSystem.authenticate == 1){
				highScoreBtn.SetActive(true);
				AchievementBtn.SetActive(true);
			}
			restartBtn.SetActive(false);
		}
		if(menu == "Playing"){			
			AchievementBtn.SetActive(false);
			highScoreBtn.SetActive(false);			
			scoreText.text = "SCORE\n" + GameSystem.Instance.score.ToString();
			
			// Maps the speed to a display value. Example: the starting -8 shows 1, and the -17 cap
			// shows 10. While slow is active, the text reads SLOW instead.
			fixSpeed = (int)(GameSystem.Instance.speed.y * -1) - 7;
			speedText.text = "SPEED\n" + (MyPlayer.Instance.slow ? "SLOW" : fixSpeed.ToString());
			
			//Show ingame score
		}
		if(menu == "Dead"){
			AchievementBtn.SetActive(false);
			highScoreBtn.SetActive(false);
			restartBtn.SetActive(true);			
			// Reads realMaxScore, which GameSystem.Update raises when the dead player's score
			// beats it.
			bestScoreText.text = "Best score:" + GameSystem.Instance.realMaxScore.ToString();
			yourScoreText.text = "Your score:" + GameSystem.Instance.score.ToString();
			
			
			//Show best score			
			//Show score			
		}
	}
	
	void Rotate(GameObject obj){
		obj.transform.Rotate(Vector3.forward * -100 * Time.deltaTime);
	}
	
}
