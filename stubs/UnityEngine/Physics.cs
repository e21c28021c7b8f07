// Stand-in for the game engine's physics, not the engine: a plain step in which a body is a point
// that gravity pulls and boxes hold.
namespace UnityEngine
{
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		/// <summary>
		/// Each awake, non-kinematic body that uses gravity gains gravity, less drag, and moves by its
		/// velocity; then it is pushed out of every box not on itself whose object has no body or one
		/// without gravity.
		/// </summary>
		internal static void Step(float dt) {
			var boxes = Object.FindObjectsOfType<BoxCollider>();
			foreach(var body in Object.FindObjectsOfType<Rigidbody>()) {
				if(body.sleeping || body.isKinematic || !body.useGravity) continue;
				body.velocity = (body.velocity + gravity * dt) * Mathf.Clamp(1f - body.drag * dt, 0f, 1f);
				body.transform.position += body.velocity * dt;
				foreach(var box in boxes) {
					var other = box.GetComponent<Rigidbody>();
					if(box.gameObject != body.gameObject && (other == null || !other.useGravity)) box.PushOut(body);
				}
			}
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public Vector3 velocity, angularVelocity;
		public float drag;
		public bool useGravity = true;
		public bool isKinematic;
		public float sleepThreshold = 0.005f;
		internal bool sleeping;

		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// Moves a body inside the box to the nearest face, in the box's own rotated frame, and takes
		/// away its velocity into that face.
		/// </summary>
		internal void PushOut(Rigidbody body) {
			Quaternion rot = transform.rotation, inverse = Quaternion.Inverse(rot);
			Vector3 d = inverse * (body.transform.position - transform.position) - center;
			int axis = 0;
			for(int i = 0; i < 3; i++) {
				if(Mathf.Abs(d[i]) >= size[i] / 2) return;
				if(size[i] / 2 - Mathf.Abs(d[i]) < size[axis] / 2 - Mathf.Abs(d[axis])) axis = i;
			}
			float side = d[axis] < 0 ? -1f : 1f;
			d[axis] = side * size[axis] / 2;
			Vector3 v = inverse * body.velocity;
			if(v[axis] * side < 0) v[axis] = 0;
			body.transform.position = transform.position + rot * (d + center);
			body.velocity = rot * v;
		}
	}
}
