/*
 * Serializable mute flag plus BGM and SE volumes; Reset restores 1.0 volumes and unmuted.
 */
using System;

namespace ELDETEC.Audio
{
	[Serializable]
	public class SoundVolume
	{
		public bool mute;
		public float bgm = 1.0f;
		public float se = 1.0f;

		public void Reset() {
			this.bgm = 1.0f;
			this.se = 1.0f;
			this.mute = false;
		}
	}
}
