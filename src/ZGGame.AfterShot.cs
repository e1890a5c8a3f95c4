/*
 * Runs the sequence that follows a shot as a resumable state machine. Begin picks a voice clip and
 * a wait from the game mode and the shot's outcome, and each later MoveNext resumes at the stored
 * state number to apply the follow-up. The enumerator reads and changes the ZGGame instance it
 * holds: game state, player info, HUD and screen objects. Finish parks it in state 1 so that every
 * later call returns false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	internal sealed partial class AfterShotGenerator : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal ZGGame self;

		public AfterShotGenerator(ZGGame self_)
		{
			self = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new AfterShotEnumerator(self);
		}

		internal sealed partial class AfterShotEnumerator : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			/// <summary>
			/// Clip chosen in Begin; later waits are derived from its length. It stays null when a
			/// body-parts miss plays no clip or plays one without storing it.
			/// </summary>
			internal AudioClip voiceClip;

			/// <summary>
			/// Copy of the black screen's material color, so alpha can be zeroed and written back.
			/// </summary>
			internal Color color;

			internal ZGGame self;

			public AfterShotEnumerator(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				// State 0 falls to default and runs Begin; each Yield stores the state that the
				// next call resumes at.
				switch (_state)
				{
				case 1:
					return false;
				// Reached when the mode is done. Progression waits for the voice and then goes to
				// the ending; other modes post the score and show results.
				case 2:
					if (self.m_iMode == ZGGame.Mode_Progression)
					{
						return Yield(3, new WaitForSeconds(voiceClip.length + 0.5f));
					}
					self.m_bScorePosted = false;
					self.PostLocalScore();
					self.SavePlayerInfo();
					self.SetState(ZGGame.State_Results);
					return Finish();
				case 3:
					self.m_BlackScreen.SetActiveRecursively(true);
					color = self.m_BlackScreen.renderer.material.color;
					// Alpha starts at 0 so FadeTo runs from transparent to opaque; the 0.5 s wait
					// below matches the fade time.
					color.a = 0;
					self.m_BlackScreen.renderer.material.color = color;
					iTween.FadeTo(self.m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
					return Yield(4, new WaitForSeconds(0.5f));
				case 4:
					self.m_LoadingLabel.SetActiveRecursively(true);
					return Yield(5, new WaitForSeconds(0.2f));
				case 5:
					// Both ending flags are saved before the level load leaves this scene.
					self.m_PlayerInfo.m_bSeenEnding = true;
					self.m_PlayerInfo.m_bEverSeenEnding = true;
					self.SavePlayerInfo();
					Application.LoadLevel("Ending");
					return Finish();
				// Shared end of a kill in any mode. From progression level 5 up, the rate screen
				// is shown once, with the distance and wind HUD hidden; m_bSeenRate blocks
				// repeats.
				case 6:
				case 7:
				case 8:
				case 9:
					if (self.m_PlayerInfo.m_iProgressionLevel >= 5 && !self.m_PlayerInfo.m_bSeenRate)
					{
						self.m_PlayerInfo.m_bSeenRate = true;
						self.m_DistanceLabel.gameObject.SetActiveRecursively(false);
						self.m_DistanceText.gameObject.SetActiveRecursively(false);
						self.m_WindLabel.gameObject.SetActiveRecursively(false);
						self.m_WindIndicator.gameObject.SetActiveRecursively(false);
						self.m_WindText.gameObject.SetActiveRecursively(false);
						self.SetState(ZGGame.State_Rate);
					}
					else
					{
						self.SetState(ZGGame.State_Searching);
					}
					return FinishTurn();
				// A hit without a kill keeps aiming and moves on to the next body part.
				case 10:
					self.SetState(ZGGame.State_Aiming);
					self.GoToNextBodyPart();
					return FinishTurn();
				default:
					return Begin();
				}
			}

			/// <summary>
			/// Save first, then branch in priority order: mode done, zombie killed, zombie hit,
			/// plain miss.
			/// </summary>
			private bool Begin()
			{
				voiceClip = null;
				self.SavePlayerInfo();
				if (self.IsModeDone())
				{
					voiceClip = self.PlayVoiceSound(self.m_DoneVoices);
					self.m_Weapon.SetState(ZGWeapon.State_Holstered);
					self.ShowHud(false);
					return Yield(2, new WaitForSeconds(0.5f));
				}
				if (self.m_bZombieKilled)
				{
					if (self.m_iMode == ZGGame.Mode_Progression)
					{
						if (self.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo) && !self.m_bWasLimitedAmmoUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nLimited Ammo");
						}
						if (self.IsGameModeUnlocked(ZGGame.Mode_BodyParts) && !self.m_bWasBodyPartsUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nBody Parts");
						}
						if (self.IsGameModeUnlocked(ZGGame.Mode_Influence) && !self.m_bWasInfluenceUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nHurricane");
						}
						if (self.IsGameModeUnlocked(ZGGame.Mode_Hardcore) && !self.m_bWasHardcoreUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nSurvival");
						}
						if (self.IsGameModeUnlocked(ZGGame.Mode_HeadShots) && !self.m_bWasHeadshotsUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nEagle Eye");
						}
						if (self.IsGameModeUnlocked(ZGGame.Mode_Grenade) && !self.m_bWasGrenadeUnlocked)
						{
							self.ShowMessageBox("Challenge Unlocked!\nGrenade");
						}
						self.CheckAchievements();
						self.SavePlayerInfo();
						if (self.m_Weapon == self.m_Grenade)
						{
							voiceClip = self.PlayVoiceSound(self.m_GrenadeHitVoices);
						}
						else
						{
							voiceClip = self.PlayVoiceSound(self.m_HitVoices);
						}
						// Waits at least one second: a 0.3 s clip gives max(0.8, 1) = 1 s, and a 2
						// s clip gives 2.5 s.
						return Yield(6, new WaitForSeconds(Mathf.Max(voiceClip.length + 0.5f, 1f)));
					}
					if (self.m_iMode == ZGGame.Mode_LimitedAmmo)
					{
						voiceClip = self.PlayVoiceSound(self.m_HitVoices);
						return Yield(7, new WaitForSeconds(Mathf.Max(voiceClip.length + 0.5f, 1f)));
					}
					if (self.m_iMode == ZGGame.Mode_BodyParts)
					{
						if (self.m_bZombieHit)
						{
							self.m_bFirstBodyPartsHit = true;
							voiceClip = self.PlayVoiceSound(self.m_BodyPartsHitVoices);
						}
						else if (self.m_bForceMissVoice || UnityEngine.Random.value < 0.25f)
						{
							self.PlayVoiceSound(self.m_BodyPartsMissVoices);
							self.m_bForceMissVoice = false;
						}
						// Only the hit branch sets voiceClip; without it the wait is the one-second minimum.
						return Yield(8, new WaitForSeconds(Mathf.Max((voiceClip != null ? voiceClip.length : 0) + 0.5f, 1f)));
					}
					voiceClip = self.PlayVoiceSound(self.m_HitVoices);
					return Yield(9, new WaitForSeconds(Mathf.Max(voiceClip.length + 0.5f, 1f)));
				}
				if (self.m_bZombieHit)
				{
					voiceClip = self.PlayVoiceSound(self.m_BodyPartsHitVoices);
					return Yield(10, new WaitForSeconds(Mathf.Max(voiceClip.length + 0.5f, 1f)));
				}
				// A miss voice plays when forced or on a 25% roll; the force flag is cleared once
				// used.
				if (self.m_bForceMissVoice || UnityEngine.Random.value < 0.25f)
				{
					// Picks the body-parts, grenade or plain miss clip. It is not kept, so the
					// turn ends at once with no wait.
					self.PlayVoiceSound((self.m_iMode != Mode_BodyParts) ? ((!(self.m_Weapon == self.m_Grenade)) ? self.m_MissVoices : self.m_GrenadeMissVoices) : self.m_BodyPartsMissVoices);
					self.m_bForceMissVoice = false;
				}
				self.SetState(State_Aiming);
				return FinishTurn();
			}

			private bool FinishTurn()
			{
				// The HUD returns only if the state is aiming; the rate and searching states leave
				// it as it is.
				if (self.m_iState == ZGGame.State_Aiming)
				{
					self.ShowHud(true);
				}
				return Finish();
			}

			private bool Finish()
			{
				// State 1 makes later MoveNext calls return false.
				YieldDefault(1);
				return false;
			}
		}
	}
}
