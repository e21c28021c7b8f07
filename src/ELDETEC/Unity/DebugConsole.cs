/*
 * Sends written text to the engine's log through Debug.Log.
 */
using UnityEngine;

namespace ELDETEC.Unity
{
	public class DebugConsole : SingletonMonoBehaviour<DebugConsole>
	{
		public void Write(string text) {
			Debug.Log(text);
		}
	}
}
