/*
 * Connects to Google Play games services on Awake and logs whether authentication succeeded to the
 * debug console. It also wraps the leaderboard UI and score submission. Report attaches a one-shot
 * handler to the score-submitted event before submitting, and the handler logs the outcome and
 * detaches itself.
 */
using System;
using ELDETEC.Unity;
using UnityEngine;
using SA.Pattern;

public class RankingManager : ELDETEC.Unity.SingletonMonoBehaviour<RankingManager>
{
	private static System.Action<bool> reportScoreCallBack;

	#region Inspector
	public string androidLeaderBoardID = string.Empty;
	public string iOSLeaderBoardID = string.Empty;
	#endregion

	protected override void Awake() {
		base.Awake();

		Action<bool> callback = (success) => {
			if(success) {
				SingletonMonoBehaviour<ELDETEC.Unity.DebugConsole>.Instance.Write("Authenticated");
			} else {
				SingletonMonoBehaviour<ELDETEC.Unity.DebugConsole>.Instance.Write("Failed to authenticate");
			}
		};
		// The handler is attached before Connect, so the result of this connection attempt is not
		// missed.
		GooglePlayConnection.ActionConnectionResultReceived += (GooglePlayConnectionResult result) => {
				callback(result.IsSuccess);
			};
		Singleton<GooglePlayConnection>.Instance.Connect();
	}

	public void Show() {
		Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
	}

	public void Report(long score) {
		Action<bool> callback = (success) => {
			SingletonMonoBehaviour<ELDETEC.Unity.DebugConsole>.Instance.Write(
				success ? "Successed to report score" : "Failed to report score");
		};
		// Score submission goes to the Android leaderboard ID.
		var id = androidLeaderBoardID;
		Action<GP_LeaderboardResult> submitted = null;
		// submitted is first set to null so the lambda can refer to itself when it unsubscribes.
		// It removes itself on the first submission result it receives.
		submitted = (GP_LeaderboardResult result) => {
			GooglePlayManager.ActionScoreSubmited -= submitted;
			callback(result.IsSucceeded);
		};
		GooglePlayManager.ActionScoreSubmited += submitted;
		Singleton<GooglePlayManager>.Instance.SubmitScoreById(id, score);
		SingletonMonoBehaviour<ELDETEC.Unity.DebugConsole>.Instance.Write("Report to " + id + ". score:" + score);
	}
}
