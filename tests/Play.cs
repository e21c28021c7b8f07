using System;
using System.Globalization;
using System.IO;
using System.Text;
using ELDETEC.Unity;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The start's scene, driven through its typed commands; keeps what the game prints.
/// </summary>
public class Play
{
	readonly StringWriter output = new StringWriter();
	readonly Scene scene;

	public Play(bool firstLaunch = true) {
		if(firstLaunch) PlayerPrefs.DeleteAll();
		Input.acceleration = Vector3.zero;
		UnityEngine.Random.InitState(7);
		Console.SetOut(output);
		scene = new Scene();
	}

	public string Do(params string[] commands) {
		int start = output.GetStringBuilder().Length;
		foreach(var command in commands) scene.Run(command);
		return output.ToString().Substring(start);
	}

	/// <summary>All that the game has printed since the scene was built.</summary>
	public string Printed { get { return output.ToString(); } }

	public static T Get<T>() where T : MonoBehaviour { return SingletonMonoBehaviour<T>.Instance; }

	public static Vector3 Egg { get { return Get<FieldController>().ballCtrl.GetBallTransform().position; } }

	/// <summary>From the title, past the introduction, into a running game.</summary>
	public string StartGame() { return Do("wait 1", "touch", "wait 2.5", "touch", "wait 1", "click start", "wait 1"); }

	/// <summary>Waits, a twentieth of a second at a time, until the game prints that text.</summary>
	public string Until(string text) {
		var printed = "";
		for(int i = 0; i < 2400 && !printed.Contains(text); i++) printed += Do("wait 0.05");
		return printed;
	}

	/// <summary>Plays like a careful player for that long: tilts against the wind and the egg's offset and motion.</summary>
	public string Balance(float seconds) {
		var printed = new StringBuilder();
		Vector3 last = Egg;
		for(float t = 0; t < seconds; t += 0.05f) {
			Vector3 p = Egg - Get<FieldController>().transform.position, v = (Egg - last) / 0.05f, w = Get<WindManager>().GetWindAcceralation();
			last = Egg;
			printed.Append(Do(string.Format(CultureInfo.InvariantCulture, "tilt {0} {1}", Tilt(p.x, v.x, w.x), Tilt(p.z, v.z, w.y)), "wait 0.05"));
		}
		return printed.ToString();
	}

	static float Tilt(float offset, float speed, float wind) { return Math.Clamp(-wind - 3f * offset - speed, -1f, 1f); }
}
