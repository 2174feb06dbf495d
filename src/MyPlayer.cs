/*
 * Moves the player sideways toward the pointer while Playing, snapped to cell steps and kept
 * inside the walls. Touching a SlowerBonus, ShieldBonus or TargetBonus destroys it, plays a sound,
 * moves its GUIScript text to the origin, and sets a flag with a start time. Update runs each
 * flagged effect every frame for five seconds. Slow eases GameSystem's shared speed and doubles
 * spawnSpeed, shield enlarges the collider, and shield and target carry their flashing overlays.
 * GameSystem reads the public flags for an achievement and UIScript reads them for the speed text.
 * EndBonuses clears the flags and parks the overlays.
 */
using UnityEngine;

public class MyPlayer : MonoBehaviour {
	
	private static MyPlayer instance = null;
	public static MyPlayer Instance {
		get {return instance;}
	}
	
	
	private float maxWidth;	
	private float realSpeed;
	
	/// <summary>
	/// Set once five seconds pass, so the slowdown stops while speed eases back.
	/// </summary>
	private bool endSlowSpeed; 
	private float slowStartTime;
	private float shieldStartTime;
	private float targetStartTime;
	
	public bool slow;
	public bool shield;
	public bool target;
	public float alpha;	
	
	private BoxCollider2D playerCollider2d;	
	
	public AudioClip scoreSound;

	
	// Use this for initialization
	void Start () {
		
		
		if(instance != null && instance != this){
			Destroy(this);
			return;
		}else{
			instance = this;
		}		
		
		playerCollider2d = GameSystem.Instance.player.GetComponent<BoxCollider2D>();
		// Half the screen width, minus the player's own half-width, minus one wall cell, minus a
		// 0.01 margin.
		maxWidth = GameSystem.Instance.targetWidth.x  - renderer.bounds.extents.x - GameSystem.Instance.cellSize - 0.01f;
		
		slow = false;
		shield = false;
		target = false;
		
		endSlowSpeed = false;
		
	}
	
	void FixedUpdate(){
		MovePlayer();
	}
	
