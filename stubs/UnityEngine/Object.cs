// Stand-in for the Unity engine (UnityEngine), not the engine: the objects, game objects and
// components that the game's scripts use. Host.cs runs their frames.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// As in Unity, a destroyed object compares equal to null.
		static bool Gone(Object o){
			return (object)o == null || o.destroyed;
		}

		public static bool operator ==(Object a, Object b){
			if(Gone(a) || Gone(b)) return Gone(a) && Gone(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b){
			return !(a == b);
		}

		// Copies a game object with its components into the scene and wakes the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			GameObject source = original as GameObject;
			if(source == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			foreach(Component c in source.components) copy.Attach(c.Copy(copy));
			return copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj){
			Host.destroys.Add(obj);
		}
	}

	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody2D rigidbody2D { get { return owner.rigidbody2D; } }

		// The copy's arrays are its own, so an instance shares no state with its prefab.
		internal virtual Component Copy(GameObject to){
			Component c = (Component)MemberwiseClone();
			c.owner = to;
			foreach(FieldInfo f in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)){
				Array array = f.GetValue(c) as Array;
				if(array != null) f.SetValue(c, array.Clone());
			}
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Calls the method after the given seconds of scaled time.
		public void Invoke(string methodName, float time){
			Host.invokes.Add((this, methodName, Time.time + time));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		public bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		readonly bool inScene;

		public GameObject() : this("New Game Object") {
		}

		public GameObject(string name) : this(name, true) {
		}

		// A prefab (inScene false) is an asset: it gets no Awake, Start, Update or physics.
		internal GameObject(string name, bool inScene){
			this.name = name;
			this.inScene = inScene;
			transform = new Transform { owner = this };
			if(inScene) Host.scene.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			activeSelf = value;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

		public T GetComponent<T>() where T : Component {
			foreach(Component c in components){
				if(c is T) return (T)c;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type){
			return Attach((Component)Activator.CreateInstance(type));
		}

		internal Component Attach(Component c){
			c.owner = this;
			components.Add(c);
			if(inScene) Host.Send(c, "Awake");
			return c;
		}
	}

	// Children follow their parent's position; rotation and scale stay local.
	public class Transform : Component {
		internal Transform up;
		Vector3 local;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position {
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}

		public Transform parent {
			get { return up; }
			set {
				Vector3 world = position;
				up = value;
				position = world;
			}
		}

		public void Rotate(Vector3 eulers){
			rotation.eulerAngles = rotation.eulerAngles + eulers;
		}
	}
}
