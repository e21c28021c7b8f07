/*
 * Checks the rules under the game one at a time: rank thresholds, time strings and translation,
 * best-time and rank-mask saving, wind, fader callbacks, the leaderboard, review timing, the
 * Approach helper, the field's tilt from the egg's weight and the round shadow. Most tests build a
 * Play only so that the scene's singletons exist, and then call those components directly rather
 * than through commands.
 */
using System.Globalization;
using ELDETEC.Translate;
using ELDETEC.Unity;
using UnityEngine;
using Xunit;

/// <summary>The rules that the game rests on.</summary>
public class RuleTests
{
	[Fact]
	public void RanksFollowTheirThresholds() {
		new Play();
		var prm = Play.Get<GameParams>();
		Assert.Equal("I", prm.GetRankString(3.99f));
		Assert.Equal("H", prm.GetRankString(4f));
		Assert.Equal("B", prm.GetRankString(59.99f));
		Assert.Equal("A", prm.GetRankString(60f));
		Assert.Equal("SSS", prm.GetRankString(500f));
		Assert.Equal(0, prm.GetRank(-1f));
	}

	[Fact]
	public void TimesReadInEachLanguage() {
		new Play();
		Assert.Equal("01:15:50", GameSceneManager.TimeToDisplayString(75.5f));
		// Seconds are truncated (1.9 gives 1), and 1 takes the singular form.
		Assert.Equal("1 second", GameSceneManager.TimeToResultString(1.9f));
		Assert.Equal("1 minute", GameSceneManager.TimeToResultString(60f));
		Assert.Equal("1 minute and 1 second", GameSceneManager.TimeToResultString(61f));
		Assert.Equal("2 minutes and 5 seconds", GameSceneManager.TimeToResultString(125f));
		Config.Language = SystemLanguage.Japanese;
		TranslateManager.Instance.Read("Text/texts");
		Config.Language = SystemLanguage.English;
		// The table read while Japanese was set is still in use after the language goes back to
		// English, as these asserts expect.
		Assert.Equal("2分5秒間", GameSceneManager.TimeToResultString(125f));
		Assert.Equal("成功！", TranslateManager.Instance.GetText("1001"));
	}

	[Fact]
	public void AJapanesePlayerGetsJapaneseTextsLogoAndShare() {
		var culture = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo("ja-JP");
		Config.Language = SystemLanguage.Japanese;
		try {
			var play = new Play();
			play.Do("wait 1", "touch", "wait 2.5", "touch", "wait 1");
			Assert.Contains("Logo [logo_jpn]", play.Do("show"));
			play.Do("click start", "wait 8", "tilt 1 0", "wait 8");
			float result = Play.Get<GameSceneManager>().GetResult();
			Assert.Contains("Share: 【１分間たまご】で、" + (int)result + "秒間でした。", play.Do("click share", "wait 0.5"));
		} finally {
			// Culture and language are restored in finally, so later tests start in English even
			// if an assert fails.
			CultureInfo.CurrentUICulture = culture;
			Config.Language = SystemLanguage.English;
		}
	}

	[Fact]
	public void OnlyAStrictlyGreaterTimeIsANewBestAndRanksAreKept() {
		new Play();
		var gm = Play.Get<GameManager>();
		Assert.True(gm.UpdateBest(10f));
		// An equal time is not a new best and leaves the updated mark off.
		Assert.False(gm.UpdateBest(10f));
		Assert.False(gm.bestScoreDisplayCtrl.updatedMark.activeSelf);
		Assert.False(gm.UpdateBest(5f));
		Assert.Equal(10f, PlayerPrefs.GetFloat("BestKey", 0f));
		gm.SetGotRank(0);
		gm.SetGotRank(11);
		Assert.True(gm.IsGotRank(0) && gm.IsGotRank(11) && !gm.IsGotRank(5));
		// Bits 0 and 11 give 1 + 2048 = 2049.
		Assert.Equal(1 | 1 << 11, PlayerPrefs.GetInt("GotRank", 0));
	}

	[Fact]
	public void WindBlowsThenFadesAndCanFadeAtOnce() {
		var play = new Play();
		var wind = Play.Get<WindManager>();
		wind.StartWind(1f, 0.5f, 90f);
		play.Do("wait 0.4");
		// An angle of 90 degrees points the wind along y. It is at full strength 0.4 seconds in,
		// and half strength 0.5 seconds after its 0.5 second span.
		Assert.Equal(1f, wind.GetWindAcceralation().y, 3);
		Assert.Equal(0f, wind.GetWindAcceralation().x, 3);
		play.Do("wait 0.6");
		Assert.Equal(0.5f, wind.GetWindAcceralation().y, 1);
		Assert.True(wind.IsBlowing());
		play.Do("wait 0.6");
		Assert.False(wind.IsBlowing());
		Assert.Equal(0f, wind.GetWindAcceralation().magnitude);
		wind.StartWind(1f, 5f, 180f);
		wind.FadeOutWind();
		play.Do("wait 0.5");
		// 180 degrees points along negative x, and fading at once leaves half the strength after
		// 0.5 seconds.
		Assert.Equal(-0.5f, wind.GetWindAcceralation().x, 1);
	}

