/*
 * Starts a CanvasGroup fade on the AnimationManager singleton and returns the AnimUnit, so callers
 * can chain OnComplete.
 */
using System.Runtime.Serialization.Formatters;
using ELDETEC.Unity;
using UnityEngine;

namespace ELDETEC.Animation
{
	public static class CanvasGroupExtention
	{
		public static AnimUnit AnimFade(this CanvasGroup canvas_group, float to, float duration) {
			var anim = new AnimUnit();
			anim.CanvasGroup = canvas_group;
			Debug.Assert(canvas_group != null);
			// StartCoroutine runs the first step before this method returns. A callback chained on
			// the result therefore fires only if duration exceeds that frame's deltaTime.
			SingletonMonoBehaviour<AnimationManager>.Instance.StartCoroutine(anim.FadeCoroutine(to, duration));
			return anim;
		}
	}
}
