/*
 * xUnit tests that drive ZGGame through the Play helpers and the simulated Engine. Each test
 * builds a fresh game and calls its button handlers by name through Play.Press. It then advances
 * simulated time with Engine.Run or Engine.Frame and checks the game's fields, the text of its
 * sheets, and the lines logged in Engine.Lines. GameMenuTests covers the main menu: mode
 * unlocking, hints, the progression confirmation, the ending, saving and the achievements and
 * highscores sheets. GameSearchTests covers a level once it has started: zombie and wind
 * placement, retries, grenade levels, weapon switching, the in-game menu and the looping effects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameMenuTests
{
	[Fact]
	public void TheMainMenuShowsAtTheStartAndModesOpenAtTheirLevels()
	{
		var game = Play.Game();
		Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
		Assert.True(game.m_SheetMainMenu.active);
		// The thresholds are difficulties, one more than the stored level, as the code sets them.
		var thresholds = new[] { (ZGGame.Mode_LimitedAmmo, 10), (ZGGame.Mode_BodyParts, 25), (ZGGame.Mode_Grenade, 40), (ZGGame.Mode_Influence, 50), (ZGGame.Mode_Hardcore, 75), (ZGGame.Mode_HeadShots, 100) };
		// Each mode is checked at two levels. For example, Limited Ammo at difficulty 10 is still
		// locked at stored level 8 and opens at level 9.
		foreach (var (iMode, iDifficulty) in thresholds)
		{
			game.m_PlayerInfo.m_iProgressionLevel = iDifficulty - 2;
			Assert.False(game.IsGameModeUnlocked(iMode));
			game.m_PlayerInfo.m_iProgressionLevel = iDifficulty - 1;
			Assert.True(game.IsGameModeUnlocked(iMode));
		}
	}

	[Fact]
	public void ALockedModeOnlySoundsAnErrorAndAnOpenOneShowsItsHintThenStarts()
	{
		// Level 8 is one below Limited Ammo's opening level of 9. The first press should therefore
		// only log the error sound and leave the game in the main menu.
		var game = Play.Game(8);
		Play.Press("OnMainMenuLimitedAmmo");
		Assert.Contains("sound error", Engine.Lines);
		Assert.Equal(ZGGame.State_MainMenu, game.m_iState);

		game.m_PlayerInfo.m_iProgressionLevel = 9;
		Play.Press("OnMainMenuLimitedAmmo");
		Assert.Equal("How To Play", Play.Text(game.m_SheetHint, "Title"));
		Assert.StartsWith("10 bullets.\n2 bullets per headshot.\n3 bullets per one-shot headshot.\n\nClick and hold to aim.", Play.Text(game.m_SheetHint, "Hint"));
		Assert.True(Play.Press("OnHintOK"));
		Assert.Equal(ZGGame.Mode_LimitedAmmo, game.m_iMode);
		Assert.Equal(ZGGame.LimitedAmmoModeBullets, game.m_iAmmo);
		Assert.Equal(ZGGame.State_Searching, game.m_iState);
		// The hint sheet is checked only after 0.6 simulated seconds, not right after OnHintOK.
		Engine.Run(0.6f);
		Assert.False(game.m_SheetHint.active);
	}

	[Fact]
	public void ProgressionPastTheFirstLevelAsksToContinueOrRestartAtOne()
	{
		var game = Play.Game(4);
		Play.Press("OnMainMenuProgression");
		Play.Press("OnHintOK");
		// Stored level 4 is shown as difficulty 5. Back returns to the hint rather than the main
		// menu, so OnHintOK must be pressed again to reach the confirmation.
		Assert.StartsWith("I'm currently at difficulty 5/100.\n", Play.Text(game.m_SheetConfirmation, "Message"));
		Play.Press("OnConfirmationBack");
		Assert.Equal(ZGGame.State_Hint, game.m_iState);
		Assert.True(game.m_SheetHint.active);
		Play.Press("OnHintOK");
		Play.Press("OnConfirmationYes");
		Assert.Equal(ZGGame.State_Searching, game.m_iState);
		Assert.Equal(4, game.m_PlayerInfo.m_iProgressionLevel);

		game = Play.Game(4);
		// The stored spawn is flagged as kept with a distance of 300. Answering No must still drop
		// it: the spawn distance falls back to the minimum, the level to 0, and the seen-ending
		// flag is cleared.
		game.m_PlayerInfo.m_bSeenEnding = game.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
		game.m_PlayerInfo.m_fSpawnDistance = 300;
		Play.StartMode("OnMainMenuProgression", "OnConfirmationNo");
		Assert.Equal(0, game.m_PlayerInfo.m_iProgressionLevel);
		Assert.False(game.m_PlayerInfo.m_bSeenEnding);
		Assert.Equal(game.m_fMinSpawnDistance, game.m_fSpawnDistance);

		// A level past the last one is capped in the message: 150 reads as 100/100.
		game.m_PlayerInfo.m_iProgressionLevel = 150;
		game.ShowConfirmation(ZGGame.Confirmation_NewProgression);
		Assert.StartsWith("I'm currently at difficulty 100/100.\n", Play.Text(game.m_SheetConfirmation, "Message"));
	}

	[Fact]
	public void WatchEndingIsRefusedUntilTheEndingWasSeenThenFadesAndLoadsIt()
	{
		var game = Play.Game();
		Play.Press("OnMainMenuWatchEnding");
		// A full second passes to show that no ending load comes later. The only response is the
		// message-box sound.
		Engine.Run(1);
		Assert.Contains("sound message_box", Engine.Lines);
		Assert.DoesNotContain("LoadLevel Ending", Engine.Lines);

		game.m_PlayerInfo.m_bEverSeenEnding = true;
		Play.Press("OnMainMenuWatchEnding");
		// After 0.5 s the loading label is shown and the black screen is fully opaque. The Ending
		// level loads within 0.3 s more.
		Engine.Run(0.5f);
		Assert.True(game.m_LoadingLabel.active);
		Assert.Equal(1, game.m_BlackScreen.renderer.material.color.a);
		Engine.Run(0.3f);
		Assert.Contains("LoadLevel Ending", Engine.Lines);
	}

	[Fact]
	public void ThePlayerInfoSavedIsLoadedAgainByTheNextGameScene()
	{
		var game = Play.Game(12);
		game.m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression1] = true;
		game.m_PlayerInfo.m_LimitedAmmoScores.Add(12);
		game.m_PlayerInfo.m_LimitedAmmoScores.Add(7);
		game.m_PlayerInfo.m_bMusicOn = false;
		// The game is saved, then the Game level is loaded again. The ZGGame found after one frame
		// is a new instance, so every value it holds was read back from the saved data.
		game.SavePlayerInfo();
		Application.LoadLevel("Game");
		Engine.Run(0.1f);
		var info = Play.Find<ZGGame>().m_PlayerInfo;
		Assert.NotSame(game.m_PlayerInfo, info);
		Assert.Equal(12, info.m_iProgressionLevel);
		Assert.Equal(new object[] { 12, 7 }, info.m_LimitedAmmoScores.Cast<object>());
		Assert.Equal(true, info.m_completedAchievements[ZGAchievement.Progression1]);
		// Progression2 was never set, so reading false shows that unset achievements come back
		// false and do not go missing.
		Assert.Equal(false, info.m_completedAchievements[ZGAchievement.Progression2]);
		Assert.True(Play.Find<ZGGame>().m_MusicSoundSource.mute);
	}

	[Fact]
	public void TheSheetsListAchievementsWithTheirMarksAndTheModesScoresBestFirst()
	{
		var game = Play.Game();
		game.m_PlayerInfo.m_completedAchievements[ZGAchievement.Progression1] = true;
		game.SetState(ZGGame.State_Achievements);
		// Completed achievements are marked "[X]" and the others "[ ]".
		Assert.Contains("[X] Reach difficulty 20 in normal mode.\n[ ] Reach difficulty 50", Play.Text(game.m_SheetAchievements, "List"));

		game.m_iMode = ZGGame.Mode_LimitedAmmo;
		// Scores are posted in the order 3, 0, 12, 7. The sheet lists 12, 7 and 3, best first, and
		// the 0 does not appear in the list at all.
		foreach (var iZombies in new[] { 3, 0, 12, 7 })
		{
			game.m_iZombies = iZombies;
			game.PostLocalScore();
		}
		game.SetState(ZGGame.State_Highscores);
		Assert.Equal("1. 12\n2. 7\n3. 3\n", Play.Text(game.m_SheetHighscores, "List"));
	}
}

public class GameSearchTests
{
	[Fact]
	public void TheSearchPlacesAZombieTurnsToItReadsOutDistanceAndWindThenAims()
	{
		// Level 50 is past the first level, so starting the mode needs the Yes confirmation.
		var game = Play.Game(50);
		Play.StartMode("OnMainMenuProgression", "OnConfirmationYes");
		var vZombie = game.m_Zombie.transform.position;
		// The zombie must lie at the spawn distance measured flat on the ground, to two decimal
		// places, and the camera must face it within a dot product of 0.99.
		Assert.Equal(game.m_fSpawnDistance, new Vector3(vZombie.x, 0, vZombie.z).magnitude, 2);
		Assert.Equal(ZGGame.ZombiePosY, vZombie.y);
		Assert.True(Vector3.Dot(game.m_Camera.transform.rotation * Vector3.forward, new Vector3(vZombie.x, 0, vZombie.z).normalized) > 0.99f);
		Assert.Equal(45, game.m_Camera.fieldOfView);
		Assert.Equal(game.m_vCameraPos.ToString(), game.m_Camera.transform.position.ToString());
		Assert.Equal(Mathf.RoundToInt(game.m_fSpawnDistance) + "m", game.m_DistanceText.Text);
		Assert.True(game.m_fWindStrength >= 10);
		Assert.Equal(game.m_fWindStrength + "km", game.m_WindText.Text);
		Assert.True(game.m_WindIndicator.gameObject.active);
		Assert.Equal(new Vector3(game.m_fWindPosX, game.m_fWindValuePosY, 0).ToString(), game.m_WindText.transform.position.ToString());
		Assert.True(game.m_Rifle.gameObject.active && game.m_ButtonMenu.active && game.m_Crosshair.active);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
	}

	[Fact]
	public void ARetriedLevelKeepsItsSpawnAndEveryEighthLevelIsAGrenadeLevel()
	{
		var game = Play.Game(50);
		Play.StartMode("OnMainMenuProgression", "OnConfirmationYes");
		// The spawn is captured as a tuple so that searching the same level again can be compared
		// in one assertion.
		var spawn = (game.m_fSpawnDistance, game.m_fWindStrength, game.m_fWindAngle);
		game.SetState(ZGGame.State_Searching);
		Engine.Run(10);
		Assert.Equal(spawn, (game.m_fSpawnDistance, game.m_fWindStrength, game.m_fWindAngle));

		// Stored level 7 is difficulty 8, so the eighth level gives the grenade. Level 8 brings
		// back the rifle, even right after a retry of the grenade level.
		game.m_PlayerInfo.m_iProgressionLevel = 7;
		game.SetState(ZGGame.State_Searching);
		Engine.Run(10);
		Assert.Same(game.m_Grenade, game.m_Weapon);
		Assert.Equal("Grenade Training!", game.m_MessageBox.Text);
		game.SetState(ZGGame.State_Searching);
		Engine.Run(10);
		game.m_PlayerInfo.m_iProgressionLevel = 8;
		game.SetState(ZGGame.State_Searching);
		Engine.Run(10);
		Assert.Same(game.m_Rifle, game.m_Weapon);
	}

	[Fact]
	public void SwitchingHolstersForASecondThenDrawsTheOtherWeaponButNotWithTheGrenade()
	{
		var game = Play.Game();
		// At the first level no confirmation is asked, so StartMode gets only the menu handler.
		Play.StartMode("OnMainMenuProgression");
		// The rifle is put away at once. The bow is drawn and aiming resumes after one second, and
		// a second switch returns to the rifle the same way.
		Play.Press("OnSwitchWeapon");
		Assert.Equal(ZGGame.State_SwitchWeapon, game.m_iState);
		Assert.False(game.m_Rifle.gameObject.active);
		Engine.Run(1);
		Assert.Same(game.m_Bow, game.m_Weapon);
		Assert.True(game.m_Bow.gameObject.active);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
		Play.Press("OnSwitchWeapon");
		Engine.Run(1);
		Assert.Same(game.m_Rifle, game.m_Weapon);

		// With the grenade in hand, the switch is ignored and the state stays at aiming.
		game.SetWeapon(game.m_Grenade);
		Play.Press("OnSwitchWeapon");
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
	}

	[Fact]
	public void TheInGameMenuHolstersTogglesTheSwitchesShowsItsSheetsAndResumesOrAborts()
	{
		// Level 49 is exactly where Influence opens, since its difficulty 50 is one more than the
		// level.
		var game = Play.Game(49);
		Play.StartMode("OnMainMenuInfluence");
		Play.Press("OnMenu");
		Engine.Run(0.6f);
		Assert.Equal(ZGGame.State_InGameMenu, game.m_iState);
		Assert.True(game.m_SheetInGameMenu.active);
		Assert.False(game.m_Rifle.gameObject.active || game.m_ButtonMenu.active);

		// Each switch is pressed once, which turns all three off.
		foreach (var szSwitch in new[] { "Music", "Sounds", "Voices" })
			Play.Press("OnInGameMenu" + szSwitch);
		Assert.Equal(new[] { "Music: Off", "Sounds: Off", "Voices: Off" }, new[] { "ButtonMusic", "ButtonSounds", "ButtonVoices" }.Select(b => Play.Text(game.m_SheetInGameMenu, b)));
		Assert.True(game.m_MusicSoundSource.mute && game.m_SFXSoundSource.mute && game.m_VoiceSoundSource.mute);
		Play.Press("OnInGameMenuAchievements");
		Engine.Run(0.6f);
		Assert.True(game.m_SheetAchievements.active);
		Play.Press("OnAchievementsBack");
		Engine.Run(0.6f);
		Assert.Equal(ZGGame.State_InGameMenu, game.m_iState);

		Play.Press("OnResume");
		Engine.Run(0.6f);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
		Assert.True(game.m_Rifle.gameObject.active && game.m_ButtonMenu.active);
		Play.Press("OnMenu");
		Engine.Run(0.6f);
		// The wind sound keeps playing while the in-game menu is open, and stops only when the run
		// is aborted.
		Assert.True(game.m_WindSound.isPlaying);
		Play.Press("OnAbort");
		Engine.Run(0.6f);
		Assert.False(game.m_WindSound.isPlaying);
		Assert.Equal(ZGGame.State_MainMenu, game.m_iState);
		Assert.True(game.m_SheetMainMenu.active);
	}

	[Fact]
	public void TheTutorialAndInfluencePulsesLoopTheCameraNoiseShakesAndAddDebugAppendsALine()
	{
		var game = Play.Game();
		Play.StartMode("OnMainMenuProgression");
		var qBase = game.m_Camera.transform.rotation;
		game.DoCameraNoise(true);
		Engine.Run(0.5f);
		var qShaken = game.m_Camera.transform.rotation;
		Assert.NotEqual(qBase, qShaken);
		game.DoCameraNoise(false);
		Engine.Run(0.5f);
		// Turning the noise off leaves the camera where the shake left it, without returning it to
		// the base rotation.
		Assert.Equal(qShaken, game.m_Camera.transform.rotation);

		game.m_bInfluenceIndicatorVisible = true;
		var scales = new List<float>();
		var alphas = new List<float>();
		for (var i = 0; i < 60; i++)
		{
			Engine.Frame();
			scales.Add(game.m_TutorialLabel.localScale.x);
			alphas.Add(game.m_InfluenceIndicator.renderer.material.color.a);
		}
		Assert.True(game.m_TutorialLabel.gameObject.active);
		// A rise in scale between two frames marks a restart of the shrinking pulse. Two or more
		// rises in 60 frames show that it loops.
		Assert.True(scales.Zip(scales.Skip(1), (a, b) => b > a).Count(bRestart => bRestart) >= 2);
		Assert.True(scales.Min() < 0.401f);
		Assert.True(alphas.Count(f => f > 0.45f) >= 4);
		Assert.True(alphas.Min() < 0.21f);

		game.AddDebug("one");
		game.AddDebug("two");
		Assert.Equal("one\ntwo\n", game.m_Debug.Text);
	}
}
