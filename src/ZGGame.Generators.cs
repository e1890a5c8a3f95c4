/*
 * Runs the timed ZGGame sequences that Unity drives as coroutines: bringing in each new zombie,
 * leaving for the in-game menu, posting a score online and starting the ending scene. Each
 * sequence is a generator whose GetEnumerator builds a fresh enumerator that holds the ZGGame
 * instance in self. MoveNext works as a state machine on _state: Yield stores the next state and
 * the wait object to hand back, and YieldDefault(1) followed by return false moves to a state that
 * no branch handles, which ends the sequence. The enumerators share no state with each other; all
 * their effects go through self's fields, iTween animations and the coroutines they start.
 */
using System;

using UnityEngine;
using Boo.Lang;

public partial class ZGGame : DTMonoBehaviour {
	internal sealed partial class StartSearchZombieGenerator : GenericGenerator<WaitForSeconds> {
		/// <summary>
		/// Game instance whose fields the zombie intro reads and rewrites.
		/// </summary>
		internal ZGGame self;

		public StartSearchZombieGenerator(ZGGame self_)
		{
			self = self_;
		}

		/// <summary>
		/// Each call builds a new enumerator, so every run starts at state 0 with its working
		/// fields cleared.
		/// </summary>
		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new StartSearchZombieEnumerator(self);
		}

		internal sealed partial class StartSearchZombieEnumerator : GenericGeneratorEnumerator<WaitForSeconds> {
			/// <summary>
			/// Working values kept as fields so they survive between MoveNext calls across the
			/// waits.
			/// </summary>
			internal float fLevelRatio, fWindLevelRatio, fMinDistance, fMaxDistance, fDistanceRatio, fMinWind, fMaxWind;
			internal bool bNeedNewZombie, bShowGrenadeMessage, bDifficultLevel, bRandomLeft;
			internal float fAngle, fTargetFOV, fZoomOutTime;
			internal iTween.EaseType easeType;
			internal Vector3 vZombiePos;
			internal ZGGame self;

			public StartSearchZombieEnumerator(ZGGame self_)
			{
				self = self_;
			}

