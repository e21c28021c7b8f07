/*
 * Linear per-frame coroutines that move a CanvasGroup's alpha or a Transform's local scale to a
 * target over a duration. Each snaps to the target at the end and calls the OnComplete callback if
 * one is set. The callback is kept after firing, so every coroutine this unit runs to the end
 * calls it again.
 */
using UnityEngine;
using System.Collections;

namespace Extentions
{
    public class AnimUnit
    {
        public delegate void CompleteCallback();


        Transform cachedTransform;

        public CompleteCallback OnCompleteCallback { get; set; }

        public AnimUnit OnComplete(CompleteCallback callback) {
            this.OnCompleteCallback = callback;
            return this;
        }

        public IEnumerator FadeCoroutine(CanvasGroup canvas_group, float to, float duration) {
            // Rate per second: alpha 1 to 0 over 2 s gives −0.5, so each frame subtracts 0.5 ×
            // deltaTime.
            float speed = (to - canvas_group.alpha) / duration;
            while((duration -= Time.deltaTime) > 0.0f) {
                canvas_group.alpha += speed * Time.deltaTime;
                yield return null;
            }
            canvas_group.alpha = to;
            if(this.OnCompleteCallback != null) {
                this.OnCompleteCallback();
            }
        }

        public IEnumerator ScaleCoroutine(Transform transform, Vector3 to, float duration) {
            this.cachedTransform = transform;
            // The rate is worked out per axis. Scaling from (1,1,1) to (2,3,1) over 0.5 s gives
            // (2,4,0) per second.
            Vector3 speed = (to - this.cachedTransform.localScale) / duration;
            while((duration -= Time.deltaTime) > 0.0f) {
                this.cachedTransform.localScale += speed * Time.deltaTime;
                yield return null;
            }
            // The snap removes the drift left by the last partial frame. When duration is at or
            // below one frame, the loop never runs and this assignment alone applies.
            this.cachedTransform.localScale = to;
            if(this.OnCompleteCallback != null) {
                this.OnCompleteCallback();
            }
        }
    }
}
