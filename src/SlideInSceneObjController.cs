using System.Collections;
using ELDETEC.Unity;
using UnityEngine;
using Extentions;

/// <summary>
/// Shows and hides a screen by moving it between an off-screen offset and its place.
/// </summary>
public class SlideInSceneObjController : SimpleSceneObjectController
{
	#region Inspector
	public Vector3 offset = new Vector3(0.0f, -1000.0f, 0.0f);
	#endregion

	private Vector3 place;

	public override void Init(bool visible, bool interactable) {
		base.Init(visible, interactable);
		this.transform.localPosition = this.place + this.offset;
	}

	public AnimUnit SlideIn() {
		this.canvasGroup.alpha = 1.0f;
		this.canvasGroup.blocksRaycasts = true;
		return slide(this.place + this.offset, this.place);
	}

	public AnimUnit SlideOut() {
		this.canvasGroup.blocksRaycasts = false;
		return slide(this.place, this.place + this.offset);
	}

	protected override void Awake() {
		base.Awake();
		this.place = this.transform.localPosition;
	}

	private AnimUnit slide(Vector3 from, Vector3 to) {
		var anim = new AnimUnit();
		SingletonMonoBehaviour<TweenManager>.Instance.StartCoroutine(slideCoroutine(anim, from, to));
		return anim;
	}

	/// <summary>
	/// The callback runs once the screen stands exactly at the end of the move.
	/// </summary>
	private IEnumerator slideCoroutine(AnimUnit anim, Vector3 from, Vector3 to) {
		for(float time = 0.0f; time < this.duration; time += Time.deltaTime) {
			this.transform.localPosition = from + (to - from) * (time / this.duration);
			yield return null;
		}
		this.transform.localPosition = to;
		if(anim.OnCompleteCallback != null) {
			anim.OnCompleteCallback();
		}
	}
}
