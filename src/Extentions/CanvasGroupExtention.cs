/*
 * Extension methods that start fade and scale tweens on the TweenManager singleton and return the
 * AnimUnit for chaining OnComplete. The Text overloads pass the text's transform on. The
 * from-scale overload then hands off to the Transform overload, which is the one that starts the
 * scale coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using ELDETEC.Unity;

namespace Extentions
{
    public static class CanvasGroupExtention
    {
        public static AnimUnit AnimFade(this CanvasGroup canvas_group, float to, float duration) {
            var anim = new AnimUnit();
            // StartCoroutine runs the first step at once, so a chained callback fires only if
            // duration exceeds the current frame's deltaTime.
            SingletonMonoBehaviour<TweenManager>.Instance.StartCoroutine(anim.FadeCoroutine(canvas_group, to, duration));
            return anim;
        }

        public static AnimUnit AnimScale(this Text text, Vector3 to_scale, float duration) {
            return text.transform.AnimScale(to_scale, duration);
        }

        public static AnimUnit AnimScale(this Text text, Vector3 from_scale, Vector3 to_scale, float duration) {
            return text.transform.AnimScale(from_scale, to_scale, duration);
        }

        /// <summary>
        /// The start scale is set before the tween begins. This way ScaleCoroutine computes its
        /// rate from from_scale and not from the transform's current scale.
        /// </summary>
        public static AnimUnit AnimScale(this Transform transform, Vector3 from_scale, Vector3 to, float duration) {
            transform.localScale = from_scale;
            return transform.AnimScale(to, duration);
        }

        public static AnimUnit AnimScale(this Transform transform, Vector3 to_scale, float duration) {
            var anim = new AnimUnit();
            // As with the fade, the first step runs inside StartCoroutine before the unit is
            // returned.
            SingletonMonoBehaviour<TweenManager>.Instance.StartCoroutine(anim.ScaleCoroutine(transform, to_scale, duration));
            return anim;
        }
    }
}
