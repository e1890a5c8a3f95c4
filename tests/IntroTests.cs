/*
 * Tests for the scenes shown before and around the game: the Chartboost intro and outro, the
 * CALSAVO logo, and the Disclaimer. Each test starts a scene by name and advances simulated time.
 * It then checks the lines logged in Engine.Lines, such as LoadLevel, sound and ChartBoost calls,
 * along with objects found by path.
 */
using UnityEngine;
using Xunit;

public class ChartboostTests
{
	[Fact]
	public void IntroRequestsAnAdThenMovesToTheLogoAfterThreeSeconds()
	{
		Play.Start("ChartboostIntro");
		Engine.Run(2.9f);
		Assert.Contains("ChartBoost init app-id app-signature", Engine.Lines);
		Assert.Contains("ChartBoost cacheInterstitial", Engine.Lines);
		Assert.DoesNotContain("LoadLevel CALSAVOIntro", Engine.Lines);
		// Together with the 2.9 s check, this places the timeout between 2.9 and 3.1 seconds, and
		// "TIME OUT!" must be logged before the load.
		Engine.Run(0.2f);
		Assert.True(Play.Line("TIME OUT!") >= 0 && Play.Line("TIME OUT!") < Play.Line("LoadLevel CALSAVOIntro"));
	}

	[Theory]
	[InlineData(true, true, "quatanex-app-id quatanex-app-signature")]
	[InlineData(false, true, "superzombiehunter-app-id superzombiehunter-app-signature")]
	public void TheVersionFlagsChooseTheAppIdQuatanexFirst(bool bQuatanex, bool bSuperZombieHunter, string szPair)
	{
		Play.Start("ChartboostIntro");
		Play.Find<ChartboostIntro>().IsQuatanexVersion = bQuatanex;
		Play.Find<ChartboostIntro>().IsSuperZombieHunterVersion = bSuperZombieHunter;
		// The flags are set after the scene starts, but the init line reflects them after one
		// frame. With both flags true, the Quatanex pair wins.
		Engine.Frame();
		Assert.Contains("ChartBoost init " + szPair, Engine.Lines);
	}

	[Fact]
	public void TheAdEventsMoveTheIntroOnAndAreDroppedWithTheScene()
	{
		Play.Start("ChartboostIntro");
		ChartBoostAndroidManager.didFinishInterstitialEvent("default");
		Engine.Frame();
		Assert.Contains("LoadLevel CALSAVOIntro", Engine.Lines);
		// After the scene moves on, the event field is null, so the handler does not outlive the
		// scene.
		Assert.Null(ChartBoostAndroidManager.didFinishInterstitialEvent);

		Play.Start("ChartboostIntro");
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent();
		Engine.Frame();
		Assert.Contains("LoadLevel CALSAVOIntro", Engine.Lines);
	}

	[Fact]
	public void EveryPathOfTheOutroQuits()
	{
		Play.Start("ChartboostOutro");
		// The outro quits on its timeout. The two ad events quit at once, with no frame needed.
		Engine.Run(3.1f);
		Assert.Contains("TIME OUT!", Engine.Lines);
		Assert.True(Engine.Quit);

		Play.Start("ChartboostOutro");
		ChartBoostAndroidManager.didFailToLoadInterstitialEvent();
		Assert.True(Engine.Quit);
		Play.Start("ChartboostOutro");
		ChartBoostAndroidManager.didFinishInterstitialEvent("default");
		Assert.True(Engine.Quit);
	}
}

public class CALSAVOIntroTests
{
	[Fact]
	public void TheSoundAndAnimationStartAfterHalfASecondAndTheEndLoadsTheNextIntro()
	{
		Play.Start("CALSAVOIntro");
		// The sound must start between 0.4 and 0.6 seconds in.
		Engine.Run(0.4f);
		Assert.DoesNotContain("sound calsavo_intro", Engine.Lines);
		Engine.Run(0.2f);
		Assert.Contains("sound calsavo_intro", Engine.Lines);
		Engine.Run(0.5f);
		Assert.Equal(new Vector3(0.899f, -9.299f, 0).ToString(), Play.Named("CALSAVOIntro/calsavo_intro_12").transform.localPosition.ToString());
		Assert.Equal(-9.85f, Play.Named("CALSAVOIntro/Eye/calsavo_intro_11").transform.localScale.x);
		// The load is not logged at 12.0 s in total but is by 12.5 s.
		Engine.Run(10.9f);
		Assert.DoesNotContain("LoadLevel AlvoTorIntro", Engine.Lines);
		Engine.Run(0.5f);
		Assert.Contains("LoadLevel AlvoTorIntro", Engine.Lines);
	}

