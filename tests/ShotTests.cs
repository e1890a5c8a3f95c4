/*
 * Plays whole rounds of each game mode through the Play helpers: Aiming starts a game at a chosen
 * level and mode, then shots are fired at a named body part or beside the zombie. Engine.Run
 * stands in for the time between a shot and the next state. The tests then check the level, ammo,
 * kill count, state, achievement flags, message texts and the logged engine lines. Several tests
 * first wait long enough for a new zombie to be found before they fire again.
 */
using System.Linq;
using Boo.Lang.Runtime;
using UnityEngine;
using Xunit;

public class ShotTests
{
	// The rate prompt, which comes once from level 5 on, is taken as seen but where asked for.
	internal static ZGGame Aiming(int iLevel, string szMainMenuHandler, string szConfirmation = null, bool bSeenRate = true)
	{
		// The flag is set before the mode starts, so it is already in place when the mode and its
		// prompts begin.
		var game = Play.Game(iLevel);
		game.m_PlayerInfo.m_bSeenRate = bSeenRate;
		Play.StartMode(szMainMenuHandler, szConfirmation);
		return game;
	}

	internal static Vector3 Beside(ZGGame game)
	{
		// The offset is turned by the camera's rotation, so the point lies 5 units to the camera's
		// right and 1 up from the zombie, clear of it as seen down the line of fire.
		return game.m_Zombie.transform.position + game.m_Camera.transform.rotation * new Vector3(5, 1, 0);
	}

	[Fact]
	public void AProgressionHeadshotRaisesTheLevelUnlocksCompletesAchievementsAndSearchesAgain()
	{
		var game = Aiming(8, "OnMainMenuProgression", "OnConfirmationYes");
		// One headshot short of the achievement's count, so this shot completes it.
		game.m_PlayerInfo.m_iTotalHeadshots = ZGAchievement.TotalHeadShots1Count - 1;
		var zombie = game.m_Zombie;
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Assert.Equal(9, game.m_PlayerInfo.m_iProgressionLevel);
		Assert.Equal(1, game.m_iZombies);
		Assert.Equal("Challenge Unlocked!\nLimited Ammo", game.m_MessageBox.Text);
		Assert.True(RuntimeServices.ToBool(game.m_PlayerInfo.m_completedAchievements[ZGAchievement.TotalHeadShots1]));
		// The unlock message is shown first, and the achievement message replaces it 2 seconds
		// later.
		Engine.Run(2);
		Assert.Equal("Achievement Unlocked!\nDo a total of 50 headshots.", game.m_MessageBox.Text);
		Engine.Run(9);
		Assert.NotSame(zombie, game.m_Zombie);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
	}

	[Fact]
	public void LevelFiveAsksForARatingOnceAndTheLastLevelPlaysTheEnding()
	{
		// The rate prompt is left unseen, so reaching level 5 from 4 raises it.
		var game = Aiming(4, "OnMainMenuProgression", "OnConfirmationYes", false);
		game.IsAmazonVersion = true;
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Engine.Run(2);
		Assert.Equal(ZGGame.State_Rate, game.m_iState);
		Assert.True(game.m_PlayerInfo.m_bSeenRate);
		Play.Press("OnRateRate");
		Assert.Contains("OpenURL http://www.amazon.com/SolmeNo-Range-the-Dead/dp/B008JDC4UY", Engine.Lines);
		Engine.Run(0.6f);
		Assert.Equal(ZGGame.State_Searching, game.m_iState);

		Engine.Run(10);
		// One below the last level, so the next headshot finishes the progression.
		game.m_PlayerInfo.m_iProgressionLevel = ZGGame.NbProgressionLevels - 1;
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Engine.Run(3);
		Assert.Contains("LoadLevel Ending", Engine.Lines);
		Assert.True(game.m_PlayerInfo.m_bSeenEnding && game.m_PlayerInfo.m_bEverSeenEnding);
	}

