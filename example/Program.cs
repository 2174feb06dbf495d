// The start: does the host's part of Unity for the game. It loads scene 0 on a 1080x1920 screen, then
// reads commands, one a line, until the input ends or the game quits (README lists them).
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	public static void Launch(){
		Screen.width = 1080;
		Screen.height = 1920;
		Host.RegisterLevel(0, Scene.Build);
		Host.LoadLevel(0);
	}

	static void Main(){
		Launch();
		for(string line; !Host.quit && (line = Console.ReadLine()) != null; ){
			try{
				Run(line);
			}catch(Exception e){
				Console.Error.WriteLine(line + ": " + e.Message);
			}
		}
	}

	public static void Run(string line){
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if(word.Length == 0) return;
		switch(word[0]){
			case "down": Host.MouseDown(Number(word[1]), Number(word[2])); break;
			case "move": Host.MouseMove(Number(word[1]), Number(word[2])); break;
			case "up": Host.MouseUp(); break;
			case "key": Host.PressKey(Enum.Parse<KeyCode>(word[1])); break;
			case "click": Host.Click(word[1]); break;
			case "wait":
				for(int i = int.Parse(word[1]); i > 0 && !Host.quit; i--) Host.Frame();
				break;
			case "show": Show(); break;
			default: throw new ArgumentException("unknown command");
		}
	}

	static float Number(string s){
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	// The screen as text: the state, then each active object outside Background.
	static void Show(){
		Console.WriteLine("state " + GameStateManager.GameState);
		foreach(GameObject o in Host.Live()){
			Transform root = o.transform;
			while(root.parent != null) root = root.parent;
			if(root.gameObject.name == "Background") continue;
			Vector3 p = o.transform.position;
			Text text = o.GetComponent<Text>();
			Console.WriteLine(FormattableString.Invariant($"{o.name} {o.tag} {p.x:F2} {p.y:F2} {o.transform.localScale.x:F2}")
				+ (text == null ? "" : " " + text.text.Replace("\n", "\\n")));
		}
	}
}
