/*
 * Fades a CanvasGroup's alpha in a straight line to a target over a set time, one step per frame
 * as a coroutine. When the fade ends it snaps alpha to the target and calls an optional callback
 * set through OnComplete, then clears it.
 */
using System.Runtime.Serialization.Formatters;
using System;
using ELDETEC.Unity;
using UnityEngine;
using System.Collections;

namespace ELDETEC.Animation
{
	public class AnimUnit
	{
		public delegate void CompleteCallback(CanvasGroup group);
		#region EnumType
		const int cTypeCanvasGroup = 0;
		#endregion


		CompleteCallback completeCallback;

		public CanvasGroup CanvasGroup { get; set; }
		public int Type { get; set; }

		public AnimUnit OnComplete(CompleteCallback callback) {
			this.completeCallback = callback;
			return this;
		}

		/// <summary>
		/// Speed is per second: fading alpha from 0 to 1 over 0.5 s gives 2, so each frame adds 2 ×
		/// deltaTime. If duration is zero or less, the loop never runs and alpha is simply set to
		/// the target.
		/// </summary>
		public IEnumerator FadeCoroutine(float to, float duration) {
			float speed = (to - CanvasGroup.alpha) / duration;
			while((duration -= Time.deltaTime) > 0.0f) {
				CanvasGroup.alpha += speed * Time.deltaTime;
				yield return null;
			}
			CanvasGroup.alpha = to;
			if(this.completeCallback != null) {
				this.completeCallback(CanvasGroup);
				// Clearing the callback means this unit never fires it a second time.
				completeCallback = null;
			}
		}
	}
}
