/*
 * When a flag reaches a FlagChek trigger, plays the score sound, increments the string score
 * through an int conversion, lowers speed.y and shortens the spawn interval.
 */
using System;
using UnityEngine;

public class Flag : MonoBehaviour {
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag == "FlagChek")
		{
			AudioSource.PlayClipAtPoint(GameSounds.Instance.scoreSound,transform.position);
			GameSystem.Instance.score = Convert.ToString(Convert.ToInt32(GameSystem.Instance.score)+1);
			GameSystem.Instance.speed.y -=0.1f;
			GameSystem.Instance.spawnSpeed -=0.005f;
		}
	}
}
