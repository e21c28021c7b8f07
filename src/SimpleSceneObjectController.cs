using UnityEngine;
using Extentions;

/// <summary>
/// Shows and hides a screen by fading its CanvasGroup. The screen takes touches from the start of
/// FadeIn and stops taking them at the start of FadeOut.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class SimpleSceneObjectController : MonoBehaviour
{
	#region Inspector
	public float duration = 0.5f;
	#endregion

	protected CanvasGroup canvasGroup;

	public virtual void Init(bool visible, bool interactable) {
		this.canvasGroup.alpha = visible ? 1.0f : 0.0f;
		this.canvasGroup.blocksRaycasts = interactable;
	}

	public AnimUnit FadeIn() {
		this.canvasGroup.blocksRaycasts = true;
		return this.canvasGroup.AnimFade(1.0f, this.duration);
	}

	public AnimUnit FadeOut() {
		this.canvasGroup.blocksRaycasts = false;
		return this.canvasGroup.AnimFade(0.0f, this.duration);
	}

	protected virtual void Awake() {
		this.canvasGroup = GetComponent<CanvasGroup>();
	}
}
