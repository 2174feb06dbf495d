/*
 * Drives the example's scene through Program.Run commands and checks the game from outside: state,
 * positions, speeds, texts, stored prefs and the printed lines for sounds, ads, leaderboards and
 * achievements. Each test starts with Launch, which stores a best score, clears the quit flag and
 * builds level 0 afresh. It then feeds input as command strings and reads results through
 * GameSystem.Instance, the live objects and the captured console. The Play Games platform keeps
 * its boards and achievements across relaunches, so score tests first read the board and go above
 * it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// xUnit makes a new instance per test, so each capture starts empty.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	GameSystem game { get { return GameSystem.Instance; } }
	GameObject player { get { return GameSystem.Instance.player; } }

	public GameTests(){
		// Printed sound, ad, leaderboard and achievement lines land here instead of the terminal.
		Console.SetOut(output);
	}

	// The start's scene, with this best score stored and sign-in not yet tried; without waves, the
	// spawner is taken as already started, so no barrier comes.
	void Launch(string best = "0", bool waves = true){
		// Written before the level is built, so the game's startup reads this value; it also lands
		// in the PlayerPrefs file beside the test binary.
		PlayerPrefs.SetString("maxScore", best);
		GameSystem.authenticate = 0;
		Host.quit = false;
		Program.Launch();
		// Two frames of 1/60 s, so every script has had Start and at least one Update before a
		// test looks.
		Run("wait 2");
		if(!waves) Find<BarrierSpawner>().start = true;
	}

	static void Run(params string[] commands){
		// Unlike Program.Main, nothing here catches, so a bad or failing command fails the test.
		foreach(string c in commands) Program.Run(c);
	}

	static T Find<T>() where T : Component {
		// First throws when no live object has a T.
		return Host.Live().Select(o => o.GetComponent<T>()).First(c => c != null);
	}

	static List<GameObject> Tagged(string tag){
		return Host.Live().Where(o => o.tag == tag).ToList();
	}

	string[] Lines(){
		// Trim drops the carriage return that WriteLine adds on Windows, so lines compare equal on
		// any platform.
		return output.ToString().TrimEnd().Split('\n').Select(l => l.Trim()).ToArray();
	}

	int Count(string line){
		return Lines().Count(l => l == line);
	}

	static GameObject Place(GameObject prefab, Vector3 at){
		// The copy enters the scene at once: its scripts get Awake now and Start in the next
		// frame.
		return (GameObject)UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);
	}

	GameObject Drop(GameObject prefab, float above = 0.6f){
		// With unscaled 1x1 boxes, 0.6 is less than the half-sizes' sum of 1, so the two overlap
		// in the next physics step.
		return Place(prefab, player.transform.position + new Vector3(0, above, 0));
	}

	// A flag just above the destroyer, which it reaches in the next frame.
	GameObject FlagAtTheBottom(){
		return Place(game.flag, new Vector3(0, -6, 0));
	}

	// Holds on, each frame moving to a lane that no near barrier falls in; returns every object seen.
	HashSet<GameObject> Play(int frames){
		HashSet<GameObject> seen = new HashSet<GameObject>();
		// A lane is three cells wide; an object's lane is its x over this width, rounded.
		float lane = 3 * game.cellSize;
		for(int i = 0; i < frames; i++){
			float y = player.transform.position.y;
			// Only barriers from 0.6 below to 2.5 above the player block a lane.
			List<int> blocked = Tagged("Barrier").Where(b => b.transform.position.y > y - 0.6f && b.transform.position.y < y + 2.5f)
				.Select(b => (int)Math.Round(b.transform.position.x / lane)).ToList();
			int here = (int)Math.Round(player.transform.position.x / lane);
			// A blocked lane gives way to the first free of lanes -1, 0 and 1; First throws if all
			// three are blocked.
			int to = blocked.Contains(here) ? new[] { -1, 0, 1 }.First(k => !blocked.Contains(k)) : here;
			// Screen x 540 is the centre. With half-width 2.8125 units over 540 pixels, 307 pixels
			// is about 1.6 units, one lane either side.
			Run("move " + (540 + to * 307) + " 251", "wait 1");
			seen.UnionWith(Host.Live());
		}
		return seen;
	}

	// The best score that the leaderboard shows now.
	long Board(){
		// The platform prints "leaderboard <board>: <score>" or "no score", so the best is the
		// last word of the last line.
		Run("click ScoreBtn.ShowHighScories");
		string last = Lines().Last();
		return last.EndsWith("no score") ? 0 : long.Parse(last.Substring(last.LastIndexOf(' ') + 1));
	}

	[Fact]
	public void LaunchLaysOutTheLevelSignsInAndShowsTheIntro(){
		Launch("7");
		Assert.Equal(GameState.Intro, GameStateManager.GameState);
		Assert.Equal(7, game.realMaxScore);
		Assert.Equal(22, Tagged("Wall").Count);
		Assert.Equal(-3.18f, player.transform.position.y, 0.01f);
		// Both overlays start parked below the view, whose bottom is at -5.
		Assert.True(game.playerShield.transform.position.y < -7 && game.playerTarget.transform.position.y < -7);
		Assert.True(Tagged("FlagChek").Single().transform.position.y < -6);
		Assert.NotNull(Find<BarrierSpawner>());
		Assert.True(GUIScript.Instance.introMenu.activeSelf && UIScript.Instance.highScoreBtn.activeSelf && UIScript.Instance.AchievementBtn.activeSelf);
		Assert.False(UIScript.Instance.restartBtn.activeSelf);
	}

	[Fact]
	public void HoldingTheStartButtonPlaysAndReleasingPauses(){
		Launch();
		// (540, 251) maps to world (0, (251/1920 × 2 − 1) × 5 ≈ -3.69), below the player at -3.18;
		// holding there starts play.
		Run("down 540 251", "wait 30");
		Assert.Equal(GameState.Playing, GameStateManager.GameState);
		Assert.Equal(1, Count("sound clickSound"));
		Run("up", "wait 5");
		Assert.Equal(GameState.Paused, GameStateManager.GameState);
		// At timeScale 0, deltaTime is 0 and FixedUpdate and physics are skipped, so the barrier
		// must not move.
		Assert.Equal(0, Time.timeScale);
		Assert.False(player.GetComponent<BoxCollider2D>().enabled);
		GameObject barrier = Tagged("Barrier").First();
		float y = barrier.transform.position.y;
		Run("wait 10");
		Assert.Equal(y, barrier.transform.position.y);
		Vector3 button = GUIScript.Instance.startBtn.transform.position;
		Assert.True(button == player.transform.position - new Vector3(0, game.scaleSize, 0));
		Run("down 540 251", "wait 1");
		Assert.Equal(GameState.Playing, GameStateManager.GameState);
	}

	[Fact]
	public void ThePlayerFollowsThePointerInCellStepsInsideTheWallsOnlyWhilePlaying(){
		Launch();
		// 760 px is world x (760 − 540) / 540 × 2.8125 ≈ 1.15, and the player lands on the cell
		// step 1.02.
		Run("down 540 251", "move 760 251", "wait 10");
		Assert.Equal(1.02f, player.transform.position.x, 0.01f);
		// The screen edge, 2.81, lies beyond the walls, so the player stops at 2.04.
		Run("move 1080 251", "wait 2");
		Assert.Equal(2.04f, player.transform.position.x, 0.01f);
		Run("up", "wait 1", "move 0 251", "wait 5");
		Assert.Equal(2.04f, player.transform.position.x, 0.01f);
	}

	[Fact]
	public void WavesFallAtTheGameSpeedAndPassedObjectsGo(){
		Launch();
		Run("down 540 251");
		// 1800 frames is 30 s of play.
		HashSet<GameObject> seen = Play(1800);
		Assert.Equal(GameState.Playing, GameStateManager.GameState);
		Assert.True(seen.Count(o => o.tag == "Barrier") > 40);
		Assert.True(seen.Count(o => o.name == "flag(Clone)") > 25);
		// Those below the spawn line have moved a frame; a slow bonus may change the speed by 0.1 a frame.
		foreach(Mooving m in Host.Live().Select(o => o.GetComponent<Mooving>()).Where(m => m != null && m.transform.position.y < game.targetWidth.y)){
			Assert.Equal(game.speed.y, m.rigidbody2D.velocity.y, 0.11f);
			Assert.True(m.transform.position.y > -6.8f && m.transform.position.y < 5.6f);
		}
		Assert.Equal(22, Tagged("Wall").Count);
		Assert.Contains(seen, o => o.tag == "SlowerBonus" || o.tag == "ShieldBonus" || o.tag == "TargetBonus");
	}

	[Fact]
	public void AFlagReachingTheBottomScoresAndSpeedsUp(){
		Launch(waves: false);
		Run("down 540 251");
		GameObject flag = FlagAtTheBottom();
		Run("wait 2");
		Assert.Equal(1, Count("sound scoreSound"));
		Assert.Equal("1", game.score);
		// One flag takes the -8 speed and the 0.8 spawn interval, which the slow-bonus test
		// expects as normal, to -8.1 and 0.795.
		Assert.Equal(-8.1f, game.speed.y, 0.001f);
		Assert.Equal(0.795f, game.spawnSpeed, 0.0001f);
		Assert.Equal("SCORE\n1", UIScript.Instance.scoreText.text);
		Assert.Equal("SPEED\n1", UIScript.Instance.speedText.text);
		// A destroyed object compares equal to null.
		Assert.True(flag == null);
	}

	[Fact]
	public void SpeedAndSpawnIntervalAreCapped(){
		Launch(waves: false);
		// Set past both limits; one frame must clamp them to -17 and to 0.35 with float rounding.
		game.speed.y = -20;
		game.spawnSpeed = 0.1f;
		Run("wait 1");
		Assert.Equal(-17f, game.speed.y);
		Assert.Equal(0.3500004f, game.spawnSpeed);
	}

	[Fact]
	public void ABarrierKillsThePlayerStopsAllAndSavesTheNewBest(){
		Launch("0", waves: false);
		Run("down 540 251");
		FlagAtTheBottom();
		Run("wait 2");
		GameObject barrier = Drop(game.barrier);
		Run("wait 2");
		Assert.Equal(GameState.Dead, GameStateManager.GameState);
		Assert.Equal(1, Count("sound deadSound"));
		Vector3 at = barrier.transform.position;
		Run("wait 10");
		Assert.True(at == barrier.transform.position);
		Assert.Equal("Best score:1", UIScript.Instance.bestScoreText.text);
		Assert.Equal("Your score:1", UIScript.Instance.yourScoreText.text);
		Assert.True(UIScript.Instance.restartBtn.activeSelf);
		Assert.Equal("1", PlayerPrefs.GetString("maxScore", ""));
	}

	[Fact]
	public void RestartBuildsTheLevelAgainKeepingBestScoreAndSignIn(){
		Launch("4", waves: false);
		Run("down 540 251");
		Drop(game.barrier);
		Run("wait 2");
		GameSystem old = game;
		// RestartGame asks for level 0, which loads at the end of the frame, so the old GameSystem
		// is destroyed and compares equal to null.
		Run("click UIScript.RestartGame", "wait 2");
		Assert.True(old == null);
		Assert.Equal(GameState.Intro, GameStateManager.GameState);
		Assert.Equal(4, game.realMaxScore);
		Assert.Equal("0", game.score);
		Assert.Empty(Tagged("Barrier"));
		Assert.True(UIScript.Instance.highScoreBtn.activeSelf);
	}

	[Fact]
	public void TheBackKeySignsOutAndQuits(){
		Launch();
		// The key is down for that one frame only.
		Run("key Escape", "wait 1");
		Assert.True(Host.quit);
		Assert.Equal(1, Count("signed out"));
	}

	[Fact]
	public void TheSlowBonusHalvesFallingAndSpawningForFiveSeconds(){
		Launch(waves: false);
		Run("down 540 251");
		Drop(game.slower);
		Run("wait 2");
		Assert.True(Count("sound takeBonusSound") > 0);
		Assert.Equal(1.6f, game.spawnSpeed, 0.0001f);
		Transform text = GUIScript.Instance.slowText.transform;
		Assert.True(text.position == Vector3.zero);
		// After 1 s the fall speed is about half of -8.
		Run("wait 60");
		Assert.InRange(game.speed.y, -4.1f, -3.8f);
		Assert.Equal("SPEED\nSLOW", UIScript.Instance.speedText.text);
		Assert.True(text.localScale.x > 4);
		Run("wait 60");
		Assert.True(text.position == new Vector3(0, game.targetWidth.y, 0));
		// 362 frames in all, past five seconds, so normal speed and spawn interval are back.
		Run("wait 240");
		Assert.False(MyPlayer.Instance.slow);
		Assert.Equal(-8f, game.speed.y, 0.15f);
		Assert.Equal(0.8f, game.spawnSpeed, 0.0001f);
	}

	[Fact]
	public void TheShieldBonusFlashesAndStopsBarriersForFiveSeconds(){
		Launch(waves: false);
		Run("down 540 251");
		Drop(game.shield);
		Run("wait 2");
		Assert.True(game.playerShield.transform.position == player.transform.position - new Vector3(0, 0.2f, 0));
		Drop(game.barrier);
		Run("wait 10");
		Assert.Equal(1, Count("sound shieldSound"));
		Assert.Equal(GameState.Playing, GameStateManager.GameState);
		// About 3.5 s in, the overlay's alpha is below 1.
		Run("wait 200");
		Assert.True(game.playerShield.renderer.material.color.a < 1);
		// Past five seconds the shield is off and the overlay is parked below: -targetWidth.y
		// minus three half-heights.
		Run("wait 100");
		Assert.False(MyPlayer.Instance.shield);
		Assert.Equal(-game.targetWidth.y - game.playerShield.renderer.bounds.extents.y * 3, game.playerShield.transform.position.y);
	}

	[Fact]
	public void TheAimBonusTurnsABarrierInsideItAndThePlayerRed(){
		Launch(waves: false);
		Run("down 540 251");
		Drop(game.target);
		Run("wait 2");
		Assert.True(game.playerTarget.transform.position == player.transform.position);
		// At 1.2 the barrier is clear of the player (0.5 + 0.5) but inside the 3x3 aim overlay
		// (1.5 + 0.5), for unscaled boxes.
		GameObject barrier = Drop(game.barrier, 1.2f);
		Run("wait 3");
		Assert.Equal(1, Count("sound targetSound"));
		Assert.Equal(Color.red, barrier.renderer.material.color);
		Assert.Equal(Color.red, player.renderer.material.color);
		// Moving to the wall takes the overlay off the barrier, so both colours go back to white.
		Run("move 1080 251", "wait 2");
		Assert.Equal(new Color(1, 1, 1, 1), barrier.renderer.material.color);
		Assert.Equal(new Color(1, 1, 1, 1), player.renderer.material.color);
		Run("wait 300");
		Assert.False(MyPlayer.Instance.target);
		Assert.True(game.playerTarget.transform.position.y < -game.targetWidth.y);
	}

	[Fact]
	public void AllThreeBonusesAtOnceUnlockTheirAchievement(){
		Launch(waves: false);
		Run("down 540 251");
		Drop(game.slower);
		Drop(game.shield);
		Drop(game.target);
		Run("wait 2", "click UIScript.ShowAchievements");
		Assert.Contains("YOUR_ACHIEVEMENT_ALL_BONUSES_ID", Lines().Last());
	}

	[Fact]
	public void TheLeaderboardShowsTheNewBestOfARun(){
		Launch("0", waves: false);
		// The board's best survives earlier tests, so the run scores one above it.
		long best = Board() + 1;
		Run("down 540 251");
		game.score = best.ToString();
		Drop(game.barrier);
		Run("wait 2", "click UIScript.ShowScore");
		string[] lines = Lines();
		Assert.Equal("sound clickSound", lines[lines.Length - 2]);
		Assert.Equal("leaderboard YOUR_LEADERBOARD_ID: " + best, lines.Last());
	}

	[Fact]
	public void ReachingTenPointsUnlocksItsAchievementOnce(){
		Launch(waves: false);
		Run("down 540 251");
		// The flag takes the score from 9 to 10.
		game.score = "9";
		FlagAtTheBottom();
		Run("wait 5", "click UIScript.ShowAchievements");
		string unlocked = Lines().Last();
		// Five frames pass at 10, and the achievement must still appear only once.
		Assert.Single(unlocked.Substring("achievements: ".Length).Split(", "), "YOUR_ACHIEVEMENT_10_ID");
	}

	[Fact]
	public void SendScorePostsTheStoredBest(){
		Launch();
		// Read before relaunching, so the stored best is five above the board's.
		long best = Board() + 5;
		Launch(best.ToString());
		Run("click SendScore.AddScore");
		Assert.Equal(best, Board());
	}

	[Fact]
	public void AfterSignOutANewBestDoesNotReachTheBoard(){
		Launch("0", waves: false);
		long best = Board();
		// After sign-out the platform drops reports, so a higher run score leaves the board as it
		// was.
		Run("click UIScript.SignOutGoogle");
		Assert.Equal(1, Count("signed out"));
		Run("down 540 251");
		game.score = (best + 1).ToString();
		Drop(game.barrier);
		Run("wait 2");
		Assert.Equal(best, Board());
	}

	[Fact]
	public void AnInterstitialShowsOnSomeDeathsAtMostOnceARun(){
		int shown = 0;
		// 80 runs with one death each: at most one ad a run, and between 2 and 30 over all runs.
		for(int run = 0; run < 80; run++){
			Launch(waves: false);
			Run("down 540 251");
			Drop(game.barrier);
			Run("wait 10");
			Assert.InRange(Count("ad interstitial Default") - shown, 0, 1);
			shown = Count("ad interstitial Default");
		}
		Assert.InRange(shown, 2, 30);
	}
}
