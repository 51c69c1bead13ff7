// Stand-in for UnityEngine's colliders (Collider, BoxCollider, CharacterController): plain axis-aligned boxes, rotation ignored.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The world box; a plain Collider is a point at its position.
		internal virtual void Box(out Vector3 min, out Vector3 max) { min = max = transform.position; }

		internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }

		// World box of a local center and size under the transform's position and scale.
		internal void Box(Vector3 center, Vector3 size, out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale(center, s);
			Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void Box(out Vector3 min, out Vector3 max) { Box(center, size, out min, out max); }
	}

	[System.Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	// A capsule taken as its bounding box: 2 radius wide and deep, height tall.
	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f, stepOffset = 0.3f;
		public Vector3 center = Vector3.zero;
		private bool grounded;
		private Vector3 moved;
		private CollisionFlags flags;

		public bool isGrounded { get { return grounded; } }
		public Vector3 velocity { get { return moved; } }

		internal override void Box(out Vector3 min, out Vector3 max)
		{
			Box(center, new Vector3(radius * 2, Mathf.Max(height, radius * 2), radius * 2), out min, out max);
		}

		// Moves axis by axis (x, y, z), stopping at the first solid box on each; a side box whose top is
		// within stepOffset of the feet is climbed while on the ground.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 min, max;
			Box(out min, out max);
			System.Collections.Generic.List<Collider> solids = Physics.Solids(gameObject);
			float[] lo = Physics.F(min), hi = Physics.F(max), want = Physics.F(motion), done = new float[3];
			CollisionFlags result = CollisionFlags.None;
			for (int a = 0; a < 3; a++) {
				float left = want[a];
				for (int tries = 0; ; tries++) {
					Collider hit;
					float step = Physics.Sweep(a, left, lo, hi, solids, out hit);
					Shift(a, step, lo, hi, done);
					left -= step;
					if (hit == null) break;
					Vector3 hmin, hmax;
					hit.Box(out hmin, out hmax);
					float rise = hmax.y - lo[1];
					bool climb = a != 1 && tries < 8 && rise > 0 && rise <= stepOffset && (grounded || (result & CollisionFlags.Below) != 0);
					Collider roof = null;
					if (climb) Physics.Sweep(1, rise, lo, hi, solids, out roof);
					if (climb && roof == null) {
						Shift(1, rise, lo, hi, done);
						continue;
					}
					result |= a != 1 ? CollisionFlags.Sides : want[a] < 0 ? CollisionFlags.Below : CollisionFlags.Above;
					break;
				}
			}
			Vector3 delta = Physics.V(done);
			transform.position += delta;
			flags = result;
			grounded = (result & CollisionFlags.Below) != 0;
			moved = Time.deltaTime > 0 ? delta / Time.deltaTime : Vector3.zero;
			PhysicsHost.Touch(gameObject, delta);
			return result;
		}

		private static void Shift(int a, float d, float[] lo, float[] hi, float[] done)
		{
			lo[a] += d;
			hi[a] += d;
			done[a] += d;
		}
	}
}