			/// <summary>
			/// States 0 and 2 pick the weapon, the spawn and the wind and place the zombie. States
			/// 3 to 9 run the camera and HUD animations, each waiting for the previous tween to
			/// finish.
			/// </summary>
			public override bool MoveNext()
			{
				if (_state == 0)
				{
					self.ShowHud(false);
					// If a voice line is still playing, waiting for the rest of it first keeps the
					// next voice from cutting it off.
					if (self.m_VoiceSoundSource.isPlaying)
					{
						// Waits out the rest of the clip plus half a second; a 3 s clip at time
						// 1.2 gives a wait of 2.3 s before state 2 resumes below.
						return Yield(2, new WaitForSeconds(self.m_VoiceSoundSource.clip.length - self.m_VoiceSoundSource.time + 0.5f));
					}
				}
				// The first call without a voice to wait for, and the call after that wait, both
				// run the setup below.
				if (_state == 0 || _state == 2)
				{
					// True only for the first zombie of a game mode when an earlier zombie object
					// still exists; that case gets the new-zombie voice instead of a search voice.
					bNeedNewZombie = self.m_bFirstGameModeZombie && self.m_Zombie != null;
					if (bNeedNewZombie)
					{
						self.PlayVoiceSound(self.m_NewZombieVoices);
					}
					else
					{
						// Plays a search voice three times in four at random unless
						// m_bForceSearchVoice demands it; that flag is cleared once used.
						if (self.m_bForceSearchVoice || UnityEngine.Random.value < 0.75f)
						{
							self.PlayVoiceSound(self.m_SearchVoices);
							self.m_bForceSearchVoice = false;
						}
					}
					bShowGrenadeMessage = false;
					if (self.m_iMode == ZGGame.Mode_Progression)
					{
						// Every eighth level (7, 15, 23...) forces the grenade; the previous
						// weapon is kept, unless the grenade is already held, so it can be
						// restored on the next non-grenade level.
						if (self.m_PlayerInfo.m_iProgressionLevel % 8 == 7)
						{
							if (self.m_Weapon != self.m_Grenade)
							{
								self.m_PreGrenadeWeapon = self.m_Weapon;
							}
							self.SetWeapon(self.m_Grenade);
							bShowGrenadeMessage = true;
							// Gameplay params follow the weapon now held: rifle and bow read the
							// per-mode tables, and any other weapon gets the grenade params.
							if (self.m_Weapon == self.m_Rifle)
							{
								self.SetGameplayParams(self.m_GameplayParams[self.m_iMode]);
							}
							else
							{
								if (self.m_Weapon == self.m_Bow)
								{
									self.SetGameplayParams(self.m_GameplayParamsBow[self.m_iMode]);
								}
								else
								{
									self.SetGameplayParams(self.m_GameplayParamsGrenade);
								}
							}
						}
						else
						{
							// Leaving a grenade level brings back the weapon saved at the last
							// forced-grenade level.
							if (self.m_Weapon == self.m_Grenade)
							{
								self.SetWeapon(self.m_PreGrenadeWeapon);
								if (self.m_Weapon == self.m_Rifle)
								{
									self.SetGameplayParams(self.m_GameplayParams[self.m_iMode]);
								}
								else
								{
									if (self.m_Weapon == self.m_Bow)
									{
										self.SetGameplayParams(self.m_GameplayParamsBow[self.m_iMode]);
									}
									else
									{
										self.SetGameplayParams(self.m_GameplayParamsGrenade);
									}
								}
							}
						}
					}
					// Moves the spawn angle 90 to 180 degrees either way from the previous one, so
					// a new zombie never appears within 90 degrees of the last. From 0 the result
					// lies in [90, 180] or [-180, -90]. The angle is not wrapped, but the cos and
					// sin used below take any value.
					self.m_fSpawnAngle = UnityEngine.Random.value <= 0.5f ? UnityEngine.Random.Range(self.m_fSpawnAngle + 90, self.m_fSpawnAngle + 180) : UnityEngine.Random.Range(self.m_fSpawnAngle - 180, self.m_fSpawnAngle - 90);
					if (self.m_iMode == ZGGame.Mode_Progression)
					{
						// While the saved-params flag is set, progression reuses the stored
						// distance, wind strength and wind angle, so the same setup comes back
						// until that flag is cleared.
						if (self.m_PlayerInfo.m_bHasPreviousSpawnParams)
						{
							self.m_fSpawnDistance = self.m_PlayerInfo.m_fSpawnDistance;
							self.m_fWindStrength = self.m_PlayerInfo.m_fWindStrength;
						}
						else
						{
							// Levels divisible by 5, level 0 among them, use the harder curves and
							// the narrower ranges below.
							bDifficultLevel = self.m_PlayerInfo.m_iProgressionLevel % 5 == 0;
							if (bDifficultLevel)
							{
								// The level is capped at NbProgressionLevels - 1 and scaled by
								// 1.5, so the ratio reaches 1 at two thirds of the levels. If
								// NbProgressionLevels were 30, level 10 gives 0.5, the squared
								// ease-out raises it to 0.75, and the wind ratio becomes 1 -
								// 0.25^3 ≈ 0.98.
								fLevelRatio = Mathf.Min(Mathf.Min(self.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) * 1.5f / ZGGame.NbProgressionLevels, 1.0f);
								fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
								fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3);
								// On hard levels the distance is drawn between half and all of the
								// level's share of the span. With ratio 0.75 that is 37.5% to 75%
								// of the way from the minimum to the maximum distance.
								fMinDistance = self.m_fMinSpawnDistance + fLevelRatio * (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance) * 0.5f;
								fMaxDistance = self.m_fMinSpawnDistance + fLevelRatio * (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance);
								self.m_fSpawnDistance = UnityEngine.Random.Range(fMinDistance, fMaxDistance);
								fDistanceRatio = ((self.m_fSpawnDistance - self.m_fMinSpawnDistance) / (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance));
								fMinWind = self.m_fMinWindStrength + fWindLevelRatio * (self.m_fMaxWindStrength - self.m_fMinWindStrength) * 0.5f;
								fMaxWind = self.m_fMinWindStrength + fWindLevelRatio * (self.m_fMaxWindStrength - self.m_fMinWindStrength);
								self.m_fWindStrength = UnityEngine.Random.Range(fMinWind, fMaxWind);
							}
							else
							{
								fLevelRatio = Mathf.Min(Mathf.Min(self.m_PlayerInfo.m_iProgressionLevel, ZGGame.NbProgressionLevels - 1) * 1.5f / ZGGame.NbProgressionLevels, 1.0f);
								// Normal levels use gentler curves; ratio 0.5 becomes 1 - 0.5^1.5
								// ≈ 0.65, and the wind ratio becomes 1 - 0.35^2 ≈ 0.88. Their
								// lower bounds sit at a quarter of the level's share of the span.
								fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 1.5f);
								fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2);
								fMinDistance = self.m_fMinSpawnDistance + fLevelRatio * (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance) * 0.25f;
								fMaxDistance = self.m_fMinSpawnDistance + fLevelRatio * (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance);
								self.m_fSpawnDistance = UnityEngine.Random.Range(fMinDistance, fMaxDistance);
								fDistanceRatio = ((self.m_fSpawnDistance - self.m_fMinSpawnDistance) / (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance));
								fMinWind = self.m_fMinWindStrength + fWindLevelRatio * (self.m_fMaxWindStrength - self.m_fMinWindStrength) * 0.25f;
								fMaxWind = self.m_fMinWindStrength + fWindLevelRatio * (self.m_fMaxWindStrength - self.m_fMinWindStrength);
								self.m_fWindStrength = UnityEngine.Random.Range(fMinWind, fMaxWind);
							}
							// Saved in player info so the same level can reuse them through the
							// branch above.
							self.m_PlayerInfo.m_fSpawnDistance = self.m_fSpawnDistance;
							self.m_PlayerInfo.m_fWindStrength = self.m_fWindStrength;
						}
					}
					else
					{
						if (self.m_iMode == ZGGame.Mode_Influence)
						{
							self.m_fSpawnDistance = UnityEngine.Random.Range(self.m_fMinSpawnDistance, self.m_fMaxSpawnDistance);
							// Influence level sets how fast the wind angle and strength drift;
							// level 0 uses the minimum speeds and NbInfluenceLevels uses the
							// maximum.
							self.m_fVaryingWindAngleSpeed = Mathf.Lerp(self.m_fMinVaryingWindAngleSpeed, self.m_fMaxVaryingWindAngleSpeed, (float)self.m_iInfluenceLevel / ZGGame.NbInfluenceLevels);
							self.m_fVaryingWindStrengthSpeed = Mathf.Lerp(self.m_fMinVaryingWindStrengthSpeed, self.m_fMaxVaryingWindStrengthSpeed, (float)self.m_iInfluenceLevel / ZGGame.NbInfluenceLevels);
							// A random starting point along the Perlin noise curve gives each
							// zombie a different wind. Since PerlinNoise stays roughly within 0 to
							// 1, the strength lands roughly between the minimum and the maximum
							// wind.
							self.m_fVaryingWindStrengthValue = UnityEngine.Random.value * 9999 * self.m_fVaryingWindStrengthSpeed;
							self.m_fWindStrength = self.m_fMinWindStrength + Mathf.PerlinNoise(self.m_fVaryingWindStrengthValue, 0) * (self.m_fMaxWindStrength - self.m_fMinWindStrength);
						}
						else
						{
							self.m_fSpawnDistance = UnityEngine.Random.Range(self.m_fMinSpawnDistance, self.m_fMaxSpawnDistance);
							self.m_fWindStrength = UnityEngine.Random.Range(self.m_fMinWindStrength, self.m_fMaxWindStrength);
						}
					}
					// Rounds the wind to a whole number, for example 3.6 to 4. Anything below 0.5
					// becomes 0, which the HUD steps later treat as no wind.
					self.m_fWindStrength = Mathf.RoundToInt(self.m_fWindStrength);
					// The old angle is kept so the wind indicator can swing from it to the new one
					// in state 6.
					self.m_fLastWindAngle = self.m_fWindAngle;
					if (self.m_iMode == ZGGame.Mode_Progression)
					{
						if (self.m_PlayerInfo.m_bHasPreviousSpawnParams)
						{
							self.m_fWindAngle = self.m_PlayerInfo.m_fWindAngle;
						}
						else
						{
							self.m_fWindAngle = UnityEngine.Random.value * 360;
							self.m_PlayerInfo.m_fWindAngle = self.m_fWindAngle;
						}
					}
					else if (self.m_iMode == ZGGame.Mode_Influence)
					{
						self.m_fVaryingWindAngleValue = UnityEngine.Random.value * 9999 * self.m_fVaryingWindAngleSpeed;
						self.m_fWindAngle = Mathf.PerlinNoise(self.m_fVaryingWindAngleValue, 0) * 360;
					}
					else
					{
						self.m_fWindAngle = UnityEngine.Random.value * 360;
					}
					// The wind angle is offset by 90 degrees the same way as the spawn angle, so
					// angle 0 gives a wind of (0, 0, strength) along +z.
					self.m_vWind = new Vector3(Mathf.Cos((self.m_fWindAngle + 90) * Mathf.Deg2Rad) * self.m_fWindStrength, 0, Mathf.Sin((self.m_fWindAngle + 90) * Mathf.Deg2Rad) * self.m_fWindStrength);
					// Set only after the distance, the strength and the angle are all stored, so
					// later runs read a complete set.
					if (self.m_iMode == ZGGame.Mode_Progression && !self.m_PlayerInfo.m_bHasPreviousSpawnParams)
					{
						self.m_PlayerInfo.m_bHasPreviousSpawnParams = true;
					}
					// The previous zombie stays loaded until state 9 unloads it, after the new one
					// is shown.
					self.m_LastZombie = self.m_Zombie;
					self.m_Zombie = self.LoadZombie(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(self.m_ZombiePrefabsHat.GetRandomValue()));
					// Places the zombie on a circle whose radius is the spawn distance; angle 0
					// puts it at (0, 0, distance). The height is then forced to ZombiePosY, and
					// the zombie turns toward the camera's horizontal position.
					self.m_Zombie.transform.position = new Vector3(Mathf.Cos((self.m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0, Mathf.Sin((self.m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * self.m_fSpawnDistance;
					vZombiePos = self.m_Zombie.transform.position;
					vZombiePos.y = ZGGame.ZombiePosY;
					self.m_Zombie.transform.position = vZombiePos;
					self.m_Zombie.transform.LookAt(new Vector3(self.m_Camera.transform.position.x, ZGGame.ZombiePosY, self.m_Camera.transform.position.z));
					// Narrows the FOV from the base to the closest zoom through OnFOVUpdate; the
					// 1.5 s wait below matches the tween time.
					iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
		{
		"from",
		self.m_fBaseFOV,
		"to",
		self.m_fClosestZoomFOV,
		"time",
		1.5f,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		iTween.EaseType.easeInOutQuad
		}));
					self.PlaySFXSound(self.m_CamMoveSound);
					return Yield(3, new WaitForSeconds(1.5f));
				}
				switch (_state)
				{
					case 3:
						bRandomLeft = self.m_bFirstZombie || (UnityEngine.Random.value > 0.5f);
						// A yaw of -spawnAngle faces the zombie, because position (cos(a+90),
						// sin(a+90)) equals (-sin a, cos a). Adding DeltaAngle takes the shortest
						// turn: from a yaw of 350 to a target of -20, DeltaAngle gives -10, so the
						// player ends at 340.
						fAngle = self.m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(self.m_Camera.transform.rotation.eulerAngles.y, -self.m_fSpawnAngle);
						// Aims the camera 2 units above the zombie's base while the player rotates
						// to face it over the same 1.5 s.
						iTween.LookTo(self.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"looktarget",
		self.m_Zombie.transform.position + new Vector3(0, 2, 0),
		"time",
		1.5f,
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						iTween.RotateTo(self.m_Player.gameObject, iTween.Hash(new object[]
		{
		"y",
		fAngle,
		"time",
		1.5f,
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						// The FOV moves from the closest toward the farthest zoom in step with the
						// distance. For a span of 20 to 100 and a distance of 60 it lands halfway.
						// When min and max are equal, the divisor is 1 so nothing is divided by
						// zero.
						fTargetFOV = self.m_fClosestZoomFOV + (self.m_fSpawnDistance - self.m_fMinSpawnDistance) / ((self.m_fMaxSpawnDistance == self.m_fMinSpawnDistance ? 1 : (self.m_fMaxSpawnDistance - self.m_fMinSpawnDistance))) * (self.m_fFarthestZoomFOV - self.m_fClosestZoomFOV);
						iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
		{
		"from",
		self.m_fClosestZoomFOV,
		"to",
		fTargetFOV,
		"time",
		1.5f,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						self.PlaySFXSound(self.m_CamMoveSound);
						return Yield(4, new WaitForSeconds(1.5f));
					case 4:
						// Camera noise runs only for the one-second moan and is switched off at
						// the start of state 5.
						self.DoCameraNoise(true);
						if (self.IsZombieMale(self.m_Zombie))
						{
							self.PlaySFXSound(self.m_MaleZombieMoanSounds);
						}
						else
						{
							self.PlaySFXSound(self.m_FemaleZombieMoanSounds);
						}
						return Yield(5, new WaitForSeconds(1));
					case 5:
						self.DoCameraNoise(false);
						fZoomOutTime = 1.5f;
						easeType = iTween.EaseType.easeInOutQuad;
						// Zooms back to an FOV of 45 and returns the camera to m_vCameraPos,
						// looking at the zombie at camera height. All three tweens share one time
						// and easing so they stay in step.
						iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
		{
		"from",
		fTargetFOV,
		"to",
		45,
		"time",
		fZoomOutTime,
		"onupdate",
		"OnFOVUpdate",
		"easetype",
		easeType
		}));
						iTween.MoveTo(self.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"position",
		self.m_vCameraPos,
		"time",
		fZoomOutTime,
		"easetype",
		easeType
		}));
						iTween.LookTo(self.m_Camera.gameObject, iTween.Hash(new object[]
		{
		"looktarget",
		new Vector3(self.m_Zombie.transform.position.x, self.m_vCameraPos.y, self.m_Zombie.transform.position.z),
		"time",
		fZoomOutTime,
		"easetype",
		easeType
		}));
						self.PlaySFXSound(self.m_CamMoveSound);
						self.m_DistanceLabel.gameObject.SetActiveRecursively(true);
						self.m_DistanceText.gameObject.SetActiveRecursively(true);
						// The distance label sits a scaled offset from screen centre, and its
						// value counts up from 0 to the spawn distance through OnDistanceUpdate.
						self.m_DistanceLabel.transform.position = self.GetScreenPos(0, (int)(160 * self.m_fScreenRatioV * self.m_fInchRatio), self.m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
						self.m_DistanceText.transform.position = self.m_DistanceLabel.transform.position + new Vector3(0, self.m_fDistanceValueOffsetY * self.m_fInchRatio, 0);
						self.m_DistanceText.Text = "0";
						iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
		{
		"from",
		0,
		"to",
		self.m_fSpawnDistance,
		"time",
		fZoomOutTime,
		"onupdate",
		"OnDistanceUpdate",
		"easetype",
		iTween.EaseType.easeInOutExpo
		}));
						// Waits the zoom time plus half a second so the count-up has finished
						// before the wind readout appears.
						return Yield(6, new WaitForSeconds(fZoomOutTime + 0.5f));
					case 6:
						self.m_WindLabel.gameObject.SetActiveRecursively(true);
						// The indicator appears only when there is wind; with none the text reads
						// "None".
						self.m_WindIndicator.gameObject.SetActiveRecursively(self.m_fWindStrength > 0);
						self.m_WindText.gameObject.SetActiveRecursively(true);
						self.m_WindLabel.transform.position = self.m_DistanceLabel.transform.position + new Vector3(0, self.m_fWindLabelOffsetY * self.m_fInchRatio, 0);
						self.m_WindIndicator.transform.position = self.m_DistanceLabel.transform.position + new Vector3(0, self.m_fWindIndicatorOffsetY * self.m_fInchRatio, 0);
						self.m_WindText.transform.position = self.m_DistanceLabel.transform.position + new Vector3(0, self.m_fWindValueOffsetY * self.m_fInchRatio, 0);
						self.m_WindText.Text = self.m_fWindStrength <= 0 ? "None" : "0km";
						if (self.m_fWindStrength > 0)
						{
							// Influence mode skips the count-up and the swing animations but still
							// waits the same 2 s.
							if (self.m_iMode != ZGGame.Mode_Influence)
							{
								self.PlaySFXSound(self.m_WindIndicatorSound);
								iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
			{
			"from",
			0,
			"to",
			self.m_fWindStrength,
			"time",
			1,
			"onupdate",
			"OnWindStrengthUpdate",
			"easetype",
			iTween.EaseType.easeInOutQuad
			}));
								iTween.ValueTo(self.gameObject, iTween.Hash(new object[]
			{
			"from",
			self.m_fLastWindAngle,
			"to",
			self.m_fWindAngle,
			"time",
			1.5f,
			"onupdate",
			"OnWindAngleUpdate",
			"easetype",
			iTween.EaseType.easeOutElastic
			}));
							}
							return Yield(7, new WaitForSeconds(2));
						}
						// With no wind, a shorter 1 s pause follows; both paths then share the
						// slide-away step.
						self.PlaySFXSound(self.m_MessageBoxSound);
						return Yield(8, new WaitForSeconds(1));
					// Whichever wind path was taken, the readouts slide to their HUD corners over
					// 0.25 s.
					case 7:
					case 8:
						iTween.MoveTo(self.m_DistanceLabel.gameObject, iTween.Hash(new object[]
		{
		"x",
		self.m_fDistancePosX,
		"y",
		self.m_fDistanceLabelPosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						iTween.MoveTo(self.m_DistanceText.gameObject, iTween.Hash(new object[]
		{
		"x",
		self.m_fDistancePosX,
		"y",
		self.m_fDistanceValuePosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						iTween.MoveTo(self.m_WindLabel.gameObject, iTween.Hash(new object[]
		{
		"x",
		self.m_fWindPosX,
		"y",
		self.m_fWindLabelPosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						// The indicator is moved only if state 6 activated it, which happens only
						// when there is wind.
						if (self.m_WindIndicator.gameObject.active)
						{
							iTween.MoveTo(self.m_WindIndicator.gameObject, iTween.Hash(new object[]
			{
			"x",
			self.m_fWindPosX,
			"y",
			self.m_fWindIndicatorPosY,
			"time",
			0.25f,
			"easetype",
			iTween.EaseType.easeOutQuad
			}));
						}
						iTween.MoveTo(self.m_WindText.gameObject, iTween.Hash(new object[]
		{
		"x",
		self.m_fWindPosX,
		"y",
		self.m_fWindValuePosY,
		"time",
		0.25f,
		"easetype",
		iTween.EaseType.easeOutQuad
		}));
						return Yield(9, new WaitForSeconds(0.25f));
					case 9:
						// Unloading here, after the new zombie is framed, keeps the old one in the
						// scene through the camera sweep.
						self.UnloadLastZombie();
						self.ShowHud(true);
						self.UpdateCountLabels();
						if (bShowGrenadeMessage)
						{
							self.ShowMessageBox("Grenade Training!");
						}
						self.m_Weapon.SetState(ZGWeapon.State_Draw);
						// On the first body-parts hit the targets are reset and the first body
						// part is chosen, and the flag is cleared so this happens once.
						if (self.m_bFirstBodyPartsHit && self.m_iMode == ZGGame.Mode_BodyParts)
						{
							self.m_Targets.Reset();
							self.GoToNextBodyPart();
							self.m_bFirstBodyPartsHit = false;
						}
						self.SetState(ZGGame.State_Aiming);
						// Runs the aim tutorial if either flag is unset; both input branches make
						// the same call.
						if (!self.m_PlayerInfo.m_bSeenAimTutorial || !self.m_PlayerInfo.m_bSeenNewAimTutorial)
						{
							if (self.m_bIsTouch)
							{
								self.StartCoroutine_Auto(self.ShowTutorial(0));
							}
							else
							{
								self.StartCoroutine_Auto(self.ShowTutorial(0));
							}
						}
						// Clears the per-zombie flags so hit tracking and voices start fresh for
						// the new target.
						self.m_bFirstZombie = false;
						self.m_bZombieKilled = false;
						self.m_bFirstGameModeZombie = false;
						self.m_bHitLeftArm = false;
						self.m_bHitRightArm = false;
						self.m_bHitLeftLeg = false;
						self.m_bHitRightLeg = false;
						self.m_bHitTorso = false;
						self.m_bForceMissVoice = true;
						self.m_bMissedAShot = false;
						// State 1 matches no branch, so this call and every later one return
						// false.
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
	/// <summary>
	/// Slides the menu, switch-weapon and weapon-indicator widgets to y = -12 over 0.25 s, holsters
	/// the weapon and hides the HUD. After half a second it switches to the in-game menu state, by
	/// which time the slides have finished.
	/// </summary>
	[Serializable()]
	internal sealed class GoToInGameMenuGenerator : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame self;

		public GoToInGameMenuGenerator(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new GoToInGameMenuEnumerator(self);
		}
		[Serializable()]
		internal sealed class GoToInGameMenuEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
		{
			internal ZGGame self;

			public GoToInGameMenuEnumerator(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						// Starts ShowTutorial with -1 as its own coroutine, apart from this
						// sequence.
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
						self.m_Weapon.SetState(ZGWeapon.State_Holstered);
						self.ShowHud(false);
						return Yield(2, new WaitForSeconds(0.5f));
					case 2:
						// SetState is started as a separate coroutine on the game, so it carries
						// on after this enumerator ends.
						self.StartCoroutine_Auto(self.SetState(ZGGame.State_InGameMenu, true));
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
	/// <summary>
	/// Sends the typed name, the zombie count and the mode to the highscore controller. It then
	/// shows either an error, before restoring the form so the player can try again, or a success
	/// note followed by the online highscores.
	/// </summary>
	[Serializable()]
	internal sealed class PostScoreGenerator : GenericGenerator<object>
	{
		internal ZGGame self;

		public PostScoreGenerator(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<object> GetEnumerator()
		{
			return new PostScoreEnumerator(self);
		}
		[Serializable()]
		internal sealed class PostScoreEnumerator : GenericGeneratorEnumerator<object>
		{
			/// <summary>
			/// Kept as a field so the name field found in state 2 stays reachable across the wait
			/// on the request.
			/// </summary>
			internal UITextField nameField;

			internal ZGGame self;

			public PostScoreEnumerator(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					// Hides the name field and the buttons and shows the message, so nothing can
					// be pressed while the score is being sent.
					case 0:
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
						// Yields the request object, so Unity resumes this coroutine once the
						// request is done.
						return Yield(3, self.m_HSController.m_www);
					case 3:
						// Any non-empty error text counts as failure; after 3 s state 4 brings the
						// form and the buttons back.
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
						// Marks the score as posted and selects the online table for the current
						// mode before switching to the highscores state.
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
	/// <summary>
	/// If the ending was never seen, it only plays the message box sound and stops. Otherwise it
	/// fades a black screen in over 0.5 s, shows the loading label, and loads the Ending scene 0.2
	/// s later.
	/// </summary>
	[Serializable()]
	internal sealed class WatchEndingGenerator : GenericGenerator<WaitForSeconds>
	{
		internal ZGGame self;

		public WatchEndingGenerator(ZGGame self_)
		{
			self = self_;
		}

		public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator()
		{
			return new WatchEndingEnumerator(self);
		}
		[Serializable()]
		internal sealed class WatchEndingEnumerator : GenericGeneratorEnumerator<WaitForSeconds>
		{
			internal Color color;

			internal ZGGame self;

			public WatchEndingEnumerator(ZGGame self_)
			{
				self = self_;
			}

			public override bool MoveNext()
			{
				switch (_state)
				{
					case 0:
						self.PunchButton((self.m_SheetMainMenu.transform.Find("ButtonWatchEnding")).gameObject);
						if (!self.m_PlayerInfo.m_bEverSeenEnding)
						{
							self.PlaySFXSound(self.m_MessageBoxSound);
							YieldDefault(1);
							break;
						}
						self.PlayWritingSound();
						self.m_BlackScreen.SetActiveRecursively(true);
						// Color is a struct, so the copy is changed and written back; alpha 0
						// makes the fade always start from fully clear.
						color = self.m_BlackScreen.renderer.material.color;
						color.a = 0;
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
						self.m_LoadingLabel.SetActiveRecursively(true);
						return Yield(3, new WaitForSeconds(0.2f));
					case 3:
						// Loading the scene replaces the current one; the YieldDefault after it
						// only ends the enumerator.
						Application.LoadLevel("Ending");
						YieldDefault(1);
						break;
				}
				return false;
			}
		}
	}
}
