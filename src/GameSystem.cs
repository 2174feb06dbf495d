/*
 * Builds and runs the playfield. On start it activates the Play Games social platform and tries to
 * sign in while the static authenticate flag is still 0. It then loads the saved best score,
 * scales every prefab to an 11-column grid, tiles a background, places wall pieces, and spawns the
 * player, the bonus overlays, the destroyer, the spawner and the GUI. Other scripts reach it
 * through the static Instance and read or change its shared speed, spawnSpeed, score and sizes.
 * Each frame it reports score achievements, caps the speed and the spawn interval, and on death
 * saves and posts a new best score. Start must keep its step order, because each later step reads
 * sizes set by the earlier ones.
 */
using UnityEngine;
using GooglePlayGames;


public enum GameState
{
	Intro,
	Playing,
	Paused,
	Dead
}

public class GameSystem : MonoBehaviour {
	
	public Camera cam;
	public GameObject guiObject;
	public GameObject cell;
	public GameObject destroyer;
	public GameObject player;
	public GameObject playerTarget;
	public GameObject playerShield;
	public GameObject barrierSpawner;
	public GameObject wall; 
	public GameObject flag;
	public GameObject barrier;
	public GameObject slower;
	public GameObject shield;
	public GameObject target;
	public float scaleSize;
	public Vector3 scale;	
	public float cellSize;	
	public float playerPositionY;
	public Vector3 targetWidth;	
	public Vector2 speed;	
	public float spawnSpeed;
	private float displayWidth;
	private float displayHeight;
	public string score;
	public float colCellsX;	
	public float colCellY;	
	/// <summary>
	/// Mirrors the PlayerPrefs key "maxScore" as text; realMaxScore holds the same value as an int.
	/// </summary>
	private static string maxScore;
	public int realMaxScore;
	/// <summary>
	/// 0 means sign-in not tried, 1 means it succeeded, -1 means it failed. Because the field is
	/// static it survives a scene reload, so a restart does not prompt again.
	/// </summary>
	public static int authenticate;
	public string leaderBoard = "YOUR_LEADERBOARD_ID";
	
	
	private static GameSystem instance = null;
	public static GameSystem Instance {
		get {return instance;}
	}
	
	void Awake(){
		PlayGamesPlatform.Activate();
	}
		
	// Use this for initialization
	void Start () {
			
		
		if(cam == null){
			cam = Camera.main;			
		}		

		// A second GameSystem destroys only this component and returns before any setup runs.
		if(instance != null && instance != this){
			Destroy(this);
			return;
		}else{
			instance = this;
			
			if(authenticate == 0){
				// The callback may arrive after Start ends. UIScript.ShowMenu shows the
				// leaderboard and achievement buttons only once this flag is 1.
				Social.localUser.Authenticate((bool success)=>{					
				if(success)
					authenticate = 1;
				if(!success)
					authenticate = -1;
				});
			}
		}	

		
		GameStateManager.GameState = GameState.Intro;
		// Defaults to "0" when nothing is saved, then parses the text to an int for comparisons.
		maxScore = PlayerPrefs.GetString("maxScore","0");
		realMaxScore = System.Convert.ToInt32 (maxScore);


		score = "0";
		colCellsX = 11.0f;
		speed = new Vector2(0f,-8f);
		spawnSpeed = 0.8f;
		
		SizeCalculations();
		CreateBackground();	
		CreateWalls();
		InstantiateObjects();	

	}
	
	void SizeCalculations(){
			
		// Screens of at least 1080x1920 are treated as exactly that size; smaller screens use
		// their real pixel size.
		if(Screen.width >= 1080 && Screen.height >= 1920){
			displayWidth = 1080;
			displayHeight = 1920;			
		}else{
			displayWidth = Screen.width;
			displayHeight = Screen.height;
		}		
		Vector3 pixelsWidth_Height = new Vector3(displayWidth, displayHeight, 0.0f);
		targetWidth = cam.ScreenToWorldPoint(pixelsWidth_Height);
		// World half-width times two, split across colCellsX columns. Example: if the corner maps
		// to x=5.5, scaleSize = 5.5*2/11 = 1.
		scaleSize = targetWidth.x * 2 / colCellsX;		
		scale = new Vector3(scaleSize,scaleSize,scaleSize);
				
		cell.transform.localScale = scale;
		wall.transform.localScale = scale;
		barrier.transform.localScale = scale;
		flag.transform.localScale = scale;
		slower.transform.localScale = scale;
		shield.transform.localScale = scale;
		target.transform.localScale = scale;
		player.transform.localScale = scale;
		playerShield.transform.localScale = scale;
		playerTarget.transform.localScale = scale;
		
		// Measured from the scaled cell's rendered bounds, so every grid step below matches one
		// drawn cell.
		cellSize = cell.renderer.bounds.extents.x * 2; 
		
		
	}
	
