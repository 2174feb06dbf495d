/*
 * While the object sits at the world origin, it grows by 0.1 per frame until its half-width
 * reaches the screen-width limit. It then holds that size for half a second, shrinks back to 0.1
 * and is parked at the top of the screen, which stops the loop.
 */
using UnityEngine;

public class BonusTextScale : MonoBehaviour {
	
	private float rS,dS;
	private bool scale;
	private float momentTime;

	// Use this for initialization
	void Start () {
		
		transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		rS = 0.1f;
		dS = 0.1f;
		momentTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transform.position == Vector3.zero)
		{
			if(renderer.bounds.extents.x < GameSystem.Instance.targetWidth.x-GameSystem.Instance.scaleSize)
			{
				rS = transform.localScale.x;
				transform.localScale = new Vector3(rS+dS,rS+dS,rS+dS);
			}
			else
			{
				// A momentTime of 0 means the hold has not started yet.
				if(momentTime == 0)
				{
					momentTime = Time.time;
				}
				
				if(Time.time - momentTime > 0.5F)
				{
					scale = true;	
					transform.localScale = new Vector3(0.1f,0.1f,0.1f);
				}
			}
			
			if(transform.position != new Vector3(0,GameSystem.Instance.targetWidth.y,0) && scale)
			{
				transform.position = new Vector3(0,GameSystem.Instance.targetWidth.y,0);
				scale = false;
				momentTime = 0.0f;
			}
		}
	}
}
