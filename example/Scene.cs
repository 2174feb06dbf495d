// The start's stand-in for scene 0 and its prefabs, which the editor holds: the same objects built in
// code as blank placeholders (each sprite a 1x1-unit box, the shield overlay 4x4 and the aim overlay
// 3x3; each sound a named clip).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds level 0 in code. A script on an in-scene object gets Awake as soon as it is added. Prefab
/// objects wait until Instantiate copies them.
/// </summary>
public static class Scene {

	public static void Build(){
		// Created first, so Camera.main finds it. Size 5 makes the view 10 units tall and, at
		// 1080x1920, 2 × 5 × 1080 / 1920 = 5.625 units wide.
		new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 5;

		// Any Awake on GameSystem runs here, before the prefab fields below are filled. Its Start
		// waits for the first frame, after Build returns.
		GameSystem game = new GameObject("GameSystem").AddComponent<GameSystem>();
		game.cell = Prefab("cell", "Untagged", typeof(Renderer));
		game.wall = Prefab("wall", "Wall", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving));
		game.barrier = Prefab("barrier", "Barrier", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving), typeof(BarrierScript));
		game.flag = Prefab("flag", "Untagged", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving), typeof(Flag));
		game.slower = Prefab("slower", "SlowerBonus", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving));
		game.shield = Prefab("shield", "ShieldBonus", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving), typeof(BonusShield));
		game.target = Prefab("target", "TargetBonus", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Mooving));
		game.player = Prefab("player", "Player", typeof(Renderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(EdgeCollider2D), typeof(MyPlayer));
		game.playerShield = Prefab("playerShield", "PlayerShield", typeof(Renderer), typeof(CircleCollider2D), typeof(EdgeCollider2D));
		// The shield sets no BoxCollider2D size, so its colliders use this 4x4 box: half-size 2
		// each way at scale 1.
		game.playerShield.renderer.size = new Vector2(4, 4);
		game.playerTarget = Prefab("playerTarget", "Untagged", typeof(Renderer), typeof(BoxCollider2D), typeof(PlayerTarget));
		game.playerTarget.renderer.size = new Vector2(3, 3);
		// No Renderer here, so the collider box is the 1x1 default until a size is set.
		game.destroyer = Prefab("destroyer", "FlagChek", typeof(BoxCollider2D), typeof(Destroyer));
		game.barrierSpawner = Prefab("barrierSpawner", "Untagged", typeof(BarrierSpawner));
		// Trigger colliders make the engine send OnTriggerEnter2D and OnTriggerExit2D instead of
		// OnCollisionEnter2D.
		game.flag.GetComponent<BoxCollider2D>().isTrigger = true;
		game.playerTarget.GetComponent<BoxCollider2D>().isTrigger = true;
		game.destroyer.GetComponent<BoxCollider2D>().isTrigger = true;

		game.guiObject = Prefab("guiObject", "Untagged", typeof(GUIScript));
		GUIScript gui = game.guiObject.GetComponent<GUIScript>();
		// Fields set on a prefab's component reach each instance made from it, as shared
		// references apart from arrays.
		gui.gameLogic = Prefab("gameLogic", "Untagged", typeof(GameLogic));
		gui.startBtn = Prefab("startBtn", "Untagged", typeof(Renderer), typeof(StartButton), typeof(BoxCollider2D));
		gui.tapToPlay = Prefab("tapToPlay", "Untagged", typeof(Renderer));
		gui.shieldText = Prefab("shieldText", "Untagged", typeof(Renderer), typeof(BonusTextScale));
		gui.targetText = Prefab("targetText", "Untagged", typeof(Renderer), typeof(BonusTextScale));
		gui.slowText = Prefab("slowText", "Untagged", typeof(Renderer), typeof(BonusTextScale));

		GameSounds sounds = new GameObject("GameSounds").AddComponent<GameSounds>();
		// Every public AudioClip field gets a clip named after it, and playing one prints "sound"
		// and that name.
		foreach(FieldInfo f in typeof(GameSounds).GetFields()){
			if(f.FieldType == typeof(AudioClip)) f.SetValue(sounds, new AudioClip { name = f.Name });
		}

		GameObject canvas = new GameObject("Canvas");
		UIScript ui = canvas.AddComponent<UIScript>();
		// UI children are in the scene and sit at the origin under the canvas.
		ui.scoreUI = Child(canvas, "scoreUI", typeof(Text));
		ui.speedUI = Child(canvas, "speedUI", typeof(Text));
		ui.bestScoreUI = Child(canvas, "bestScoreUI", typeof(Text));
		ui.yourScoreUI = Child(canvas, "yourScoreUI", typeof(Text));
		ui.sendBtn = Child(canvas, "sendBtn", typeof(SendScore));
		ui.highScoreBtn = Child(canvas, "highScoreBtn", typeof(ScoreBtn));
		// This button gets no component of its own.
		ui.AchievementBtn = Child(canvas, "AchievementBtn");
		ui.restartBtn = Child(canvas, "restartBtn", typeof(Restart));
		Child(canvas, "startUIBtn", typeof(StartUIBtn));
	}

	static GameObject Prefab(string name, string tag, params Type[] components){
		return With(Host.Prefab(name), tag, components);
	}

	static GameObject Child(GameObject parent, string name, params Type[] components){
		GameObject child = With(new GameObject(name), "Untagged", components);
		// Setting parent keeps the world position, so the child stays where it was made.
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>
	/// The tag is set before the components, so an Awake on an in-scene object already sees it.
	/// Components keep the given order, which is the order GetComponent searches.
	/// </summary>
	static GameObject With(GameObject o, string tag, Type[] components){
		o.tag = tag;
		foreach(Type t in components) o.AddComponent(t);
		return o;
	}
}
