// Stand-in for the phone's share sheet, not the sheet: it prints what would be shared.
using System.IO;
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath) {
		Debug.Log("Share: " + text + " " + url + " [" + imagePath + (File.Exists(imagePath) ? "]" : ", missing]"));
	}
}
