using System;

using UnityEngine;
using Boo.Lang;

public partial class ZGGame : DTMonoBehaviour {
	internal sealed partial class bc : GenericGenerator<WaitForSeconds> {
		internal ZGGame hb;

		public bc(ZGGame self_)
		{
			hb = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new bd(hb);
		}

		internal sealed partial class bd : GenericGeneratorEnumerator<WaitForSeconds> {
			internal int hc;
			internal float hd, he, hf, hg, hh, hi, hj;
			internal bool hk, hl, hm, hn;
			internal float ho, hp, hq;
			internal iTween.EaseType hr;
			internal float hs;
			internal Vector3 ht;
			internal ZGGame hu;

			public bd(ZGGame self_)
			{
				hu = self_;
			}

			public override bool MoveNext()
			{
				if (_state == 0)
				{
					hc = default(int);
					hd = default(float);
					he = default(float);
					hf = default(float);
					hg = default(float);
					hh = default(float);
					hi = default(float);
					hj = default(float);
					hu.ShowHud(false);
					// Waits for the current voice line to finish plus half a second, so the new
					// search or zombie voice does not cut it off.
					if (hu.m_VoiceSoundSource.isPlaying)
					{
						// Resumes at state 2, which shares the spawn setup with the first pass.
						return Yield(2, new WaitForSeconds(hu.m_VoiceSoundSource.clip.length - hu.m_VoiceSoundSource.time + 0.5f));
					}
				}
				if (_state == 0 || _state == 2)
				{
					hk = hu.m_bFirstGameModeZombie && hu.m_Zombie != null;
					if (hk)
					{
						hu.PlayVoiceSound(hu.m_NewZombieVoices);
					}
					else
					{
						if (hu.m_bForceSearchVoice || UnityEngine.Random.value < 0.75f)
						{
							hu.PlayVoiceSound(hu.m_SearchVoices);
							hu.m_bForceSearchVoice = false;
						}
					}
					hl = false;
					if (hu.m_iMode == ZGGame.Mode_Progression)
					{
						// Every eighth level (7, 15, 23...) forces the grenade; the previous
						// weapon is kept, unless the grenade is already held, so it can be
						// restored on the next non-grenade level.
						if (hu.m_PlayerInfo.m_iProgressionLevel % 8 == 7)
						{
							if (hu.m_Weapon != hu.m_Grenade)
							{
								hu.m_PreGrenadeWeapon = hu.m_Weapon;
							}
							hu.SetWeapon((ZGWeapon)hu.m_Grenade);
							hl = true;
							// The weapon was just set to the grenade, so these branches end in the
							// grenade parameters unless SetWeapon chose otherwise.
							if (hu.m_Weapon == hu.m_Rifle)
							{
								hu.SetGameplayParams(hu.m_GameplayParams[hu.m_iMode]);
							}
							else
							{
								if (hu.m_Weapon == hu.m_Bow)
								{
									hu.SetGameplayParams(hu.m_GameplayParamsBow[hu.m_iMode]);
								}
								else
								{
									hu.SetGameplayParams(hu.m_GameplayParamsGrenade);
								}
							}
						}
						else
						{
							// Leaving a grenade level restores the weapon that was held before it,
							// with the matching gameplay parameters.
							if (hu.m_Weapon == hu.m_Grenade)
							{
								hu.SetWeapon(hu.m_PreGrenadeWeapon);
								if (hu.m_Weapon == hu.m_Rifle)
								{
									hu.SetGameplayParams(hu.m_GameplayParams[hu.m_iMode]);
								}
								else
								{
									if (hu.m_Weapon == hu.m_Bow)
									{
										hu.SetGameplayParams(hu.m_GameplayParamsBow[hu.m_iMode]);
									}
									else
									{
										hu.SetGameplayParams(hu.m_GameplayParamsGrenade);
									}
								}
							}
						}
					}
					// The new spawn angle is always 90 to 180 degrees away from the previous one,
					// on either side, so consecutive enemies never appear in the same direction.
					hu.m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? UnityEngine.Random.Range(hu.m_fSpawnAngle + 90, hu.m_fSpawnAngle + 180) : UnityEngine.Random.Range(hu.m_fSpawnAngle - 180, hu.m_fSpawnAngle - 90);
					if (hu.m_iMode == ZGGame.Mode_Progression)
					{
						// Once a level has spawn parameters they are reused until the flag is
						// cleared, so a retried level keeps the same distance, wind strength and
						// wind angle.
						if (hu.m_PlayerInfo.m_bHasPreviousSpawnParams)
						{
							hu.m_fSpawnDistance = hu.m_PlayerInfo.m_fSpawnDistance;
							hu.m_fWindStrength = hu.m_PlayerInfo.m_fWindStrength;
						}
						else
						{
							hm = hu.m_PlayerInfo.m_iProgressionLevel % 5 == 0;
							if (hm)
							{
								// On every fifth level the difficulty curve is steeper (squared
								// rather than 1.5 power) and the random floor is half of the range
								// rather than a quarter. Example: level 10 of 40 levels gives
								// 10*1.5/40 = 0.375, then 1-(0.625^2) = 0.61 for distance, and
								// 1-(0.39^3) = 0.94 for wind.
								hd = Mathf.Min(Mathf.Min(hu.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) * 1.5f / ZGGame.NbProgressionLevels, 1.0f);
								hd = 1 - Mathf.Pow(1 - hd, 2);
								he = 1 - Mathf.Pow(1 - hd, 3);
								hf = hu.m_fMinSpawnDistance + hd * (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance) * 0.5f;
								hg = hu.m_fMinSpawnDistance + hd * (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance);
								hu.m_fSpawnDistance = UnityEngine.Random.Range(hf, hg);
								hh = ((hu.m_fSpawnDistance - hu.m_fMinSpawnDistance) / (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance));
								hi = hu.m_fMinWindStrength + he * (hu.m_fMaxWindStrength - hu.m_fMinWindStrength) * 0.5f;
								hj = hu.m_fMinWindStrength + he * (hu.m_fMaxWindStrength - hu.m_fMinWindStrength);
								hu.m_fWindStrength = UnityEngine.Random.Range(hi, hj);
							}
							else
							{
								// Regular levels use a gentler curve and a lower floor, so spawn
								// distance is drawn from the top three quarters of a range that
								// widens with level. Example: level 10 of 40 gives 0.375, then
								// 1-(0.625^1.5) = 0.51, so distance lies between min+0.13 and
								// min+0.51 of the span.
								hd = Mathf.Min(Mathf.Min(hu.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) * 1.5f / ZGGame.NbProgressionLevels, 1.0f);
								hd = 1 - Mathf.Pow(1 - hd, 1.5f);
								he = 1 - Mathf.Pow(1 - hd, 2);
								hf = hu.m_fMinSpawnDistance + hd * (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance) * 0.25f;
								hg = hu.m_fMinSpawnDistance + hd * (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance);
								hu.m_fSpawnDistance = UnityEngine.Random.Range(hf, hg);
								hh = ((hu.m_fSpawnDistance - hu.m_fMinSpawnDistance) / (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance));
								hi = hu.m_fMinWindStrength + he * (hu.m_fMaxWindStrength - hu.m_fMinWindStrength) * 0.25f;
								hj = hu.m_fMinWindStrength + he * (hu.m_fMaxWindStrength - hu.m_fMinWindStrength);
								hu.m_fWindStrength = UnityEngine.Random.Range(hi, hj);
							}
							// These are stored on the player info so the next attempt at this
							// level can restore them; the flag itself is set only after the wind
							// angle is also stored.
							hu.m_PlayerInfo.m_fSpawnDistance = hu.m_fSpawnDistance;
							hu.m_PlayerInfo.m_fWindStrength = hu.m_fWindStrength;
						}
					}
					else
					{
						if (hu.m_iMode == ZGGame.Mode_Influence)
						{
							hu.m_fSpawnDistance = UnityEngine.Random.Range(hu.m_fMinSpawnDistance, hu.m_fMaxSpawnDistance);
							hu.m_fVaryingWindAngleSpeed = Mathf.Lerp(hu.m_fMinVaryingWindAngleSpeed, hu.m_fMaxVaryingWindAngleSpeed, (float)hu.m_iInfluenceLevel / ZGGame.NbInfluenceLevels);
							hu.m_fVaryingWindStrengthSpeed = Mathf.Lerp(hu.m_fMinVaryingWindStrengthSpeed, hu.m_fMaxVaryingWindStrengthSpeed, (float)hu.m_iInfluenceLevel / ZGGame.NbInfluenceLevels);
							// A random offset into the Perlin noise gives each enemy a different
							// starting point in the varying wind; PerlinNoise returns roughly
							// 0..1, which scales the strength between min and max.
							hu.m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * hu.m_fVaryingWindStrengthSpeed;
							hu.m_fWindStrength = hu.m_fMinWindStrength + Mathf.PerlinNoise(hu.m_fVaryingWindStrengthValue, 0) * (hu.m_fMaxWindStrength - hu.m_fMinWindStrength);
						}
						else
						{
							hu.m_fSpawnDistance = UnityEngine.Random.Range(hu.m_fMinSpawnDistance, hu.m_fMaxSpawnDistance);
							hu.m_fWindStrength = UnityEngine.Random.Range(hu.m_fMinWindStrength, hu.m_fMaxWindStrength);
						}
					}
					// Wind strength is rounded to a whole number; the HUD treats zero as "None"
					// and hides the indicator, so rounding can turn a small wind into no wind at
					// all.
					hu.m_fWindStrength = Mathf.RoundToInt(hu.m_fWindStrength);
					hu.m_fLastWindAngle = hu.m_fWindAngle;
					if (hu.m_iMode == ZGGame.Mode_Progression)
					{
						if (hu.m_PlayerInfo.m_bHasPreviousSpawnParams)
						{
							hu.m_fWindAngle = hu.m_PlayerInfo.m_fWindAngle;
						}
						else
						{
							hu.m_fWindAngle = UnityEngine.Random.value * 360;
							hu.m_PlayerInfo.m_fWindAngle = hu.m_fWindAngle;
						}
					}
					else if (hu.m_iMode == ZGGame.Mode_Influence)
					{
						hu.m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * hu.m_fVaryingWindAngleSpeed;
						hu.m_fWindAngle = Mathf.PerlinNoise(hu.m_fVaryingWindAngleValue, 0) * 360;
					}
					else
					{
						hu.m_fWindAngle = UnityEngine.Random.value * 360;
					}
					// The +90 offset matches the one used to place the enemy, so wind and spawn
					// angles share the same convention.
					hu.m_vWind = new Vector3(Mathf.Cos((hu.m_fWindAngle + 90) * Mathf.Deg2Rad) * hu.m_fWindStrength, 0, Mathf.Sin((hu.m_fWindAngle + 90) * Mathf.Deg2Rad) * hu.m_fWindStrength);
					if (hu.m_iMode == ZGGame.Mode_Progression && !hu.m_PlayerInfo.m_bHasPreviousSpawnParams)
					{
						hu.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
					}
					hu.m_LastZombie = hu.m_Zombie;
					hu.m_Zombie = hu.LoadZombie(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(hu.m_ZombiePrefabsHat.GetRandomValue()));
					hu.m_Zombie.transform.position = new Vector3(Mathf.Cos((hu.m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0, Mathf.Sin((hu.m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * hu.m_fSpawnDistance;
					hs = ZGGame.ZombiePosY;
					ht = hu.m_Zombie.transform.position;
					ht.y = hs;
					hu.m_Zombie.transform.position = ht;
					hu.m_Zombie.transform.LookAt(new Vector3(hu.m_Camera.transform.position.x, ZGGame.ZombiePosY, hu.m_Camera.transform.position.z));
					iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
		{
		"from",
		hu.m_fBaseFOV,
		"to",
		hu.m_fClosestZoomFOV,
		"time",
		1.5f,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		iTween.EaseType.easeInOutQuad
		}));
					hu.PlaySFXSound(hu.m_CamMoveSound);
					// The camera turns only after the zoom-out has finished; each 1.5 second wait
					// matches the duration of the tween before it.
					return Yield(3, new WaitForSeconds(1.5f));
				}
				switch (_state)
				{
					case 3:
						hn = hu.m_bFirstZombie || (UnityEngine.Random.value > 0.5f);
						// The target yaw is the current yaw plus the shortest signed difference,
						// so the player turns the short way round instead of spinning past 180
						// degrees.
						ho = hu.m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(hu.m_Camera.transform.rotation.eulerAngles.y, -hu.m_fSpawnAngle);
						iTween.LookTo(hu.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"looktarget",
		hu.m_Zombie.transform.position + new Vector3(0, 2, 0),
		"time",
		1.5f,
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						iTween.RotateTo(hu.m_Player.gameObject, iTween.Hash(new object[]
		{
		"y",
		ho,
		"time",
		1.5f,
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						// The zoom FOV grows linearly with distance from closest to farthest; the
						// divisor falls back to 1 when min and max distance are equal, which
						// avoids a divide by zero.
						hp = hu.m_fClosestZoomFOV + (hu.m_fSpawnDistance - hu.m_fMinSpawnDistance) / ((hu.m_fMaxSpawnDistance == hu.m_fMinSpawnDistance ? 1 : (hu.m_fMaxSpawnDistance - hu.m_fMinSpawnDistance))) * (hu.m_fFarthestZoomFOV - hu.m_fClosestZoomFOV);
						iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
		{
		"from",
		hu.m_fClosestZoomFOV,
		"to",
		hp,
		"time",
		1.5f,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						hu.PlaySFXSound(hu.m_CamMoveSound);
						return Yield(4, new WaitForSeconds(1.5f));
					case 4:
						hu.DoCameraNoise(true);
						if (hu.IsZombieMale(hu.m_Zombie))
						{
							hu.PlaySFXSound(hu.m_MaleZombieMoanSounds);
						}
						else
						{
							hu.PlaySFXSound(hu.m_FemaleZombieMoanSounds);
						}
						return Yield(5, new WaitForSeconds(1));
					case 5:
						hu.DoCameraNoise(false);
						hq = 1.5f;
						hr = iTween.EaseType.easeInOutQuad;
						// Zooming back in, moving the camera and looking at the enemy all use the
						// same time and easing so they end together.
						iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
		{
		"from",
		hp,
		"to",
		45,
		"time",
		hq,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		hr
		}));
						iTween.MoveTo(hu.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"position",
		hu.m_vCameraPos,
		"time",
		hq,
		"easetype",
		hr
		}));
						iTween.LookTo(hu.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"looktarget",
		new Vector3(hu.m_Zombie.transform.position.x, hu.m_vCameraPos.y, hu.m_Zombie.transform.position.z),
		"time",
		hq,
		"easetype",
		hr
		}));
						hu.PlaySFXSound(hu.m_CamMoveSound);
						hu.m_DistanceLabel.gameObject.SetActiveRecursively(true);
						hu.m_DistanceText.gameObject.SetActiveRecursively(true);
						hu.m_DistanceLabel.transform.position = hu.GetScreenPos(0, (int)((160 * hu.m_fScreenRatioV * hu.m_fInchRatio)), hu.m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
						hu.m_DistanceText.transform.position = hu.m_DistanceLabel.transform.position + new Vector3(0, hu.m_fDistanceValueOffsetY * hu.m_fInchRatio, 0);
						hu.m_DistanceText.Text = "0";
						iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
		{
		"from",
		0,
		"to",
		hu.m_fSpawnDistance,
		"time",
		hq,
		"onupdate",
		"OnDistanceUpdate",
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						// The half second beyond the tween leaves the final distance on screen
						// before the wind readout appears.
						return Yield(6, new WaitForSeconds(hq + 0.5f));
					case 6:
						hu.m_WindLabel.gameObject.SetActiveRecursively(true);
						hu.m_WindIndicator.gameObject.SetActiveRecursively(hu.m_fWindStrength > 0);
						hu.m_WindText.gameObject.SetActiveRecursively(true);
						hu.m_WindLabel.transform.position = hu.m_DistanceLabel.transform.position + new Vector3(0, hu.m_fWindLabelOffsetY * hu.m_fInchRatio, 0);
						hu.m_WindIndicator.transform.position = hu.m_DistanceLabel.transform.position + new Vector3(0, hu.m_fWindIndicatorOffsetY * hu.m_fInchRatio, 0);
						hu.m_WindText.transform.position = hu.m_DistanceLabel.transform.position + new Vector3(0, hu.m_fWindValueOffsetY * hu.m_fInchRatio, 0);
						hu.m_WindText.Text = hu.m_fWindStrength <= 0 ? "None" : "0km";
						if (hu.m_fWindStrength > 0)
						{
							// In influence mode the wind varies over time, so the count-up and
							// angle tweens are skipped and only the labels are shown.
							if (hu.m_iMode != ZGGame.Mode_Influence)
							{
								hu.PlaySFXSound(hu.m_WindIndicatorSound);
								iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
			{
			"from",
			0,
			"to",
			hu.m_fWindStrength,
			"time",
			1,
			"onupdate",
			"OnWindStrengthUpdate",
			"easetype",
			iTween.EaseType.easeInOutQuad
			}));
								iTween.ValueTo(hu.gameObject, iTween.Hash(new object[]
			{
			"from",
			hu.m_fLastWindAngle,
			"to",
			hu.m_fWindAngle,
			"time",
			1.5f,
			"onupdate",
			"OnWindAngleUpdate",
			"easetype",
			iTween.EaseType.easeOutElastic
			}));
							}
							// Both with and without wind, the flow continues at the same step,
							// which moves the readouts into their HUD corners.
							return Yield(7, new WaitForSeconds(2));
						}
						hu.PlaySFXSound(hu.m_MessageBoxSound);
						return Yield(8, new WaitForSeconds(1));
					case 7:
					case 8:
						iTween.MoveTo(hu.m_DistanceLabel.gameObject, iTween.Hash(new object[]
		{
		"x",
		hu.m_fDistancePosX,
		"y",
		hu.m_fDistanceLabelPosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						iTween.MoveTo(hu.m_DistanceText.gameObject, iTween.Hash(new object[]
		{
		"x",
		hu.m_fDistancePosX,
		"y",
		hu.m_fDistanceValuePosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						iTween.MoveTo(hu.m_WindLabel.gameObject, iTween.Hash(new object[]
		{
		"x",
		hu.m_fWindPosX,
		"y",
		hu.m_fWindLabelPosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						// The indicator is moved only when it was shown, that is, when wind
						// strength is above zero.
						if (hu.m_WindIndicator.gameObject.active)
						{
							iTween.MoveTo(hu.m_WindIndicator.gameObject, iTween.Hash(new object[]
			{
			"x",
			hu.m_fWindPosX,
			"y",
			hu.m_fWindIndicatorPosY,
			"time",
			0.25f,
			"easetype",
			iTween.EaseType.easeOutQuad
			}));
						}
						iTween.MoveTo(hu.m_WindText.gameObject, iTween.Hash(new object[]
		{
		"x",
		hu.m_fWindPosX,
		"y",
		hu.m_fWindValuePosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						return Yield(9, new WaitForSeconds(0.25f));
					case 9:
						// The previous enemy is unloaded only after the camera has left it.
						hu.UnloadLastZombie();
						hu.ShowHud(true);
						hu.UpdateCountLabels();
						if (hl)
						{
							hu.ShowMessageBox("Grenade Training!");
						}
						hu.m_Weapon.SetState(ZGWeapon.State_Draw);
						// In body parts mode the targets are reset only for the first hit, and the
						// flag is cleared so this runs once.
						if (hu.m_bFirstBodyPartsHit && hu.m_iMode == ZGGame.Mode_BodyParts)
						{
							hu.m_Targets.Reset();
							hu.GoToNextBodyPart();
							hu.m_bFirstBodyPartsHit = false;
						}
						hu.SetState(ZGGame.State_Aiming);
						if (!hu.m_PlayerInfo.m_bSeenAimTutorial || !hu.m_PlayerInfo.m_bSeenNewAimTutorial)
						{
							if (hu.m_bIsTouch)
							{
								hu.StartCoroutine_Auto(hu.ShowTutorial(0));
							}
							else
							{
								hu.StartCoroutine_Auto(hu.ShowTutorial(0));
							}
						}
						// Per-enemy flags are cleared here, after aiming has started, so the next
						// shot starts from a clean hit record.
						hu.m_bFirstZombie = false;
						hu.m_bZombieKilled = false;
						hu.m_bFirstGameModeZombie = false;
						hu.m_bHitLeftArm = false;
						hu.m_bHitRightArm = false;
						hu.m_bHitLeftLeg = false;
						hu.m_bHitRightLeg = false;
						hu.m_bHitTorso = false;
						hu.m_bForceMissVoice = true;
						hu.m_iMissedAShot = false;
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
	[Serializable()]
	internal sealed class be : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame self;

		public be(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.be.bf(self);
		}
		[Serializable()]
		internal sealed class bf : GenericGeneratorEnumerator<WaitForSeconds>
		{
			internal ZGGame self;

			public bf(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// Passing -1 closes any tutorial before the menu opens.
						self.StartCoroutine_Auto(self.ShowTutorial(-1));
						iTween.MoveTo(self.m_ButtonMenu.gameObject, iTween.Hash(new object[]
			{
			"y",
			-12,
			"time",
			0.25f,
			"easetype",
			iTween.EaseType.easeInQuad
			}));
						iTween.MoveTo(self.m_ButtonSwitchWeapon.gameObject, iTween.Hash(new object[]
			{
			"y",
			-12,
			"time",
			0.25f,
			"easetype",
			iTween.EaseType.easeInQuad
			}));
						iTween.MoveTo(self.m_WeaponIndicator.gameObject, iTween.Hash(new object[]
			{
			"y",
			-12,
			"time",
			0.25f,
			"easetype",
			iTween.EaseType.easeInQuad
			}));
						// The weapon is holstered and the HUD buttons slide off screen, and the
						// half second wait lets them finish before the menu state is entered.
						self.m_Weapon.SetState(ZGWeapon.State_Holstered);
						self.ShowHud(false);
						return Yield(2, new WaitForSeconds(0.5f));
					case 2:
						self.StartCoroutine_Auto(self.SetState(ZGGame.State_InGameMenu, true));
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
	[Serializable()]
	internal sealed class bi : GenericGenerator<object>
	{
		internal ZGGame self;

		public bi(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new ZGGame.bi.bj(self);
		}
		[Serializable()]
		internal sealed class bj : GenericGeneratorEnumerator<object>
		{
			internal UITextField nameField;

			internal ZGGame self;

			public bj(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// The result sheet buttons are hidden while posting so the same score
						// cannot be sent twice.
						self.PlayWritingSound();
						(self.m_SheetResults.transform.Find("Name")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("ButtonPostScore")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("ButtonAbort")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("ButtonAchievements")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("ButtonHighscores")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("ButtonRetry")).gameObject.SetActiveRecursively(false);
						(self.m_SheetResults.transform.Find("Message")).gameObject.SetActiveRecursively(true);
						((SpriteText)((self.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)))).Text = "Posting score...";
						return Yield(2, new WaitForSeconds(0.2f));
					case 2:
						nameField = ((UITextField)((self.m_SheetResults.transform.Find("Name")).GetComponent(typeof(UITextField))));
						self.m_HSController.postScore(nameField.Text, self.m_iZombies, self.m_iMode);
						// Yields on the request so the next step runs only once the server has
						// answered or failed.
						return Yield(3, self.m_HSController.m_www);
					case 3:
						// A non-empty error restores the form after three seconds, so the player
						// can try again.
						if (!string.IsNullOrEmpty(self.m_HSController.m_www.error))
						{
							self.PlaySFXSound(self.m_ErrorSound);
							((SpriteText)((self.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)))).Text = "There was an error posting the score to the server.";
							return Yield(4, new WaitForSeconds(3));
						}
						((SpriteText)((self.m_SheetResults.transform.Find("Message")).GetComponent(typeof(SpriteText)))).Text = "Score posted!";
						return Yield(5, new WaitForSeconds(1));
					case 4:
						self.PlayWritingSound();
						(self.m_SheetResults.transform.Find("Name")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("ButtonPostScore")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("ButtonAbort")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("ButtonAchievements")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("ButtonHighscores")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("ButtonRetry")).gameObject.SetActiveRecursively(true);
						(self.m_SheetResults.transform.Find("Message")).gameObject.SetActiveRecursively(false);
						YieldDefault(1);
						break;
					case 5:
						// After a successful post the online highscore table for the same mode is
						// shown directly.
						self.m_bScorePosted = true;
						self.m_iHighscoreMode = self.m_iMode;
						self.m_bHighscoreModeLocal = false;
						self.m_bDirectOnlineScore = true;
						self.StartCoroutine_Auto(self.SetState(ZGGame.State_Highscores, true));
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
	[Serializable()]
	internal sealed class bk : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame self;

		public bk(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new ZGGame.bk.bl(self);
		}
		[Serializable()]
		internal sealed class bl : GenericGeneratorEnumerator<WaitForSeconds>
		{
			internal string levelName;

			internal int alpha;

			internal Color color;

			internal ZGGame self;

			public bl(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						self.PunchButton((self.m_SheetMainMenu.transform.Find("ButtonWatchEnding")).gameObject);
						// If the ending has never been seen, only a sound plays and the coroutine
						// stops without loading anything.
						if (!self.m_PlayerInfo.m_bEverSeenEnding)
						{
							self.PlaySFXSound(self.m_MessageBoxSound);
							YieldDefault(1);
							break;
						}
						self.PlayWritingSound();
						self.m_BlackScreen.SetActiveRecursively(true);
						// The black screen starts fully transparent so the fade-in does not flash
						// black at the start.
						alpha = 0;
						color = self.m_BlackScreen.renderer.material.color;
						color.a = alpha;
						self.m_BlackScreen.renderer.material.color = color;
						iTween.FadeTo(self.m_BlackScreen, iTween.Hash(new object[]
				{
				"alpha",
				1,
				"time",
				0.5f,
				"easetype",
				iTween.EaseType.easeInQuad
				}));
						return Yield(2, new WaitForSeconds(0.5f));
					case 2:
						// The loading label is shown just before LoadLevel, which may block while
						// the scene loads.
						self.m_LoadingLabel.SetActiveRecursively(true);
						return Yield(3, new WaitForSeconds(0.2f));
					case 3:
						levelName = "Ending";
						Application.LoadLevel(levelName);
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
}