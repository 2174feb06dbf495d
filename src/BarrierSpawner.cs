/*
 * Drops barrier, flag and occasional bonus prefabs from three slots above the screen on a
 * self-rescheduling timer. Update starts the chain once, when the state first reads Playing. Each
 * Spawn call then schedules the next through Invoke, and the chain ends when a Spawn runs in any
 * other state. The slot order is reshuffled each wave so that it differs from the previous wave's
 * order.
 */
using System;
using UnityEngine;

public class BarrierSpawner : MonoBehaviour {
	
	[HideInInspector]
	public bool start;
	private int bonus, lastBonus;
	
	[HideInInspector]
	public GameObject[] bonuses = new GameObject[3];
	
	//top, left, right
	private Vector3[] spawnPositions = new Vector3[3];
	/// <summary>
	/// Permutation of slot indexes 0..2. The first two entries receive barriers and the third
	/// receives the possible bonus.
	/// </summary>
	private int[] position = new int[3];
	private int[] lastposition = new int[3];
	
	// Use this for initialization
	void Start () {
	
		// The side slots are inset by cellSize plus cellSize*3/2 from each screen edge. All three
		// slots sit scaleSize above targetWidth.y, off the top of the screen.
		spawnPositions[1] = new Vector3(-GameSystem.Instance.targetWidth.x + GameSystem.Instance.cellSize +
		                          GameSystem.Instance.cellSize*3/2,
		                          GameSystem.Instance.targetWidth.y+GameSystem.Instance.scaleSize,0);
		spawnPositions[0] = new Vector3(0,GameSystem.Instance.targetWidth.y+GameSystem.Instance.scaleSize,0);
		spawnPositions[2] = new Vector3(GameSystem.Instance.targetWidth.x - GameSystem.Instance.cellSize -
		                          GameSystem.Instance.cellSize*3/2,
		                          GameSystem.Instance.targetWidth.y+GameSystem.Instance.scaleSize,0);
		
		//randomize 
		position[0] = UnityEngine.Random.Range(0,3);
		// position[1] starts at 0, so this loop only runs when position[0] is also 0. Otherwise
		// position[1] stays 0.
		while(position[0] == position[1])
		{
			position[1] = UnityEngine.Random.Range(0,3);
		}
		// The slot indexes sum to 0+1+2=3, so this yields the remaining slot. For example, 2 and 0
		// give 1.
		position[2] = 3-(position[0]+position[1]);
		
		lastposition[0] = position[0];
		lastposition[1] = position[1];
		lastposition[2] = position[2];
		
		bonuses = new GameObject[] {GameSystem.Instance.slower, GameSystem.Instance.shield, GameSystem.Instance.target};
		start = false;
		
	}
	
	private void Spawn()
	{
		if(GameStateManager.GameState == GameState.Playing)
		{
			// Reshuffles until the order differs from the last wave. position[1] only changes when
			// it collides with position[0], so this may take several passes.
			while(position[0] == lastposition[0] && position[1] == lastposition[1] && position[2] == lastposition[2])
			{
				position[0] = UnityEngine.Random.Range(0,3);
				while(position[0] == position[1])
				{
					position[1] = UnityEngine.Random.Range(0,3);
				}
				position[2] = 3-(position[0]+position[1]);
			}
			
			lastposition[0] = position[0];
			lastposition[1] = position[1];
			lastposition[2] = position[2];
			// Range(1,100) yields 1..99, so the two-barrier wave has a 75-in-99 chance.
			int nonwall = UnityEngine.Random.Range(1,100);
			if(nonwall <= 75)
			{			
				for(int i = 0; i <= 2; i++)
				{				
					// The first two shuffled slots get barriers. On the third pass the flag always
					// goes to the top slot, and any bonus goes into the free slot.
					if(i <= 1)
					{
						Instantiate(GameSystem.Instance.barrier,spawnPositions[position[i]],Quaternion.identity);
					}
					else
					{	
						Instantiate(GameSystem.Instance.flag,spawnPositions[0],Quaternion.identity);
						int bonusSpawn = UnityEngine.Random.Range(1,100);
						if(bonusSpawn <= 25)
						{
							// bonus and lastBonus both start at 0, so the first bonus is never
							// index 0. After that, the same bonus never appears twice in a row.
							while(lastBonus == bonus)
							{
								bonus = UnityEngine.Random.Range(0,bonuses.Length);
							}
							lastBonus = bonus;
							Instantiate(bonuses[bonus],spawnPositions[position[i]],Quaternion.identity);
						}
					}
				}
			}
			else
			{
				// Single-barrier wave: the barrier takes the top slot, and any bonus goes to the
				// left or right slot, since Range(1,3) returns 1 or 2.
				Instantiate(GameSystem.Instance.barrier,spawnPositions[0],Quaternion.identity);
				Instantiate(GameSystem.Instance.flag,spawnPositions[0],Quaternion.identity);
				int bonusSpawn = UnityEngine.Random.Range(1,100);
				if(bonusSpawn <= 25)
				{
					while(lastBonus == bonus)
					{
						bonus = UnityEngine.Random.Range(0,bonuses.Length);
					}
					lastBonus = bonus;
					Instantiate(bonuses[bonus],spawnPositions[UnityEngine.Random.Range(1,3)],Quaternion.identity);
				}
			}
			Invoke("Spawn",GameSystem.Instance.spawnSpeed);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// start prevents later frames from launching a second Invoke chain.
		if(GameStateManager.GameState == GameState.Playing && !start)
		{
			start = true;
			Spawn();
		}
	
	}
}
