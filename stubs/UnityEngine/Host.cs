// Stand-in for the Unity engine's player loop (UnityEngine), the small driver that the start and the
// tests use: it loads levels, takes the host's pointer, key and button input, and runs frames of 1/60 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Host {
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static readonly List<(MonoBehaviour behaviour, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static int? pendingLevel;
		public static bool quit;
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
		static GameObject pressed;
		static Vector3? pressAt;
		static bool mouseUp;

		public static void RegisterLevel(int index, Action build){
			levels[index] = build;
		}

		// Destroys the scene's objects and builds the level; static fields keep their values.
		public static void LoadLevel(int index){
			foreach(GameObject o in scene.ToList()) Kill(o);
			destroys.Clear();
			invokes.Clear();
			contacts.Clear();
			pressed = null;
			pressAt = null;
			mouseUp = false;
			pendingLevel = null;
			levels[index]();
		}

		// An asset outside the scene, for Instantiate to copy.
		public static GameObject Prefab(string name){
			return new GameObject(name, false);
		}

		// The scene's objects that are active with their parents.
		public static List<GameObject> Live(){
			return scene.Where(o => o.activeInHierarchy).ToList();
		}

		public static void MouseMove(float x, float y){
			Input.mousePosition = new Vector3(x, y, 0);
		}

		public static void MouseDown(float x, float y){
			MouseMove(x, y);
			pressAt = Input.mousePosition;
		}

		public static void MouseUp(){
			mouseUp = true;
		}

		// The key is down for the next frame.
		public static void PressKey(KeyCode key){
			Input.keysDown.Add(key);
		}

		// A UI button's click: the public method of the scene's component whose type is named.
		public static void Click(string typeAndMethod){
			string[] part = typeAndMethod.Split('.');
			Component target = scene.SelectMany(o => o.components).First(c => c.GetType().Name == part[0]);
			target.GetType().GetMethod(part[1]).Invoke(target, null);
		}

		public static void Frame(){
			Time.deltaTime = Time.timeScale / 60;
			Time.time += Time.deltaTime;
			for(List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0; ){
				foreach(MonoBehaviour b in fresh){
					b.started = true;
					Send(b, "Start");
				}
			}
			if(Time.timeScale > 0){
				foreach(MonoBehaviour b in Behaviours()) Send(b, "FixedUpdate");
				Physics();
			}
			Mouse();
			foreach(MonoBehaviour b in Behaviours()) Send(b, "Update");
			foreach(var call in invokes.Where(c => c.due <= Time.time).ToList()){
				invokes.Remove(call);
				if(call.behaviour != null && call.behaviour.gameObject.activeInHierarchy) Send(call.behaviour, call.method);
			}
			foreach(Object o in destroys.ToList()) Kill(o);
			destroys.Clear();
			Input.keysDown.Clear();
			if(pendingLevel != null) LoadLevel(pendingLevel.Value);
		}

		static List<MonoBehaviour> Behaviours(){
			return Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static List<Collider2D> Colliders(){
			return Live().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
		}

		// Moves the bodies, then reports the pairs of colliders that start or stop overlapping.
		static void Physics(){
			foreach(GameObject o in Live()){
				Rigidbody2D body = o.rigidbody2D;
				if(body == null) continue;
				o.transform.position = o.transform.position + (Vector3)body.velocity * Time.deltaTime;
				if(body.target != null) o.transform.position = body.target.Value;
				body.target = null;
			}
			List<Collider2D> colliders = Colliders();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Collider2D a = colliders[i], b = colliders[j];
					if(a.gameObject == b.gameObject || (a.rigidbody2D == null && b.rigidbody2D == null) || !a.Overlaps(b)) continue;
					now.Add((a, b));
					if(contacts.Contains((a, b))) continue;
					if(a.isTrigger || b.isTrigger){
						SendAll(a.gameObject, "OnTriggerEnter2D", b);
						SendAll(b.gameObject, "OnTriggerEnter2D", a);
					}else{
						SendAll(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
						SendAll(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
					}
				}
			}
			foreach((Collider2D a, Collider2D b) in contacts){
				if(now.Contains((a, b)) || !(a.isTrigger || b.isTrigger)) continue;
				SendAll(a.gameObject, "OnTriggerExit2D", b);
				SendAll(b.gameObject, "OnTriggerExit2D", a);
			}
			contacts = now;
		}

		// OnMouseDown goes to the object under the press, OnMouseUp to the same one if still active.
		static void Mouse(){
			if(pressAt != null){
				Vector3 point = Camera.main.ScreenToWorldPoint(pressAt.Value);
				pressed = Colliders().Where(c => c.Within(point, c.Extents())).Select(c => c.gameObject).FirstOrDefault();
				if(pressed != null) SendAll(pressed, "OnMouseDown");
			}
			if(mouseUp && pressed != null && pressed.activeInHierarchy) SendAll(pressed, "OnMouseUp");
			if(mouseUp) pressed = null;
			pressAt = null;
			mouseUp = false;
		}

		static void Kill(Object o){
			if(o.destroyed) return;
			o.destroyed = true;
			if(o is Component component){
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject go = (GameObject)o;
			scene.Remove(go);
			foreach(Component c in go.components) c.destroyed = true;
			foreach(GameObject child in scene.Where(g => ReferenceEquals(g.transform.up, go.transform)).ToList()) Kill(child);
		}

		static void SendAll(GameObject o, string method, object arg = null){
			foreach(MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList()) Send(b, method, arg);
		}

		// Calls a script's message by name, as Unity does; an exception goes to the log and the frame goes on.
		internal static void Send(Component c, string method, object arg = null){
			MethodInfo m;
			if(!methods.TryGetValue((c.GetType(), method), out m)){
				m = methods[(c.GetType(), method)] = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			if(m == null) return;
			try{
				m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
			}catch(TargetInvocationException e){
				Debug.Log(e.InnerException);
			}
		}
	}
}