	void MovePlayer(){
		
		Vector3 pointerPosition = GameSystem.Instance.cam.ScreenToWorldPoint(Input.mousePosition);		
		Vector3 position = new Vector3(pointerPosition.x,transform.position.y,0);		
		// Snaps to half-unit pointer steps scaled by cellSize. Example: with cellSize 1, x=1.3
		// gives (int)2.6 = 2. The cast truncates toward zero, so x=-1.3 gives -2.
		float width = Mathf.Clamp(GameSystem.Instance.cellSize * ((int) (position.x * 2)),-maxWidth,maxWidth);		
		position = new Vector3(width,position.y,position.z);
		
		if(GameStateManager.GameState == GameState.Playing){
			rigidbody2D.MovePosition(position);			
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D other){
		
		if(other.gameObject.tag == "SlowerBonus"){
			AudioSource.PlayClipAtPoint(GameSounds.Instance.takeBonusSound, transform.position);
			GUIScript.Instance.slowText.transform.position = Vector3.zero;
			slowStartTime = Time.time;
			Destroy(other.gameObject);			
			// Only the first pickup stores realSpeed and doubles spawnSpeed. A repeat pickup
			// during slow only restarts the timer, so the later halving undoes exactly one
			// doubling.
			if(!slow){
				realSpeed = GameSystem.Instance.speed.y;
				GameSystem.Instance.spawnSpeed = GameSystem.Instance.spawnSpeed * 2;
				slow = true;	
			}
			
			
		}
		if(other.gameObject.tag == "ShieldBonus"){
			AudioSource.PlayClipAtPoint(GameSounds.Instance.takeBonusSound, transform.position);
			GUIScript.Instance.shieldText.transform.position = Vector3.zero;
			shieldStartTime = Time.time;
			Destroy(other.gameObject);
			shield = true;
		}
		if(other.gameObject.tag == "TargetBonus"){
			AudioSource.PlayClipAtPoint(GameSounds.Instance.takeBonusSound, transform.position);
			GUIScript.Instance.targetText.transform.position = Vector3.zero;
			targetStartTime = Time.time;
			Destroy(other.gameObject);
			target = true;
		}
		
	}
	
	void Update(){
		
		if(slow) startSlow();
		if(shield) startShield();
		if(target)StartTarget();

	}
	
	void Flashing(GameObject flash, float timerStart){
		
		flash.renderer.material.color = new Color(1, 1, 1, 1);
		float timeFor = Time.time - timerStart;
		if(timeFor >= 2.5f){
			// After 2.5 seconds, alpha is |sin(10/(5-t)·t)|, and it pulses faster as t nears 5.
			// Example: at t=2.5 the argument is 10, giving about 0.54.
			alpha = Mathf.Sin((10/(5f-timeFor)) * timeFor);					
			if(alpha < 0) alpha = -Mathf.Sin((10/(5f-timeFor)) * timeFor);
			Color flashColor = new Color(1f, 1f, 1f, alpha);
			flash.renderer.material.color = flashColor;
		}
	}
	
	void startSlow(){
		
		
		// Speed is negative, so adding 0.1 per frame slows it until it reaches half. Example:
		// realSpeed -8 eases to about -4.
		if(GameSystem.Instance.speed.y <= realSpeed/2 && !endSlowSpeed){				
			GameSystem.Instance.speed.y = GameSystem.Instance.speed.y + 0.1f;
		}
		
		
		
		if(Time.time - slowStartTime>= 5){
			endSlowSpeed = true;
			// Drops speed by 0.1 per frame back to realSpeed, then clears both flags and halves
			// spawnSpeed.
			if(GameSystem.Instance.speed.y >= realSpeed){	
				GameSystem.Instance.speed.y = GameSystem.Instance.speed.y - 0.1f;				
				if(GameSystem.Instance.speed.y <= realSpeed){
					slow = false;
					endSlowSpeed = false;					
					GameSystem.Instance.spawnSpeed = GameSystem.Instance.spawnSpeed / 2;
					
				}
			}
			
		}		
		
	}
	
	void StartTarget(){
		GameSystem.Instance.playerTarget.transform.position = transform.position;
		Flashing(GameSystem.Instance.playerTarget, targetStartTime);
		
		if(Time.time - targetStartTime>= 5){
			target = false;
			GameSystem.Instance.playerTarget.transform.position = new Vector3(0,- GameSystem.Instance.targetWidth.y - GameSystem.Instance.playerTarget.renderer.bounds.extents.y *4,0);
		}		
	}
	
	void startShield(){
		
		// The collider grows to 1x1.5 while the shield lasts and returns to 1x1 when it ends.
		playerCollider2d.size = new Vector2(1f,1.5f);		
		GameSystem.Instance.playerShield.transform.position = new Vector3(transform.position.x, transform.position.y - 0.2f,transform.position.z);
		Flashing(GameSystem.Instance.playerShield, shieldStartTime);
		
		
		if(Time.time - shieldStartTime>= 5){
			shield = false;
			playerCollider2d.size = new Vector2(1f,1f);
			GameSystem.Instance.playerShield.transform.position = new Vector3(0,- GameSystem.Instance.targetWidth.y - GameSystem.Instance.playerShield.renderer.bounds.extents.y *3,0);
		}
		
	}
	
	/// <summary>
	/// Parks both overlays where InstantiateObjects first put them and clears all three flags.
	/// </summary>
	public void EndBonuses(){
		GameSystem.Instance.playerTarget.transform.position = new Vector3(0,- GameSystem.Instance.targetWidth.y - GameSystem.Instance.playerTarget.renderer.bounds.extents.y *4,0);
		GameSystem.Instance.playerShield.transform.position = new Vector3(0,- GameSystem.Instance.targetWidth.y - GameSystem.Instance.playerShield.renderer.bounds.extents.y *3,0);
		shield = false;
		slow = false;
		target = false;
	}
	 
}