	[Fact]
	public void SurvivalEndsPastItsMissesAllowedWithTheResultsAndTheRunInTheLocalScores()
	{
		var game = Aiming(74, "OnMainMenuHardcore");
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Engine.Run(11);
		// The loop fires HardcoreModeBullets + 1 misses and checks for aiming before each, so
		// every miss up to that count is still allowed and only the last one ends the run.
		for (var i = 0; i <= ZGGame.HardcoreModeBullets; i++)
		{
			Assert.Equal(ZGGame.State_Aiming, game.m_iState);
			Play.Shoot(game, Beside(game));
			Engine.Run(2.1f);
		}
		Assert.Equal(ZGGame.State_Results, game.m_iState);
		Assert.Equal("Zombies: 1", Play.Text(game.m_SheetResults, "Result"));
		// Only the kill from the first shot counts, so the run is stored locally with a score of
		// 1.
		Assert.Equal(new object[] { 1 }, game.m_PlayerInfo.m_HardcoreScores.Cast<object>());
		Assert.Equal(1, game.m_PlayerInfo.m_iBestHardcore);
	}

	[Fact]
	public void WindCarriesAShotOffTheHeadUnlessAimedUpwind()
	{
		var game = Aiming(50, "OnMainMenuProgression", "OnConfirmationYes");
		// A crosswind, so that it pushes the shot sideways.
		game.m_vWind = Quaternion.AngleAxis(90, Vector3.up) * (game.m_Zombie.transform.position - game.m_Camera.transform.position).normalized * game.m_fWindStrength;
		// With the last argument false the aim does not make up for the wind, so the shot misses;
		// the default aim on the next shot hits.
		Play.Shoot(game, Play.AimFor(game, "Head", false));
		Assert.Equal(0, game.m_iZombies);
		Assert.True(game.m_bMissedAShot);
		Engine.Run(1);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Assert.Equal(1, game.m_iZombies);
	}

	[Fact]
	public void InfluenceSteersAShotInFlightExceptInSurvival()
	{
		var game = Aiming(50, "OnMainMenuProgression", "OnConfirmationYes");
		// Holding D while the shot flies steers it off the head.
		Play.Shoot(game, Play.AimFor(game, "Head"), KeyCode.D);
		Assert.True(game.m_bShotInfluenced);
		Assert.Equal(0, game.m_iZombies);

		game = Aiming(74, "OnMainMenuHardcore");
		Play.Shoot(game, Play.AimFor(game, "Head"), KeyCode.D);
		Assert.False(game.m_bShotInfluenced);
		Assert.Equal(1, game.m_iZombies);
		// In survival the key is ignored, so the kill also counts as a headshot without influence.
		Assert.Equal(1, game.m_PlayerInfo.m_iTotalHeadshotsNoInfluence);

		// Hurricane's wind keeps changing while the player aims.
		game = Aiming(49, "OnMainMenuInfluence");
		var vWind = game.m_vWind;
		Engine.Run(1);
		Assert.NotEqual(vWind.ToString(), game.m_vWind.ToString());
		// The text shows the strength rounded to a whole number followed by "km".
		Assert.Equal(Mathf.RoundToInt(game.m_fWindStrength) + "km", game.m_WindText.Text);
	}

	[Fact]
	public void LimitedAmmoSpendsABulletAShotAndEarnsMoreForAOneShotHeadshot()
	{
		var game = Aiming(9, "OnMainMenuLimitedAmmo");
		Play.Shoot(game, Beside(game));
		Assert.Equal(ZGGame.LimitedAmmoModeBullets - 1, game.m_iAmmo);
		Engine.Run(1);
		Play.Shoot(game, Play.AimFor(game, "Head"));
		// A miss and a headshot each cost one bullet, and the kill earns BulletsPerKill.
		Assert.Equal(ZGGame.LimitedAmmoModeBullets - 2 + ZGGame.BulletsPerKill, game.m_iAmmo);
		Engine.Run(11);
		Play.Shoot(game, Play.AimFor(game, "Head"));
		// The second zombie falls to its first shot, so it earns BulletsPerKillPlus instead.
		Assert.Equal(ZGGame.LimitedAmmoModeBullets - 3 + ZGGame.BulletsPerKill + ZGGame.BulletsPerKillPlus, game.m_iAmmo);
		Assert.Equal("Bullets: " + game.m_iAmmo, game.m_AmmoText.Text);
	}

