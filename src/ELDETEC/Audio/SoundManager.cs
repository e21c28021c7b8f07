/*
 * Plays named sound effects through one AudioSource and keeps the mute flag and BGM and SE volumes
 * in PlayerPrefs. Awake loads the saved values, falling back to those a new SoundVolume holds, and
 * Save writes them back; PlaySe reads the mute flag and SE volume at each call.
 */
using ELDETEC.Unity;
using UnityEngine;

namespace ELDETEC.Audio
{
	[RequireComponent(typeof(AudioSource))]
	public class SoundManager : SingletonMonoBehaviour<SoundManager>
	{
		private const string cMuteKey = "SoundMute";
		private const string cBgmKey = "SoundBgm";
		private const string cSeKey = "SoundSe";

		#region Inspector
		public AudioClip[] clips;
		#endregion

		private AudioSource source;

		public SoundVolume Volume { get; private set; }

		protected override void Awake() {
			base.Awake();
			this.source = GetComponent<AudioSource>();
			this.Volume = new SoundVolume();
			this.Volume.mute = PlayerPrefs.GetInt(cMuteKey, 0) != 0;
			this.Volume.bgm = PlayerPrefs.GetFloat(cBgmKey, this.Volume.bgm);
			this.Volume.se = PlayerPrefs.GetFloat(cSeKey, this.Volume.se);
		}

		public void Save() {
			PlayerPrefs.SetInt(cMuteKey, this.Volume.mute ? 1 : 0);
			PlayerPrefs.SetFloat(cBgmKey, this.Volume.bgm);
			PlayerPrefs.SetFloat(cSeKey, this.Volume.se);
		}

		/// <summary>
		/// Plays the clip of that name at the SE volume; nothing while muted.
		/// </summary>
		public void PlaySe(string name) {
			if(this.Volume.mute) {
				return;
			}
			// Every clip with the matching name plays, so duplicate names sound together and an
			// unknown name plays nothing.
			foreach(var clip in this.clips) {
				if(clip.name == name) {
					this.source.PlayOneShot(clip, this.Volume.se);
				}
			}
		}
	}
}
