/*
 * Tests of what persists between starts. Each test starts the Game scene with its own temporary
 * preferences file, changes the game, then starts again with the same file and checks what came
 * back. Dispose clears the scene and deletes the file.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// What a run leaves in the preferences file is there again when the host starts anew with it.
/// </summary>
public class KeptTests : IDisposable
{
	/// <summary>
	/// Each test instance gets a random file name, so tests never read each other's preferences.
	/// </summary>
	string m_szFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public void Dispose()
	{
		Play.Start(null);
		File.Delete(m_szFile);
	}

	ZGGame Start()
	{
		Play.Start("Game", m_szFile);
		// One frame is run so that the new ZGGame has loaded its player info before it is
		// returned.
		Engine.Frame();
		return Play.Find<ZGGame>();
	}

	[Fact]
	public void TheProgressionLevelAndTheSwitchesAreAsTheyWereLeft()
	{
		var game = Start();
		game.m_PlayerInfo.m_iProgressionLevel = 1;
		Play.StartMode("OnMainMenuProgression", "OnConfirmationYes");
		Play.Shoot(game, Play.AimFor(game, "Head"));
		// Stored level 1 is difficulty 2. One headshot raises the level to 2, which reads as
		// difficulty 3 after the restart.
		Engine.Run(11);
		Play.Press("OnMenu");
		Engine.Run(1);
		Play.Press("OnInGameMenuMusic");
		Play.Press("OnInGameMenuVoices");

		game = Start();
		// Music and voices were switched off and sounds left on, so only the middle source plays.
		Assert.Equal(new[] { true, false, true }, new[] { game.m_MusicSoundSource.mute, game.m_SFXSoundSource.mute, game.m_VoiceSoundSource.mute });
		Play.Press("OnMainMenuProgression");
		Play.Press("OnHintOK");
		Assert.StartsWith("I'm currently at difficulty 3/100.\n", Play.Text(game.m_SheetConfirmation, "Message"));
	}

	[Fact]
	public void AnEndingOnceLoadedCanBeWatchedAfterANewStart()
	{
		var game = Start();
		game.m_PlayerInfo.m_iProgressionLevel = ZGGame.NbProgressionLevels - 1;
		game.m_PlayerInfo.m_bSeenRate = true;
		Play.StartMode("OnMainMenuProgression", "OnConfirmationYes");
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Engine.Run(3);
		Assert.Contains("LoadLevel Ending", Engine.Lines);

		Start();
		Play.Press("OnMainMenuWatchEnding");
		Engine.Run(0.8f);
		// The ending plays without the refusal sound, because having seen the ending was kept in
		// the file.
		Assert.DoesNotContain("sound message_box", Engine.Lines);
		Assert.Contains("LoadLevel Ending", Engine.Lines);
	}

	[Fact]
	public void ALocalScoreIsListedOnTheHighscoresSheetAfterANewStart()
	{
		var game = Start();
		game.m_PlayerInfo.m_iProgressionLevel = 99;
		game.m_PlayerInfo.m_bSeenRate = true;
		Play.StartMode("OnMainMenuHeadShots");
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Engine.Run(11);
		Play.Shoot(game, ShotTests.Beside(game));
		Engine.Run(1);
		Assert.Equal(ZGGame.State_Results, game.m_iState);

		game = Start();
		Play.StartMode("OnMainMenuHeadShots");
		Play.Press("OnMenu");
		Engine.Run(1);
		Play.Press("OnInGameMenuHighscores");
		Engine.Run(1);
		// The single kill from the first start is listed as the only local Head Shots score.
		Assert.Equal("1. 1\n", Play.Text(game.m_SheetHighscores, "List"));
	}
}
