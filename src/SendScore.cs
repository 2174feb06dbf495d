using UnityEngine;

public class SendScore : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Posts the stored best score, not the score of the current run.
	/// </summary>
	public void AddScore () {		
			AudioSource.PlayClipAtPoint(GameSounds.Instance.clickSound, Camera.main.transform.position);
			Social.ReportScore(GameSystem.Instance.realMaxScore, GameSystem.Instance.leaderBoard, (bool success)=>{});		
	}
}
