/*
 * Toggles the SoundManager's mute flag from a button. It shows one of two images and makes the
 * shown image the button's target graphic. Start syncs the images to the current mute value, and
 * each click flips it and saves.
 */
using ELDETEC.Unity;
using UnityEngine;
using UnityEngine.UI;

namespace ELDETEC.Audio
{
	[RequireComponent(typeof(Button))]
	public class SoundButtonController : MonoBehaviour
	{
		#region Inspector
		public GameObject onImage;
		public GameObject offImage;
		#endregion

		private Button button;

		void Awake() {
			this.button = GetComponent<Button>();
		}

		void Start() {
			setMute(SingletonMonoBehaviour<SoundManager>.Instance.Volume.mute);
		}

		public void ClickCallback() {
			setMute(!SingletonMonoBehaviour<SoundManager>.Instance.Volume.mute);
			SingletonMonoBehaviour<SoundManager>.Instance.Save();
		}



		void setMute(bool mute) {
			this.onImage.SetActive(!mute);
			this.offImage.SetActive(mute);

			// The target graphic follows the visible image, so press and highlight tinting land on
			// the image the player sees.
			this.button.targetGraphic = mute ? this.offImage.GetComponent<Image>() : this.onImage.GetComponent<Image>();

			SingletonMonoBehaviour<SoundManager>.Instance.Volume.mute = mute;
		}
	}
}
