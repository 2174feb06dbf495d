/*
 * Spawns the text and menu objects at startup from prefab references, replacing each field with
 * its spawned copy. It then groups the start button and tap prompt under an inactive IntroMenu
 * parent. A static instance exposes these objects so GameLogic can show and move the menu. Every
 * placement reads GameSystem's scale and screen size.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {
	
	public GameObject gameLogic,
	startBtn,
	tapToPlay,
	introMenu,
	shieldText,
	targetText,
	slowText;
	
	private static GUIScript instance = null;
	public static GUIScript Instance
	{
		get { return instance; }
	}

	// Use this for initialization
	void Start () {
		
		// A duplicate copy removes only its own component and returns before spawning anything.
		if (instance != null && instance != this) {
			Destroy(this);
			return;
		} else {
			instance = this;
		}
		
		LoadGUI();
		CreateIntroMenu();
	}
	
	private void LoadGUI()
	{
		// The source is scaled before cloning, so the clone starts at that scale. The field then
		// points at the clone.
		shieldText.transform.localScale = GameSystem.Instance.scale/2;
		shieldText = Instantiate(shieldText,new Vector3(0,GameSystem.Instance.targetWidth.y,0), Quaternion.identity) as GameObject;
		
		targetText.transform.localScale = GameSystem.Instance.scale/2;
		targetText = Instantiate(targetText,new Vector3(0,GameSystem.Instance.targetWidth.y,0), Quaternion.identity) as GameObject;
		
		slowText.transform.localScale = GameSystem.Instance.scale/2;
		slowText = Instantiate(slowText,new Vector3(0,GameSystem.Instance.targetWidth.y,0), Quaternion.identity) as GameObject;
		
		tapToPlay.transform.localScale = GameSystem.Instance.scale;
		// extents.y is read from the source, which places the prompt six half-heights above the
		// bottom edge.
		tapToPlay = Instantiate(tapToPlay,new Vector3(0,-GameSystem.Instance.targetWidth.y+tapToPlay.renderer.bounds.extents.y*6,0), Quaternion.identity) as GameObject;
	
		
		startBtn.transform.localScale = GameSystem.Instance.scale*2;
		startBtn = Instantiate(startBtn,new Vector3(0,GameSystem.Instance.player.transform.position.y-GameSystem.Instance.scaleSize,0), Quaternion.identity) as GameObject;
		
		gameLogic = Instantiate(gameLogic,Vector3.zero, Quaternion.identity) as GameObject;
	}
	
	private void CreateIntroMenu()
	{
		introMenu = new GameObject();
		introMenu.name = "IntroMenu";
		startBtn.transform.parent = introMenu.transform;
		tapToPlay.transform.parent = introMenu.transform;
		introMenu.SetActive(false);
	}
}
