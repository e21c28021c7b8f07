using UnityEngine;

namespace ELDETEC.Math
{
	public static class Mathf
	{
		/// <summary>
		/// Moves current by the fraction rate of what remains toward target. Within threshold of
		/// target it returns target and sets finished.
		/// </summary>
		public static float Approach(out bool finished, float target, float current, float rate, float threshold) {
			float next = current + (target - current) * rate;
			finished = UnityEngine.Mathf.Abs(target - next) <= threshold;
			return finished ? target : next;
		}

		public static Vector3 Approach(out bool finished, Vector3 target, Vector3 current, float rate, float threshold) {
			Vector3 next = current + (target - current) * rate;
			finished = (target - next).magnitude <= threshold;
			return finished ? target : next;
		}
	}
}