	[Fact]
	public void EagleEyeEndsAtItsFirstMissAndTheResultsRetryOrCheckTheName()
	{
		var game = Aiming(99, "OnMainMenuHeadShots");
		Play.Shoot(game, Beside(game));
		Engine.Run(1);
		Assert.Equal(ZGGame.State_Results, game.m_iState);

		Play.Press("OnResultsMenuPostScore");
		// Posting with no name typed asks for a name and plays the error sound.
		Assert.Equal("Enter name", Play.Text(game.m_SheetResults, "Name/control_text"));
		Assert.Contains("sound error", Engine.Lines);
		Play.Press("OnResultsMenuRetry");
		Engine.Run(0.6f);
		// Retry restarts the same mode, which is searching again after 0.6.
		Assert.Equal(ZGGame.Mode_HeadShots, game.m_iMode);
		Assert.Equal(ZGGame.State_Searching, game.m_iState);

		Engine.Run(10);
		Play.Shoot(game, Beside(game));
		Engine.Run(1);
		Scenes.Type("Ann");
		Play.Press("OnResultsMenuPostScore");
		// Once a name has been typed, posting goes ahead.
		Assert.Equal("Posting score...", Play.Text(game.m_SheetResults, "Message"));
	}

	[Fact]
	public void BodyPartsCountOnlyTheIndicatedPartThenTheNextAndAHeadshotStillKills()
	{
		var game = Aiming(24, "OnMainMenuBodyParts");
		var iTarget = game.m_iTargetBodyPart;
		Play.Shoot(game, Play.AimFor(game, ZGGame.BodyPartNames[iTarget]));
		Assert.True(game.m_bZombieHit);
		Assert.Equal(1, game.m_PlayerInfo.m_iTotalBodyParts);
		Engine.Run(1.5f);
		Assert.Equal(ZGGame.State_Aiming, game.m_iState);
		// A hit on the indicated part moves the target on to another part.
		Assert.NotEqual(iTarget, game.m_iTargetBodyPart);

		Play.Shoot(game, Play.AimFor(game, ZGGame.BodyPartNames[iTarget]));
		// The part hit before is no longer the target, so the shot counts as a miss and costs a
		// bullet.
		Assert.False(game.m_bZombieHit);
		Assert.Equal(ZGGame.BodyPartsModeBullets - 1, game.m_iAmmo);
		Engine.Run(1);
		Play.Shoot(game, Play.AimFor(game, "Head"));
		Assert.Equal(1, game.m_iZombies);
		Engine.Run(1);
		Assert.Equal(ZGGame.State_Searching, game.m_iState);
	}

	[Fact]
	public void AGrenadeKillsWithinItsBlastAndMissesBeyondIt()
	{
		var game = Aiming(39, "OnMainMenuGrenade");
		Assert.Same(game.m_Grenade, game.m_Weapon);
		// A null part aims at the zombie itself, inside the blast.
		Play.Shoot(game, Play.AimFor(game, null));
		Assert.Equal(1, game.m_iZombies);
		// A kill with the first grenade earns GrenadesPerKillPlus.
		Assert.Equal(ZGGame.GrenadeModeGrenades - 1 + ZGGame.GrenadesPerKillPlus, game.m_iAmmo);
		Engine.Run(11);
		// 8 to the side and 6 up is farther out than Beside, beyond the blast, so this grenade
		// kills nothing.
		Play.Shoot(game, game.m_Zombie.transform.position + game.m_Camera.transform.rotation * new Vector3(8, 6, 0));
		Engine.Run(1);
		Assert.Equal(1, game.m_iZombies);
		Assert.True(game.m_bMissedAShot);
	}
}