	[Fact]
	public void SkipStopsEverythingAndLoadsTheNextIntroAtOnce()
	{
		Play.Start("CALSAVOIntro");
		Engine.Run(2);
		var logo = Play.Named("CALSAVOIntro");
		var eye = Play.Named("CALSAVOIntro/Eye/calsavo_intro_11").transform;
		Engine.SendToAll("OnSkip");
		var vEye = eye.localScale;
		Assert.False(logo.audio.isPlaying);
		Assert.False(Play.Named("ButtonSkip").active);
		for (var i = 0; i < 50; i++)
			Play.Named("CALSAVOIntro/Eye").GetComponent<CALSAVOIntroEye>().Update();
		Assert.Equal(vEye, eye.localScale);
		Engine.Frame();
		Assert.Contains("LoadLevel AlvoTorIntro", Engine.Lines);
	}

	[Theory]
	[InlineData("CALSAVOIntro")]
	[InlineData("Disclaimer")]
	public void EscapeLeavesThroughTheOutro(string szScene)
	{
		Play.Start(szScene);
		Engine.Run(0.1f);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Contains("LoadLevel ChartboostOutro", Engine.Lines);
	}

	[Fact]
	public void AKnownDpiScalesTheLogoForTheScreensWidth()
	{
		// With a dpi of 160, 480 / 160 gives 3, and the expected scale works out to about 1.0332.
		// The dpi is reset right after the start, so the scale must have been set while starting.
		// A dpi of 0 leaves the scale at 1.
		Screen.dpi = 160;
		Play.Start("CALSAVOIntro");
		Screen.dpi = 0;
		Assert.Equal(1 + (3.1496062f / (480 / 160f) - 1) * 2 / 3, Play.Named("CALSAVOIntro").transform.localScale.x, 4);
		Play.Start("CALSAVOIntro");
		Assert.Equal(1, Play.Named("CALSAVOIntro").transform.localScale.x);
	}
}

public class DisclaimerTests
{
	[Fact]
	public void TheTextFadesInAndOutThenIntroLoads()
	{
		Play.Start("Disclaimer");
		var text = Play.Named("Text").renderer.material;
		// The text alpha is about 0.5 at 0.52 s and full at 1.02 s. It is back to 0.5 at 4.52 s
		// and 0 at 5.02 s. The loading label shows by 6.07 s and the Intro level loads by 6.27 s.
		Engine.Run(0.52f);
		Assert.Equal(0.5f, text.color.a, 1);
		Engine.Run(0.5f);
		Assert.Equal(1, text.color.a);
		Engine.Run(3.5f);
		Assert.Equal(0.5f, text.color.a, 1);
		Engine.Run(0.5f);
		Assert.Equal(0, text.color.a, 2);
		Assert.False(Play.Named("LoadingLabel").active);
		Engine.Run(1.05f);
		Assert.True(Play.Named("LoadingLabel").active);
		Assert.False(Play.Named("ButtonSkipIntro").active);
		Engine.Run(0.2f);
		Assert.Contains("LoadLevel Intro", Engine.Lines);
	}

	[Theory]
	[InlineData("OnSkipDisclaimer", "Intro")]
	[InlineData("OnSkipIntro", "Game")]
	public void TheSkipButtonsHideThemselvesAndLoad(string szHandler, string szLevel)
	{
		Play.Start("Disclaimer");
		Engine.Run(0.5f);
		// Either skip handler hides both skip buttons and shows the loading label at once. The
		// load follows within 0.24 s.
		Engine.SendToAll(szHandler);
		Assert.False(Play.Named("ButtonSkipDisclaimer").active);
		Assert.False(Play.Named("ButtonSkipIntro").active);
		Assert.True(Play.Named("LoadingLabel").active);
		Engine.Run(0.24f);
		Assert.Contains("LoadLevel " + szLevel, Engine.Lines);
	}
}
