// Stand-in for the Play Games plugin (GooglePlayGames.PlayGamesPlatform), not the service: sign-in
// answers success; the best score reported to each board and the achievements reported at 100% are
// kept in memory, and the UI calls print what they would show.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		static PlayGamesPlatform instance;
		bool signedIn;
		readonly Dictionary<string, long> best = new Dictionary<string, long>();
		readonly List<string> unlocked = new List<string>();

		// Makes the platform Social.Active.
		public static PlayGamesPlatform Activate(){
			if(instance == null) instance = new PlayGamesPlatform();
			Social.Active = instance;
			return instance;
		}

		public ILocalUser localUser { get { return this; } }

		public void Authenticate(Action<bool> callback){
			signedIn = true;
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback){
			long old;
			if(signedIn && (!best.TryGetValue(board, out old) || score > old)) best[board] = score;
			callback(signedIn);
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback){
			if(signedIn && progress >= 100 && !unlocked.Contains(achievementID)) unlocked.Add(achievementID);
			callback(signedIn);
		}

		public void ShowLeaderboardUI(string board){
			long score;
			Console.WriteLine("leaderboard " + board + ": " + (best.TryGetValue(board, out score) ? score.ToString() : "no score"));
		}

		public void ShowAchievementsUI(){
			Console.WriteLine("achievements: " + (unlocked.Count == 0 ? "none" : string.Join(", ", unlocked)));
		}

		public void SignOut(){
			signedIn = false;
			Console.WriteLine("signed out");
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {

	// Named by the plugin's delegates in src/GooglePlayGames/BasicApi; nothing here makes one.
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}
