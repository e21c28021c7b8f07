using ELDETEC.Unity;
using UnityEngine;

/// <summary>
/// Asks for a review once every cAskInterval returns to the title.
/// </summary>
public class AskReviewSceneManager : SingletonMonoBehaviour<AskReviewSceneManager>
{
	private const string cAskCounterKey = "AskCounter";

	#region Inspector
	public int cAskInterval = 5;
	#endregion

	public void IncrementAskCounter() {
		PlayerPrefs.SetInt(cAskCounterKey, PlayerPrefs.GetInt(cAskCounterKey, 0) + 1);
	}

	public bool IsAskTiming() {
		return PlayerPrefs.GetInt(cAskCounterKey, 0) % cAskInterval == 0;
	}

	/// <summary>
	/// Opens the game's store page.
	/// </summary>
	public void AskToReview() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + Config.androidAppId);
	}
}
