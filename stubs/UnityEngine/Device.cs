// Stand-in for the Unity engine's device and service classes (UnityEngine): placeholder renderers,
// an orthographic camera, screen, time, input, sound printed as text, PlayerPrefs in a file,
// Application, Debug, Social and UI.Text. Not the engine: nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	// A blank placeholder of the given size in units.
	public class Renderer : Component {
		public Vector2 size = new Vector2(1, 1);
		public Material material = new Material();

		public Bounds bounds {
			// Ignores rotation, unlike Unity, whose bounds enclose the rotated renderer. Here the
			// box is centred on the position and is half the size times the scale.
			get { return new Bounds { center = transform.position, extents = Extents(size, transform) }; }
		}

		internal static Vector3 Extents(Vector2 size, Transform t){
			return new Vector3(size.x * t.localScale.x / 2, size.y * t.localScale.y / 2, 0);
		}

		internal override Component Copy(GameObject to){
			Renderer copy = (Renderer)base.Copy(to);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class Material {
		public Color color = new Color(1, 1, 1, 1);
	}

	// Orthographic: orthographicSize is half the view's height in world units.
	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main {
			// Takes the first camera on any active object, enabled or not, unlike Unity, which
			// wants an enabled camera tagged MainCamera.
			get { return Host.Live().Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float HalfWidth(){
			return orthographicSize * Screen.width / Screen.height;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth(), c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p){
			Vector3 c = transform.position;
			return new Vector3(((p.x - c.x) / HalfWidth() + 1) * Screen.width / 2, ((p.y - c.y) / orthographicSize + 1) * Screen.height / 2, p.z);
		}
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKeyDown(KeyCode key){
			return keysDown.Contains(key);
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			Console.WriteLine("sound " + clip.name);
		}
	}

	// Kept in a file beside the program, so values outlive it.
	public static class PlayerPrefs {
		static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Load(){
			Dictionary<string, string> values = new Dictionary<string, string>();
			if(File.Exists(file)){
				foreach(string line in File.ReadAllLines(file)){
					int tab = line.IndexOf('\t');
					values[line.Substring(0, tab)] = line.Substring(tab + 1);
				}
			}
			return values;
		}

		public static string GetString(string key, string defaultValue){
			string value;
			return Load().TryGetValue(key, out value) ? value : defaultValue;
		}

		/// <summary>
		/// Writes the file at once, unlike Unity, which saves on quit or on PlayerPrefs.Save.
		/// </summary>
		public static void SetString(string key, string value){
			Dictionary<string, string> values = Load();
			values[key] = value;
			File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
	}

	public static class Application {
		// Loaded at the end of the frame.
		public static void LoadLevel(int index){
			Host.pendingLevel = index;
		}

		public static void Quit(){
			Host.quit = true;
		}
	}

	// The device log: standard error.
	public static class Debug {
		public static void Log(object message){
			Console.Error.WriteLine(message);
		}
	}

	public static class Social {
		/// <summary>
		/// Null until a platform is set, unlike Unity, which has a default platform; calls made
		/// before then throw.
		/// </summary>
		public static ISocialPlatform Active { get; set; }
		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback){
			Active.ReportScore(score, board, callback);
		}

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback){
			Active.ReportProgress(achievementID, progress, callback);
		}

		public static void ShowAchievementsUI(){
			Active.ShowAchievementsUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}
}
