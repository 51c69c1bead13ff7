// Stand-in for UnityEngine's physics: Physics (gravity, ray and line casts), RaycastHit, Rigidbody, ForceMode,
// and PhysicsHost, which the frame loop calls each fixed step (rigidbodies move, trigger messages go out).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// These overloads take no layerMask, unlike Unity's, so every enabled solid collider is a
		/// candidate.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance);
		}

		// The nearest enabled solid box along the ray; as in Unity, a box the ray starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			float[] o = F(origin), d = F(direction.normalized);
			foreach (Collider c in All()) {
				// Triggers are skipped here, while Unity's raycasts hit trigger colliders by
				// default unless queriesHitTriggers is turned off.
				if (c.isTrigger) continue;
				Vector3 min, max;
				// Every collider counts only as an axis-aligned box, so Unity's rotated boxes,
				// spheres, capsules and mesh colliders are not matched exactly.
				c.Box(out min, out max);
				float[] lo = F(min), hi = F(max);
				if (o[0] > lo[0] && o[0] < hi[0] && o[1] > lo[1] && o[1] < hi[1] && o[2] > lo[2] && o[2] < hi[2]) continue;
				float near = 0, far = float.PositiveInfinity;
				int axis = -1;
				for (int a = 0; a < 3 && near <= far; a++) {
					if (d[a] == 0) {
						if (o[a] < lo[a] || o[a] > hi[a]) far = -1;
						continue;
					}
					float t1 = (lo[a] - o[a]) / d[a], t2 = (hi[a] - o[a]) / d[a];
					if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
					if (t1 > near) { near = t1; axis = a; }
					far = Mathf.Min(far, t2);
				}
				if (near > far || near > distance || (found && near >= hitInfo.distance)) continue;
				float[] n = new float[3];
				if (axis >= 0) n[axis] = d[axis] > 0 ? -1 : 1;
				found = true;
				hitInfo.collider = c;
				hitInfo.distance = near;
				hitInfo.point = origin + V(d) * near;
				hitInfo.normal = axis >= 0 ? V(n) : -V(d);
			}
			return found;
		}

		public static bool Linecast(Vector3 start, Vector3 end)
		{
			RaycastHit hit;
			return Linecast(start, end, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, (end - start).magnitude);
		}

		// Every enabled collider on an active object.
		internal static List<Collider> All()
		{
			List<Collider> all = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = (Collider)o;
				if (c.Live) all.Add(c);
			}
			return all;
		}

		// The solid boxes a mover slides against: not triggers, not controllers, not on the mover or its children.
		internal static List<Collider> Solids(GameObject mover)
		{
			List<Collider> solids = new List<Collider>();
			foreach (Collider c in All())
				if (!c.isTrigger && !(c is CharacterController) && !Within(c.transform, mover.transform)) solids.Add(c);
			return solids;
		}

		internal static bool Within(Transform t, Transform root)
		{
			for (; t != null; t = t.parent)
				if (t == root) return true;
			return false;
		}

		// How far the box lo..hi can move by d along axis a before it meets a box ahead of it (hit: that box).
		internal static float Sweep(int a, float d, float[] lo, float[] hi, List<Collider> solids, out Collider hit)
		{
			hit = null;
			foreach (Collider c in solids) {
				if (d == 0) break;
				Vector3 min, max;
				c.Box(out min, out max);
				float[] bl = F(min), bh = F(max);
				bool across = true;
				for (int b = 0; b < 3; b++)
					if (b != a && !(lo[b] < bh[b] - Eps(bh[b]) && hi[b] > bl[b] + Eps(bl[b]))) across = false;
				if (!across) continue;
				if (d > 0 && bl[a] >= hi[a] - Eps(hi[a]) && bl[a] < hi[a] + d) { d = Mathf.Max(0, bl[a] - hi[a]); hit = c; }
				if (d < 0 && bh[a] <= lo[a] + Eps(lo[a]) && bh[a] > lo[a] + d) { d = Mathf.Min(0, bh[a] - lo[a]); hit = c; }
			}
			return d;
		}

		private static float Eps(float v) { return 0.001f + Mathf.Abs(v) * 1e-6f; }

		internal static float[] F(Vector3 v) { return new float[] { v.x, v.y, v.z }; }

		internal static Vector3 V(float[] f) { return new Vector3(f[0], f[1], f[2]); }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public float mass = 1f, drag = 0f;
		public bool useGravity = true, isKinematic;
		private Vector3 acceleration = Vector3.zero;

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (mode == ForceMode.Force) acceleration += force / mass;
			if (mode == ForceMode.Acceleration) acceleration += force;
			if (mode == ForceMode.Impulse) velocity += force / mass;
			if (mode == ForceMode.VelocityChange) velocity += force;
		}

		// One fixed step: forces and gravity change the velocity, which moves the body, stopping at solid boxes.
		internal void Step(float dt)
		{
			Vector3 delta = Vector3.zero;
			if (!isKinematic) {
				velocity += ((useGravity ? Physics.gravity : Vector3.zero) + acceleration) * dt;
				velocity *= Mathf.Clamp01(1 - drag * dt);
				float[] d = Physics.F(velocity * dt), v = Physics.F(velocity);
				Collider box = collider;
				if (box != null && box.Live && !box.isTrigger) {
					Vector3 min, max;
					box.Box(out min, out max);
					float[] lo = Physics.F(min), hi = Physics.F(max);
					List<Collider> solids = Physics.Solids(gameObject);
					for (int a = 0; a < 3; a++) {
						Collider hit;
						d[a] = Physics.Sweep(a, d[a], lo, hi, solids, out hit);
						lo[a] += d[a];
						hi[a] += d[a];
						if (hit != null) v[a] = 0;
					}
				}
				velocity = Physics.V(v);
				delta = Physics.V(d);
				transform.position += delta;
			}
			acceleration = Vector3.zero;
			PhysicsHost.Touch(gameObject, delta);
		}
	}

	public static class PhysicsHost
	{
		private static Dictionary<Collider, HashSet<Collider>> inside = new Dictionary<Collider, HashSet<Collider>>(ReferenceEqualityComparer.Instance);
		private static List<KeyValuePair<GameObject, Collider>> pending = new List<KeyValuePair<GameObject, Collider>>();

		public static void FixedStep(float dt)
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) {
				Rigidbody body = (Rigidbody)o;
				if (body && body.gameObject.activeInHierarchy) body.Step(dt);
			}
			List<KeyValuePair<GameObject, Collider>> messages = pending;
			pending = new List<KeyValuePair<GameObject, Collider>>();
			foreach (KeyValuePair<GameObject, Collider> m in messages)
				if (m.Key && m.Value) m.Key.SendMessage("OnTriggerEnter", m.Value, SendMessageOptions.DontRequireReceiver);
		}

		public static void Reset()
		{
			inside.Clear();
			pending.Clear();
			Physics.gravity = new Vector3(0, -9.81f, 0);
		}

		// After a mover moved by delta: each of its colliders whose sweep reaches a trigger it was not in
		// queues OnTriggerEnter for both objects (sent at the end of the fixed step).
		internal static void Touch(GameObject mover, Vector3 delta)
		{
			List<Collider> all = Physics.All();
			foreach (Collider m in all) {
				if (m.gameObject != mover) continue;
				Vector3 min, max;
				m.Box(out min, out max);
				Vector3 smin = Vector3.Min(min, min - delta), smax = Vector3.Max(max, max - delta);
				HashSet<Collider> was;
				if (!inside.TryGetValue(m, out was)) was = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
				HashSet<Collider> now = new HashSet<Collider>(ReferenceEqualityComparer.Instance);
				foreach (Collider t in all) {
					if (!t.isTrigger || Physics.Within(t.transform, mover.transform)) continue;
					Vector3 tmin, tmax;
					t.Box(out tmin, out tmax);
					if (Overlap(min, max, tmin, tmax)) now.Add(t);
					if (!was.Contains(t) && Overlap(smin, smax, tmin, tmax)) {
						pending.Add(new KeyValuePair<GameObject, Collider>(t.gameObject, m));
						pending.Add(new KeyValuePair<GameObject, Collider>(mover, t));
					}
				}
				inside[m] = now;
			}
		}

		private static bool Overlap(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax)
		{
			return amin.x < bmax.x && amax.x > bmin.x && amin.y < bmax.y && amax.y > bmin.y && amin.z < bmax.z && amax.z > bmin.z;
		}
	}
}
