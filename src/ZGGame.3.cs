using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	internal sealed partial class ar : Boo.Lang.GenericGenerator<WaitForSeconds>
	{
		internal ZGGame es;

		public ar(ZGGame self_)
		{
			es = self_;
		}

		public override IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new at(es);
		}

		internal sealed partial class at : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator
		{
			internal AudioClip et;

			internal string eu;

			internal float ev;

			internal Color ew;

			internal ZGGame ex;

			public at(ZGGame self_)
			{
				ex = self_;
			}

			/// <summary>
			/// Resumes the post-shot sequence from the state saved by the last Yield; any unknown
			/// state, including the first call, starts at Begin.
			/// </summary>
			public override bool MoveNext()
			{
				switch (_state)
				{
				case 1:
					return false;
				case 2:
					if (ex.m_iMode == ZGGame.Mode_Progression)
					{
						// In the campaign the ending follows once the done voice has finished,
						// plus half a second of slack.
						return Yield(3, new WaitForSeconds(et.length + 0.5f));
					}
					// Clearing the posted flag first lets PostLocalScore send this score, and
					// saving before the state change keeps results and saved data in step.
					ex.m_bScorePosted = false;
					ex.PostLocalScore();
					ex.SavePlayerInfo();
					ex.SetState(ZGGame.State_Results);
					return Finish();
				case 3:
					ex.m_BlackScreen.SetActiveRecursively(true);
					// Alpha is forced to zero before the fade so the black screen always fades in
					// from fully clear.
					ev = 0;
					ew = ex.m_BlackScreen.renderer.material.color;
					ew.a = ev;
					ex.m_BlackScreen.renderer.material.color = ew;
					iTween.FadeTo(ex.m_BlackScreen, iTween.Hash("alpha", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
					return Yield(4, new WaitForSeconds(0.5f));
				case 4:
					ex.m_LoadingLabel.SetActiveRecursively(true);
					return Yield(5, new WaitForSeconds(0.2f));
				case 5:
					// The ending flags are saved before LoadLevel, because loading the scene tears
					// down this object and the sequence.
					ex.m_PlayerInfo.m_bSeenEnding = true;
					ex.m_PlayerInfo.m_bEverSeenEnding = true;
					ex.SavePlayerInfo();
					eu = "Ending";
					Application.LoadLevel(eu);
					return Finish();
				case 6:
				case 7:
				case 8:
				case 9:
					// The rating prompt appears only once, from level five onward; the HUD labels
					// are hidden first so they do not show behind it.
					if (ex.m_PlayerInfo.m_iProgressionLevel >= 5 && !ex.m_PlayerInfo.m_bSeenRate)
					{
						ex.m_PlayerInfo.m_bSeenRate = true;
						ex.m_DistanceLabel.gameObject.SetActiveRecursively(false);
						ex.m_DistanceText.gameObject.SetActiveRecursively(false);
						ex.m_WindLabel.gameObject.SetActiveRecursively(false);
						ex.m_WindIndicator.gameObject.SetActiveRecursively(false);
						ex.m_WindText.gameObject.SetActiveRecursively(false);
						ex.SetState(ZGGame.State_Rate);
					}
					else
					{
						ex.SetState(ZGGame.State_Searching);
					}
					return FinishTurn();
				case 10:
					ex.SetState(ZGGame.State_Aiming);
					ex.GoToNextBodyPart();
					return FinishTurn();
				default:
					return Begin();
				}
			}

			private bool Begin()
			{
				// Cleared on every run so a clip from an earlier shot never sets a wait.
				et = null;
				ex.SavePlayerInfo();
				if (ex.IsModeDone())
				{
					et = ex.PlayVoiceSound(ex.m_DoneVoices);
					ex.m_Weapon.SetState(ZGWeapon.State_Holstered);
					ex.ShowHud(false);
					return Yield(2, new WaitForSeconds(0.5f));
				}
				if (ex.m_bZombieKilled)
				{
					if (ex.m_iMode == ZGGame.Mode_Progression)
					{
						// Each unlock message appears only when the mode is unlocked now and its
						// earlier flag was clear, so it shows once per newly unlocked mode.
						if (ex.IsGameModeUnlocked(ZGGame.Mode_LimitedAmmo) && !ex.m_bWasLimitedAmmoUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nLimited Ammo");
						}
						if (ex.IsGameModeUnlocked(ZGGame.Mode_BodyParts) && !ex.m_bWasBodyPartsUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nBody Parts");
						}
						if (ex.IsGameModeUnlocked(ZGGame.Mode_Influence) && !ex.m_bWasInfluenceUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nHurricane");
						}
						if (ex.IsGameModeUnlocked(ZGGame.Mode_Hardcore) && !ex.m_bWasHardcoreUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nSurvival");
						}
						if (ex.IsGameModeUnlocked(ZGGame.Mode_HeadShots) && !ex.m_bWasHeadshotsUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nEagle Eye");
						}
						if (ex.IsGameModeUnlocked(ZGGame.Mode_Grenade) && !ex.m_bWasGrenadeUnlocked)
						{
							ex.ShowMessageBox("Challenge Unlocked!\nGrenade");
						}
						// Achievements are checked after the unlock messages, and player info is
						// saved again so any change they make is kept.
						ex.CheckAchievements();
						ex.SavePlayerInfo();
						if (ex.m_Weapon == ex.m_Grenade)
						{
							et = ex.PlayVoiceSound(ex.m_GrenadeHitVoices);
						}
						else
						{
							et = ex.PlayVoiceSound(ex.m_HitVoices);
						}
						// Waits for the voice line plus half a second, but never less than one
						// second, e.g. a 0.3 s clip still waits 1 s.
						return Yield(6, new WaitForSeconds(Mathf.Max(et.length + 0.5f, 1f)));
					}
					if (ex.m_iMode == ZGGame.Mode_LimitedAmmo)
					{
						et = ex.PlayVoiceSound(ex.m_HitVoices);
						return Yield(7, new WaitForSeconds(Mathf.Max(et.length + 0.5f, 1f)));
					}
					if (ex.m_iMode == ZGGame.Mode_BodyParts)
					{
						if (ex.m_bZombieHit)
						{
							ex.m_bFirstBodyPartsHit = true;
							et = ex.PlayVoiceSound(ex.m_BodyPartsHitVoices);
						}
						else if (ex.m_bForceMissVoice || UnityEngine.Random.value < 0.25f)
						{
							ex.PlayVoiceSound(ex.m_BodyPartsMissVoices);
							ex.m_bForceMissVoice = false;
						}
						// Only the hit branch sets et; without it the wait is the one-second minimum.
						return Yield(8, new WaitForSeconds(Mathf.Max((et != null ? et.length : 0) + 0.5f, 1f)));
					}
					et = ex.PlayVoiceSound(ex.m_HitVoices);
					return Yield(9, new WaitForSeconds(Mathf.Max(et.length + 0.5f, 1f)));
				}
				// A hit that did not kill keeps the same zombie and moves aiming to the next body
				// part.
				if (ex.m_bZombieHit)
				{
					et = ex.PlayVoiceSound(ex.m_BodyPartsHitVoices);
					return Yield(10, new WaitForSeconds(Mathf.Max(et.length + 0.5f, 1f)));
				}
				// Miss voices play about a quarter of the time unless a forced miss voice is
				// pending, and the force flag is cleared once it has been used.
				if (ex.m_bForceMissVoice || UnityEngine.Random.value < 0.25f)
				{
					ex.PlayVoiceSound((ex.m_iMode != Mode_BodyParts) ? ((!(ex.m_Weapon == ex.m_Grenade)) ? ex.m_MissVoices : ex.m_GrenadeMissVoices) : ex.m_BodyPartsMissVoices);
					ex.m_bForceMissVoice = false;
				}
				ex.SetState(State_Aiming);
				return FinishTurn();
			}

			/// <summary>
			/// The HUD comes back only when play returns to aiming; the rate and searching states
			/// leave it as it is.
			/// </summary>
			private bool FinishTurn()
			{
				if (ex.m_iState == ZGGame.State_Aiming)
				{
					ex.ShowHud(true);
				}
				return Finish();
			}

			private bool Finish()
			{
				YieldDefault(1);
				return false;
			}
		}
	}
}
