/*
 * Reacts every frame to the global game state. It shows the matching menu, sets the time scale,
 * and enables the player, shield and target colliders only while Playing. Because these branches
 * run each frame, each state's actions repeat continuously instead of running once on entry. On
 * Dead it stops the scrolling, ends bonuses and rolls once for an interstitial ad.
 */
using System;
using UnityEngine;

public class GameLogic : MonoBehaviour {
	
	/// <summary>
	/// 0 means no ad roll has happened yet. Once set to 1..99 it is never reset here, so only the
	/// first death rolls.
	/// </summary>
	private int chanse;
	private BoxCollider2D PlayerBoxCol2d;
	private EdgeCollider2D PlayerEdgeCol2d;
	private CircleCollider2D PlayerShieldCircleCol2d;
	private EdgeCollider2D PlayerShieldEdgeCol2d;
	private BoxCollider2D PlayerTargetBoxCol2d;
	
	// Use this for initialization
	void Start () {
		
		chanse = 0;
		
		PlayerBoxCol2d = GameSystem.Instance.player.GetComponent<BoxCollider2D>();
		PlayerEdgeCol2d = GameSystem.Instance.player.GetComponent<EdgeCollider2D>();
		
		PlayerShieldEdgeCol2d = GameSystem.Instance.playerShield.GetComponent<EdgeCollider2D>();
		PlayerShieldCircleCol2d = GameSystem.Instance.playerShield.GetComponent<CircleCollider2D>();
		
		PlayerTargetBoxCol2d = GameSystem.Instance.playerTarget.GetComponent<BoxCollider2D>();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// The back key signs out of the Play Games platform before quitting. The cast requires
		// Social.Active to be that platform.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
			Application.Quit();
		}
		
		if(GameStateManager.GameState == GameState.Intro)
		{
			OffCols();
			ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
			Time.timeScale = 1;
			GUIScript.Instance.introMenu.SetActive(true);
			GUIScript.Instance.introMenu.transform.position = Vector3.zero;
			UIScript.Instance.ShowMenu("Intro");
			
		}
		if(GameStateManager.GameState == GameState.Playing)
		{
			OnCols();
			UIScript.Instance.ShowMenu("Playing");
			Time.timeScale = 1;
			
			// While Playing, the intro menu is moved far above the screen rather than deactivated.
			GUIScript.Instance.introMenu.transform.position =  new Vector3(0,GameSystem.Instance.targetWidth.y+GameSystem.Instance.scaleSize*11,0);
		}
		if(GameStateManager.GameState == GameState.Paused)
		{
			OffCols();
			GUIScript.Instance.introMenu.SetActive(true);
			GUIScript.Instance.introMenu.transform.position =  Vector3.zero;
			// A time scale of 0 also freezes physics and Invoke timers, so the spawner chain
			// pauses.
			Time.timeScale = 0;
		}
		
		if(GameStateManager.GameState == GameState.Dead)
		{
			OffCols();
			UIScript.Instance.ShowMenu("Dead");
			GameSystem.Instance.speed.y = 0;
			MyPlayer.Instance.EndBonuses();
			GUIScript.Instance.introMenu.SetActive(false);
			GUIScript.Instance.introMenu.transform.position = new Vector3(0,10,0);
			if (chanse == 0)
			{
				// Range(1,100) gives 1..99, so the ad shows with a 15-in-99 chance.
				chanse = UnityEngine.Random.Range(1,100);
				
				if(chanse <= 15)
					ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
			}
		}
	}
	
	void OnCols()
	{
		PlayerBoxCol2d.enabled = true;
		PlayerEdgeCol2d.enabled = true;
		PlayerShieldCircleCol2d.enabled = true;
		PlayerShieldEdgeCol2d.enabled = true;
		PlayerTargetBoxCol2d.enabled = true;
	}
	
	void OffCols()
	{
		PlayerBoxCol2d.enabled = false;
		PlayerEdgeCol2d.enabled = false;
		PlayerShieldCircleCol2d.enabled = false;
		PlayerShieldEdgeCol2d.enabled = false;
		PlayerTargetBoxCol2d.enabled = false;
	}
}
