using UnityEngine;

namespace ELDETEC.Unity
{
	public static class Config
	{
		public static string androidAppId;
		public static string iOSAppId;

		/// <summary>
		/// The language of the texts and the logo.
		/// </summary>
		public static SystemLanguage Language = Application.systemLanguage;
	}
}