	void CreateBackground(){
		GameObject background;
							
		float positionX = -targetWidth.x;
		float positionY = targetWidth.y;
		
		background = new GameObject();
		background.name = "Background";
		
		// Number of rows that cover the full screen height. Example: targetWidth.y 10 and cellSize
		// 1 give 20 rows, and the loop draws 21 rows.
		colCellY = targetWidth.y / cellSize * 2;
		
		for(int i = 1; i <= colCellY+1; i++){						
			// In that example, row 20 sits at y = 10-19 = -9, so the player starts two scale units
			// higher, at -7.
			if(i == (int)colCellY){					
				playerPositionY = positionY + scaleSize*2;				
			}
			for(int j = 1; j <= colCellsX; j++){
				Vector3 cellPosition = new Vector3(positionX,positionY,0);
				GameObject cellTemp = Instantiate(cell,cellPosition,Quaternion.identity) as GameObject;
				cellTemp.transform.parent = background.transform;						
				positionX += cellSize;								
			}
			positionX = -targetWidth.x;
			positionY -= cellSize;			
		}
		
	}
	
	void CreateWalls(){
		GameObject wallsGO;
		
	
		// Wall pieces mirror each other around x=0, half a cell inside each screen edge, starting
		// half a cell above the top. They step two cells down for colCellY/2+2 rows, which is 12
		// pairs for 20 rows.
		float positionX = targetWidth.x - cellSize/2;
		float positionY = targetWidth.y + cellSize/2;
		
		wallsGO = new GameObject();
		wallsGO.name = "Walls";
		
		for(int i = 1; i <= colCellY/2 + 2; i++){					
			
			Vector3 wallPositionLeft = new Vector3(positionX,positionY,0);
			Vector3 wallPositionRight = new Vector3(-positionX,positionY,0);
			GameObject wallLeft = Instantiate(wall,wallPositionLeft,Quaternion.identity) as GameObject;
			GameObject wallRight = Instantiate(wall,wallPositionRight,Quaternion.identity) as GameObject;
			wallLeft.transform.parent = wallsGO.transform;
			wallRight.transform.parent = wallsGO.transform;			
			positionY -= cellSize * 2;			
		}		
	}
	
	void InstantiateObjects(){
		
		// Overwrites the prefab fields with the spawned instances, so later code in MyPlayer and
		// PlayerTarget moves the objects in the scene. The shield and target overlays wait below
		// the screen, 3 and 4 half-heights under the bottom edge.
		player = Instantiate(player, new Vector3(0,playerPositionY,0),Quaternion.identity) as GameObject;
		playerShield = Instantiate(playerShield, new Vector3(0,-targetWidth.y - playerShield.renderer.bounds.extents.y * 3 ,0),Quaternion.identity) as GameObject;
		playerTarget = Instantiate(playerTarget, new Vector3(0,-targetWidth.y - playerTarget.renderer.bounds.extents.y * 4 ,0),Quaternion.identity) as GameObject;
		// Resizes the prefab's collider before spawning it, so the destroyer spans the full width
		// at one scale unit tall.
		destroyer.GetComponent<BoxCollider2D>().size = new Vector2(targetWidth.x*2,scaleSize);
		Instantiate(destroyer, new Vector3(0,-targetWidth.y - scaleSize * 3 ,0),Quaternion.identity);
		Instantiate(barrierSpawner,new Vector3(0,targetWidth.y,0),Quaternion.identity);	
		Instantiate(guiObject,new Vector3(0,targetWidth.y,0),Quaternion.identity);
		
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		
		
		
		// The score is text and is parsed for every check. Each milestone is reported on every
		// frame that the score stays at that value.
		if(System.Convert.ToInt32 (score) == 10){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_10_ID", 100.0, (bool success) => {});		
		}
		if(System.Convert.ToInt32 (score) == 50){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_50_ID", 100.0, (bool success) => {});		
		}
		if(System.Convert.ToInt32 (score) == 100){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_100_ID", 100.0, (bool success) => {});		
		}
		if(System.Convert.ToInt32 (score) == 250){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_250_ID", 100.0, (bool success) => {});		
		}
		if(System.Convert.ToInt32 (score) == 500){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_500_ID", 100.0, (bool success) => {});		
		}
		if(System.Convert.ToInt32 (score) == 1000){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_1000_ID", 100.0, (bool success) => {});	
		}
		// Reported while all three MyPlayer bonus flags are set at the same time.
		if(MyPlayer.Instance.slow && MyPlayer.Instance.shield && MyPlayer.Instance.target){		
			Social.ReportProgress( "YOUR_ACHIEVEMENT_ALL_BONUSES_ID", 100.0, (bool success) => {});		
		}	
		
		
		
		// Speed points downward, so its magnitude is capped at 17 from the starting 8. The spawn
		// interval gets a floor starting from 0.8.
		if(speed.y <= -17){		
			speed = new Vector2(0,-17f);
		}
		if(spawnSpeed <= 0.3500004f){			
			spawnSpeed = 0.3500004f;			
		}
		
		
		if(GameStateManager.GameState == GameState.Dead){
			// Once a new best is stored, later frames compare equal, so the save and the
			// leaderboard post run once per new best.
			if(System.Convert.ToInt32 (score) > realMaxScore){
				realMaxScore = System.Convert.ToInt32 (score);
				maxScore = System.Convert.ToString (realMaxScore);				
				PlayerPrefs.SetString("maxScore", maxScore);
				Social.ReportScore(realMaxScore, GameSystem.Instance.leaderBoard, (bool success)=>{});	
			}
			
			
		}
		
		Debug.Log(GameStateManager.GameState);
		
	}
}
