// Stand-in for the games service's plug-in (sign-in and leaderboard), not the service: one local
// player is signed in, and each board keeps its best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SA.Pattern
{
	/// <summary>The scene's instance, else one made on a new object.</summary>
	public class Singleton<T> : ELDETEC.Unity.SingletonMonoBehaviour<T> where T : MonoBehaviour {}
}

public class GooglePlayConnectionResult
{
	public bool IsSuccess { get; set; }
}

public class GP_LeaderboardResult
{
	public bool IsSucceeded { get; set; }
}

public class GooglePlayConnection : SA.Pattern.Singleton<GooglePlayConnection>
{
	public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;

	public void Connect() {
		Debug.Log("Games service: local player signed in");
		if(ActionConnectionResultReceived != null) ActionConnectionResultReceived(new GooglePlayConnectionResult { IsSuccess = true });
	}
}

public class GooglePlayManager : SA.Pattern.Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	/// <summary>Keeps the board's best score; a board needs an id.</summary>
	public void SubmitScoreById(string id, long score) {
		bool ok = !string.IsNullOrEmpty(id);
		if(ok && (!best.ContainsKey(id) || best[id] < score)) best[id] = score;
		if(ActionScoreSubmited != null) ActionScoreSubmited(new GP_LeaderboardResult { IsSucceeded = ok });
	}

	public void ShowLeaderBoardsUI() {
		Debug.Log("Leaderboards:" + (best.Count == 0 ? " none" : ""));
		foreach(var board in best) Debug.Log("  " + board.Key + ": " + board.Value);
	}
}
