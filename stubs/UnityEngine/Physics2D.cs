// Stand-in for the Unity engine's 2D physics components (UnityEngine): no real physics. A body moves
// by its velocity and MovePosition; every collider is a box, and Host.cs reports overlaps.
using System;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		internal Vector2? target;

		// Applied in the next physics step.
		public void MovePosition(Vector2 position){
			target = position;
		}
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		internal Vector2? box;

		// The box: BoxCollider2D.size once set, else the object's placeholder size (1x1 without one).
		internal Vector3 Extents(){
			return Renderer.Extents(box ?? (renderer == null ? new Vector2(1, 1) : renderer.size), transform);
		}

		internal bool Overlaps(Collider2D other){
			return Within(other.transform.position, Extents() + other.Extents());
		}

		internal bool Within(Vector3 point, Vector3 extents){
			Vector3 d = point - transform.position;
			return Math.Abs(d.x) < extents.x && Math.Abs(d.y) < extents.y;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size {
			get { return box ?? new Vector2(1, 1); }
			set { box = value; }
		}
	}

	public class EdgeCollider2D : Collider2D {
	}

	public class CircleCollider2D : Collider2D {
	}

	public class Collision2D {
		public GameObject gameObject;
	}
}
