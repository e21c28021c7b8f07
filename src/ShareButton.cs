/*
 * Captures a screenshot and passes it, with a store link and a result message in the player's
 * language, to SocialConnector.Share. The coroutine deletes any old capture and hides the banner
 * ad. For successful results it also switches the mosaic effect to its screenshot mode. It then
 * waits for the end of the frame, captures, and polls for the file before sharing. Afterwards it
 * restores the banner and, for successful results, turns the mosaic off.
 */
using ELDETEC.Unity;
using UnityEngine;
using System.Collections;
using System.IO;

public class ShareButton : MonoBehaviour
{
	private string imageName = "com_example_one_min_egg_ss.png";

	/// <summary>
	/// Rebuilt on each read from persistentDataPath, so deleteSS and the polling loop check the
	/// same file.
	/// </summary>
	private string imagePath {
		get {
			return Path.Combine(Application.persistentDataPath, this.imageName);
		}
	}


	public void ClickCallback() {
		StartCoroutine(this.captureAndShare());
	}

	private IEnumerator captureAndShare() {
		// Deleting first keeps the polling loop from finding an old capture and sharing it.
		this.deleteSS();
		SingletonMonoBehaviour<AdListener>.Instance.HideBanner();
		if(SingletonMonoBehaviour<GameSceneManager>.Instance.IsSuccessed()) {
			SingletonMonoBehaviour<MosaicEffect>.Instance.ScreenShot();
		}

		// Waiting for the end of the frame lets the hidden banner and mosaic change render before
		// the capture.
		yield return new WaitForEndOfFrame();

		Application.CaptureScreenshot(this.imageName);

		var counter = 0;
		// The counter breaks on reaching 121, after 120 waited frames. If the file still does not
		// exist, sharing goes ahead anyway.
		while(!File.Exists(this.imagePath)) {
			counter++;
			if(counter > 120) {
				break;
			}
			yield return new WaitForEndOfFrame();
		}

		yield return new WaitForEndOfFrame();
		this.share();
		SingletonMonoBehaviour<AdListener>.Instance.ShowBanner();
		if(SingletonMonoBehaviour<GameSceneManager>.Instance.IsSuccessed()) {
			SingletonMonoBehaviour<MosaicEffect>.Instance.SetEnable(false);
		}
	}

	private void deleteSS() {
		if(File.Exists(this.imagePath)) {
			File.Delete(this.imagePath);
		}
	}

	private void share() {
		string message = "https://play.google.com/store/apps/details?id=" + Config.androidAppId;
		float result = SingletonMonoBehaviour<GameSceneManager>.Instance.GetResult();
		if(Application.systemLanguage == SystemLanguage.Japanese) {
            SocialConnector.Share ("【１分間たまご】で、" +
				GameSceneManager.TimeToResultString(result) + "でした。",
				message,
				this.imagePath);
		} else {
            SocialConnector.Share ("【One Minute Egg】I got " +
				GameSceneManager.TimeToResultString(result) + " minetes egg!",
				message,
				this.imagePath);
		}
	}


	/// <summary>
	/// The capture is removed on quit so it does not carry over to the next session.
	/// </summary>
	void OnApplicationQuit() {
		this.deleteSS();
	}
}