	[Fact]
	public void TheFadersCallbacksRunOnceEach() {
		var play = new Play();
		var fader = Play.Get<GameManager>().sceneChangeFader;
		int covered = 0, uncovered = 0;
		fader.Fade(0.1f).OnFadeInFinish(() => covered++).OnFadeOutFinish(() => uncovered++);
		play.Do("wait 1");
		Assert.True(fader.IsFadeFinished());
		// A second Fade with no callbacks must not run the first fade's callbacks again.
		fader.Fade(0.1f);
		play.Do("wait 1");
		Assert.Equal(1, covered);
		Assert.Equal(1, uncovered);
		// A fade started from inside an OnFadeOutFinish callback must still run its own callback.
		fader.Fade(0.1f).OnFadeOutFinish(() => fader.Fade(0.1f).OnFadeOutFinish(() => uncovered++));
		play.Do("wait 2");
		Assert.Equal(2, uncovered);
	}

	[Fact]
	public void TheLeaderboardRefusesAnEmptyBoardId() {
		var play = new Play();
		Play.Get<RankingManager>().androidLeaderBoardID = "";
		Play.Get<RankingManager>().Report(100);
		Assert.Contains("Failed to report score", play.Printed);
		Assert.Contains("Leaderboards: none", play.Do("wait 1", "click ranking"));
	}

	[Fact]
	public void TheReviewIsAskedEveryAskInterval() {
		var play = new Play();
		var ask = Play.Get<AskReviewSceneManager>();
		for(int i = 1; i <= 2 * ask.cAskInterval; i++) {
			ask.IncrementAskCounter();
			// The review is due exactly at each multiple of cAskInterval.
			Assert.Equal(i % ask.cAskInterval == 0, ask.IsAskTiming());
		}
		ask.AskToReview();
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID", play.Printed);
	}

	[Fact]
	public void ApproachMovesByItsRateAndSnapsWithinTheThreshold() {
		bool finished;
		Assert.Equal(5f, ELDETEC.Math.Mathf.Approach(out finished, 10f, 0f, 0.5f, 0.01f));
		Assert.False(finished);
		// Half the 0.015 gap gives 9.9925, which is within 0.01 of 10, so the result snaps to 10
		// and finished is set.
		Assert.Equal(10f, ELDETEC.Math.Mathf.Approach(out finished, 10f, 9.985f, 0.5f, 0.01f));
		Assert.True(finished);
		Assert.Equal(new Vector3(1f, 2f, 0f), ELDETEC.Math.Mathf.Approach(out finished, new Vector3(1f, 2f, 0f), new Vector3(1f, 1.999f, 0f), 0.1f, 0.01f));
		Assert.True(finished);
	}

	[Fact]
	public void TheEggsWeightTipsTheFieldAlongBothAxes() {
		var play = new Play();
		play.StartGame();
		var field = Play.Get<FieldController>().transform;
		var egg = Play.Get<FieldController>().ballCtrl.GetBallTransform();
		egg.position = new Vector3(0.1f, 0f, 0f);
		play.Do("wait 0.02");
		// 10 × 0.1 × 0.06 × 15 = 0.9, so an egg at x = 0.1 rolls the field to 359.1 degrees.
		Assert.Equal(360f - 10f * 0.1f * 0.06f * 15f, field.localRotation.eulerAngles.z, 2);
		egg.position = new Vector3(0f, 0f, 0.1f);
		play.Do("wait 0.02");
		Assert.Equal(10f * 0.1f * 0.06f * 15f, field.localRotation.eulerAngles.x, 2);
	}

	[Fact]
	public void TheRoundShadowTakesItsReservedPlaceInItsNextUpdateOnly() {
		var play = new Play();
		var shadow = new GameObject("Shadow").AddComponent<MarukageController>();
		play.Do("wait 0.02");
		shadow.SetPosition(new Vector3(1f, 0f, 2f));
		Assert.Equal(Vector3.zero, shadow.transform.position);
		play.Do("wait 0.02");
		// The position reserved by SetPosition takes effect on the next update, and only on that
		// one.
		Assert.Equal(new Vector3(1f, 0f, 2f), shadow.transform.position);
		shadow.transform.position = Vector3.zero;
		play.Do("wait 0.02");
		Assert.Equal(Vector3.zero, shadow.transform.position);
	}
}
