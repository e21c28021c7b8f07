using UnityEngine;
using UnityEngine.UI;

public class BestScoreDisplayController : MonoBehaviour
{
	#region Inspector
	public Text bestText;
	public GameObject updatedMark;
	#endregion

	public void SetBest(float best) {
		this.bestText.text = GameSceneManager.TimeToDisplayString(best);
	}

	/// <summary>
	/// Shows or hides the "new best" mark.
	/// </summary>
	public void SetEnableUpdated(bool enable) {
		this.updatedMark.SetActive(enable);
	}
}
