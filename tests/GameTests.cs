/*
 * Drives the game end to end through Play's typed commands and checks what it prints: show dumps
 * and Sound, Camera, Fog, Ad and Share lines, plus PlayerPrefs and a few components read directly.
 * Each test builds a new Play. Play() clears PlayerPrefs first and Play(false) keeps them, which
 * is how a save carries over to a relaunch. Most runs end by waiting eight seconds and tilting
 * fully so the egg falls, and Balance keeps the egg on when a longer run is needed.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>What the game does, each through the start's scene and its typed commands.</summary>
public class GameTests
{
	[Fact]
	public void LaunchRestoresTheSavedStateAndFadesTheTitleIn() {
		// Clearing first leaves only the three keys set below, so the launch reads a known save.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("isFirst", 1);
		// 1 << 3 is 8, the bit that IsGotRank(3) is expected to find.
		PlayerPrefs.SetInt("GotRank", 1 << 3);
		// 75.5 seconds shows as 01:15:50: one minute, 15 seconds and 50 hundredths.
		PlayerPrefs.SetFloat("BestKey", 75.5f);
		var shown = new Play(false).Do("wait 1", "show");
		var gm = Play.Get<GameManager>();
		Assert.False(gm.isFirstLaunch);
		Assert.True(gm.IsGotRank(3));
		Assert.Contains("BestTime \"01:15:50\"", shown);
		Assert.Contains("Guide \"Tilt the phone, and keep the egg on!\"", shown);
		Assert.Contains("Logo [logo_eng]", shown);
		Assert.Contains("Title alpha 1.00", shown);
		// isFirst is set, so no introduction is expected.
		Assert.DoesNotContain("Introduction", shown);
		Assert.Contains("Fog: on 5.00 to 30.00", shown);
	}

	[Fact]
	public void IntroductionSlidesInOnFirstLaunchAndOutOnATouchAfterTwoSeconds() {
		var play = new Play();
		Assert.Contains("Introduction alpha 1.00", play.Do("wait 1", "show"));
		// A touch one second in leaves the introduction in place, while the later touch, three
		// seconds in, removes it.
		Assert.Contains("Introduction", play.Do("touch", "wait 1", "show"));
		Assert.DoesNotContain("Introduction", play.Do("wait 1", "touch", "wait 1", "show"));
	}

	[Fact]
	public void StartingAGameRunsTheTimerAndReleasesTheEgg() {
		var play = new Play();
		var shown = play.StartGame() + play.Do("wait 3", "show");
		// Only the text from the last Canvas on is searched, so the title must be gone from the
		// latest dump.
		Assert.DoesNotContain("Title", shown.Substring(shown.LastIndexOf("Canvas")));
		Assert.Matches("Timer \"00:03:", shown);
		Assert.Equal(0f, Play.Egg.y, 3);
		Assert.Contains("Camera: (0.00, 2.00, -2.50), pitch 35.0", shown);
		Assert.Contains("Fog: on 2.00 to 12.00", shown);
		Assert.Contains("Sleep: never", shown);
	}

	[Fact]
	public void TheFieldTiltsWithTheDeviceAndTheEggSlidesDownIt() {
		var play = new Play();
		play.StartGame();
		play.Do("tilt 0.3 0", "wait 0.1");
		var field = Play.Get<FieldController>().transform;
		// A 0.3 tilt gives a 3 degree roll and a full tilt gives 10, and eulerAngles reports a
		// negative roll as 360 minus its size.
		Assert.Equal(360f - 3f, field.localRotation.eulerAngles.z, 0);
		play.Do("tilt 1 0", "wait 1");
		Assert.Equal(360f - 10f, field.localRotation.eulerAngles.z, 3);
		Assert.True(field.localPosition.x > 0.1f);
		Assert.True(Play.Egg.x - field.position.x > 0.1f);
	}

	[Fact]
	public void TheWallsFallThenTheFloorBreaksThreeTimes() {
		var play = new Play();
		play.StartGame();
		var heard = play.Balance(7f);
		Assert.DoesNotContain("Sound", heard);
		heard = play.Balance(45f);
		// Exactly four breaks are expected, with a preBreak between each pair.
		Assert.Equal("break preBreak break preBreak break preBreak break",
			string.Join(" ", Regex.Matches(heard, @"Sound: (\w+)").Select(m => m.Groups[1].Value)));
		var shown = play.Do("show");
		// Four walls and Floor3 remain in the field, and FieldDust holds three BrokenFloor objects
		// with one Part each.
		Assert.Matches(@"Field\n  Walls\n(    Wall\d\n){4}  Floor3\nFieldDust\n(  BrokenFloor\d\n    Part\n){3}", shown);
		Assert.All(Object.FindObjectsOfType<BrokenPartsController>(), part => Assert.True(part.transform.position.y < -1f));
		Assert.Contains("Camera: (0.00, 3.50, -4.00), pitch 50.0", shown);
	}

	[Fact]
	public void AFallEndsTheRunAndTheResultFollowsBehindTheFader() {
		var play = new Play();
		play.StartGame();
		play.Do("wait 8", "tilt 1 0");
		// Until polls in 0.05 second steps, at most 2400 of them, until fall is printed.
		Assert.Contains("Sound: fall", play.Until("fall"));
		var shown = play.Do("wait 0.1", "show");
		// 0.1 second after the fall, the game canvas is still mostly visible and the fader is
		// partly drawn.
		Assert.Matches("Game alpha 0.[6-9]", shown);
		Assert.Matches("Fader alpha 0.[3-7]", shown);
		Assert.Contains("Sleep: system setting", shown);
		shown = play.Do("wait 3", "show");
		Assert.DoesNotContain("Game alpha", shown);
		Assert.Contains("Result alpha 1.00", shown);
	}

	[Fact]
	public void TheResultRanksTheTimeAndKeepsANewBest() {
		var play = new Play();
		play.StartGame();
		var shown = play.Do("wait 8", "tilt 1 0", "wait 6", "show");
		float result = Play.Get<GameSceneManager>().GetResult();
		var gm = Play.Get<GameManager>();
		// This is the first run after DeleteAll, so the counter reads 1 and any time is a new
		// best.
		Assert.Equal(1, PlayerPrefs.GetInt("PlayCounterKey", 0));
		Assert.Contains("Camera: (0.00, 0.60, -1.20), pitch 20.0", shown);
		Assert.Contains("Lights: directional 0, spot 8 at 60 degrees, ambient Trilight", shown);
		Assert.Contains("ResultTime \"" + (int)result + " seconds\"", shown);
		Assert.Contains("Rank \"Rank G\"\n    EggFlat1\n", shown);
		// Rank G is expected to set bit 2 of the rank mask.
		Assert.True(gm.IsGotRank(2));
		Assert.Contains("ResultText \"Failed...\"", shown);
		Assert.Equal(result, PlayerPrefs.GetFloat("BestKey", 0));
		Assert.Equal(GameSceneManager.TimeToDisplayString(result), gm.bestScoreDisplayCtrl.bestText.text);
		Assert.True(gm.bestScoreDisplayCtrl.updatedMark.activeSelf);
		// The score is sent in hundredths, so 9.37 seconds would report 937.
		Assert.Contains("Report to best_time. score:" + (long)(result * 100), shown);
		Assert.Contains("Fog: off 1.00 to 8.00", shown);
		Assert.Contains("Sound: eggCrash", shown);
		Assert.DoesNotContain("chick", shown);
	}

	[Fact]
	public void BackToTitleResetsTheFieldBehindTheFader() {
		var play = new Play();
		play.StartGame();
		play.Do("wait 8", "tilt 1 0", "wait 6", "tilt 0 0");
		var shown = play.Do("click back", "wait 3", "show");
		Assert.Contains("Ad: interstitial shown", shown);
		Assert.Contains("Lights: directional 1, spot 8 at 60 degrees, ambient Skybox", shown);
		Assert.Contains("Title alpha 1.00", shown);
		Assert.Contains("Egg: (0.00, 0.10, 0.00)", shown);
		Assert.Contains("Camera: (0.00, 1.50, -2.00), pitch 30.0", shown);
		Assert.Contains("Fog: on 5.00 to 30.00", shown);
		Assert.Contains("Walls\n    Wall0", shown);
		// The back button is no longer on the title, so a second click only prints this notice.
		Assert.Contains("The button back is not on screen.", play.Do("click back"));
	}

	[Fact]
	public void RankingSignsInAtLaunchAndShowsTheLeaderboard() {
		var play = new Play();
		// Sign-in happens while the scene is built, so it shows up in Printed and not in the text
		// a Do returns.
		Assert.Contains("Authenticated", play.Printed);
		Play.Get<RankingManager>().Report(1234);
		Assert.Contains("best_time: 1234", play.Do("wait 1", "click ranking"));
	}

	[Fact]
	public void ASuccessIsSharedWithTheScreenshotAndTheImageIsDeletedOnQuit() {
		var play = new Play();
		play.StartGame();
		// 61 balanced seconds pass the 60 seconds that rank A needs, so the later fall still
		// counts as a success.
		play.Balance(61f);
		var shown = play.Do("tilt 1 0", "wait 8", "show");
		Assert.Contains("ResultText \"Success!\"", shown);
		Assert.Contains("Rank \"Rank A\"\n    Chicken\n", shown);
		Assert.Contains("ambient Skybox", shown);
		Assert.Matches("Sound: landing.*\n(.*\n)*Sound: chick", shown);
		var time = GameSceneManager.TimeToResultString(Play.Get<GameSceneManager>().GetResult());
		var path = Path.Combine(Application.persistentDataPath, "com_example_one_min_egg_ss.png");
		var shared = play.Do("click share", "wait 0.5");
		Assert.Contains("Ad: banner hidden", shared);
		Assert.Contains("Share: 【One Minute Egg】I got " + time + " minetes egg! https://play.google.com/store/apps/details?id=YOUR_ANDROID_APP_ID [" + path + "]", shared);
		Assert.Contains("Ad: banner shown", shared);
		Assert.Equal(8, Play.Get<MosaicEffect>().BlockSize);
		Assert.False(Play.Get<MosaicEffect>().enabled);
		play.Do("quit");
		Assert.False(File.Exists(path));
	}

	[Fact]
	public void TheSoundButtonMutesAndIsRememberedAtTheNextLaunch() {
		// This launch is muted. Play(false) then relaunches with that save, which must still show
		// SoundOff.
		Assert.Contains("SoundOff [SoundOff]", new Play().Do("wait 1", "click sound", "show"));
		var play = new Play(false);
		var shown = play.Do("wait 1", "show");
		Assert.Contains("SoundOff [SoundOff]", shown);
		Assert.DoesNotContain("SoundOn", shown);
		play.Do("click start", "wait 8", "tilt 1 0");
		Assert.DoesNotContain("Sound:", play.Do("wait 8"));
		Assert.Contains("SoundOn [SoundOn]", play.Do("click back", "wait 3", "click sound", "show"));
	}

	[Fact]
	public void TweensEndAtTheirExactValueAndCallBackOnce() {
		var play = new Play();
		var group = new GameObject("Group").AddComponent<CanvasGroup>();
		group.alpha = 0f;
		int calls = 0;
		// The fade must call back exactly once, pass in the group itself, and end at exactly 0.7.
		ELDETEC.Animation.CanvasGroupExtention.AnimFade(group, 0.7f, 0.25f).OnComplete(g => { calls++; Assert.Same(group, g); });
		play.Do("wait 1");
		Assert.Equal(1, calls);
		Assert.Equal(0.7f, group.alpha);
		var text = new GameObject("Text").AddComponent<UnityEngine.UI.Text>();
		float seenAlpha = -1f, seenScale = -1f;
		Extentions.CanvasGroupExtention.AnimFade(group, 0.2f, 0.3f).OnComplete(() => seenAlpha = group.alpha);
		// These callbacks take no argument, and they must see the exact end values.
		Extentions.CanvasGroupExtention.AnimScale(text, Vector3.zero, new Vector3(2f, 2f, 2f), 0.3f).OnComplete(() => seenScale = text.transform.localScale.y);
		play.Do("wait 1");
		Assert.Equal(0.2f, seenAlpha);
		Assert.Equal(2f, seenScale);
	}
}
