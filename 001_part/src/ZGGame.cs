using System.Collections;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	public override
	IEnumerator StartSearchZombie()
	{
		ShowHud(false);
		

		// Wait for possible reading instructions voice
		if (m_VoiceSoundSource.isPlaying == true)
			yield return new WaitForSeconds(m_VoiceSoundSource.clip.length - m_VoiceSoundSource.time + 0.5f);

		// A new-zombie voice only plays when a zombie from the first round of this mode is still
		// present.
		bool bNeedNewZombie = m_bFirstGameModeZombie && m_Zombie != null;
		if (bNeedNewZombie == true)
			PlayVoiceSound(m_NewZombieVoices);
		else
		{
			// The search voice plays three times out of four unless a forced play is pending,
			// which is consumed here.
			if (m_bForceSearchVoice == true || Random.value < 0.75f)
			{
				PlayVoiceSound(m_SearchVoices);
				m_bForceSearchVoice = false;
			}
		}

		bool bShowGrenadeMessage = false;

		// See if we need to change weapons for a grenade level
		if (m_iMode == Mode_Progression)
		{
			// Every eighth progression level (7, 15, 23, ...) is a grenade level; the current
			// weapon is saved to restore afterward.
			if (m_PlayerInfo.m_iProgressionLevel % 8 == 7)
			{
				m_PreGrenadeWeapon = m_Weapon;
				SetWeapon(m_Grenade);
				bShowGrenadeMessage = true;

				// Gameplay params are chosen from whichever weapon is now active, so this must
				// follow SetWeapon.
				if (m_Weapon == m_Rifle)
					SetGameplayParams(m_GameplayParams[m_iMode]);
				else if (m_Weapon == m_Bow)
					SetGameplayParams(m_GameplayParamsBow[m_iMode]);
				else
					SetGameplayParams(m_GameplayParamsGrenade);
			}
			else if (m_Weapon == m_Grenade)
			{
				// Leaving a grenade level restores the weapon saved when it was entered.
				SetWeapon(m_PreGrenadeWeapon);

				if (m_Weapon == m_Rifle)
					SetGameplayParams(m_GameplayParams[m_iMode]);
				else if (m_Weapon == m_Bow)
					SetGameplayParams(m_GameplayParamsBow[m_iMode]);
				else
					SetGameplayParams(m_GameplayParamsGrenade);
			}
		}

		// Random zombie spawning parameters
		m_fSpawnAngle = Random.value <= 0.5f ? Random.Range(m_fSpawnAngle + 90, m_fSpawnAngle + 180) : Random.Range(m_fSpawnAngle - 180, m_fSpawnAngle - 90);

		if (m_iMode == Mode_Progression)
		{
			// If we respawned then retry the same level
			if (m_PlayerInfo.m_bHasPreviousSpawnParams == true)
			{
				m_fSpawnDistance = m_PlayerInfo.m_fSpawnDistance;
				m_fWindStrength = m_PlayerInfo.m_fWindStrength;
			}
			else
			{
				// Spawn distance
				bool bDifficultLevel = m_PlayerInfo.m_iProgressionLevel % 5 == 0;

				if (bDifficultLevel == true)
				{
					// Progression ratio: level is capped at NbProgressionLevels - 1 and scaled by
					// 1.5, so it reaches 1 at two thirds of the levels. With 30 levels, level 10
					// gives 10 * 1.5 / 30 = 0.5.
					float fLevelRatio = Mathf.Min((float)Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / (float)NbProgressionLevels, 1.0f);
					// Difficult levels (every fifth) ease the ratio with exponent 2, so 0.5
					// becomes 1 - 0.25 = 0.75 and distance grows faster early on.
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2.0f);

					// Wind gets a steeper curve than distance: a ratio of 0.75 gives 1 - 0.25^3 ≈
					// 0.98.
					float fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3.0f);
					
					// The lower bound rises to half of the reachable span, so difficult levels
					// never roll a near target once the ratio is high.
					float fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.5f;
					float fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);

					float fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

					float fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.5f;
					float fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = Random.Range(fMinWind, fMaxWind);
				}
				else
				{
					// Same capped ratio as the difficult branch; normal levels ease it with
					// exponent 1.5 instead of 2.
					float fLevelRatio = Mathf.Min((float)Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / (float)NbProgressionLevels, 1.0f);	
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 1.5f);

					float fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2.0f);

					// Normal levels keep the lower bound at a quarter of the span, leaving more
					// room for close targets.
					float fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.25f;
					float fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);

					float fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

					float fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.25f;
					float fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = Random.Range(fMinWind, fMaxWind);
				}

				// Stored so a respawn on this level reuses the same distance and wind instead of
				// rolling new ones.
				m_PlayerInfo.m_fSpawnDistance = m_fSpawnDistance;
				m_PlayerInfo.m_fWindStrength = m_fWindStrength;
			}
		}
		else if (m_iMode == Mode_Influence)
		{
			m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);

			// The wind varies following perlin noise
			m_fVaryingWindAngleSpeed = Mathf.Lerp(m_fMinVaryingWindAngleSpeed, m_fMaxVaryingWindAngleSpeed, (float)m_iInfluenceLevel / (float)NbInfluenceLevels);
			m_fVaryingWindStrengthSpeed = Mathf.Lerp(m_fMinVaryingWindStrengthSpeed, m_fMaxVaryingWindStrengthSpeed, (float)m_iInfluenceLevel / (float)NbInfluenceLevels);

			// A random offset into the noise field, scaled by the speed, gives each round a
			// different starting wind; PerlinNoise returns roughly 0..1, which maps onto the
			// min..max strength range.
			m_fVaryingWindStrengthValue = Random.value * 9999 * m_fVaryingWindStrengthSpeed;
			m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
		}
		else
		{
			m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);
			m_fWindStrength = Random.Range(m_fMinWindStrength, m_fMaxWindStrength);
		}

		// Wind is rounded to whole values so the readout and the wind vector agree; a strength
		// rounded to 0 shows "None" and hides the indicator later.
		m_fWindStrength = Mathf.RoundToInt(m_fWindStrength);


		// Random weather parameters		
		m_fLastWindAngle = m_fWindAngle;

		if (m_iMode == Mode_Progression)
		{
			if (m_PlayerInfo.m_bHasPreviousSpawnParams == true)
				m_fWindAngle = m_PlayerInfo.m_fWindAngle;
			else
			{
				m_fWindAngle = Random.value * 360;
				m_PlayerInfo.m_fWindAngle = m_fWindAngle;
			}
		}
		else if (m_iMode == Mode_Influence)
		{
			m_fVaryingWindAngleValue = Random.value * 9999 * m_fVaryingWindAngleSpeed;
			m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
		}
		else
			m_fWindAngle = Random.value * 360;

		// The +90 matches the zombie placement below, so angle 0 points along +Z; the vector
		// length equals the rounded strength.
		m_vWind = new Vector3(Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength, 0, Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength);


		// If we're retrying this level, set the stuff that was random to the same as last level
		if (m_iMode == Mode_Progression && m_PlayerInfo.m_bHasPreviousSpawnParams == false)
			m_PlayerInfo.m_bHasPreviousSpawnParams = true;


		// Spawn a zombie
		m_LastZombie = m_Zombie;
		m_Zombie = LoadZombie((int)m_ZombiePrefabsHat.GetRandomValue());
		// Placed on a circle of radius m_fSpawnDistance around the origin, then dropped to
		// ZombiePosY and turned to face the camera on the horizontal plane.
		m_Zombie.transform.position = new Vector3(Mathf.Cos((m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0, Mathf.Sin((m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * m_fSpawnDistance;
		Vector3 vZombiePos = m_Zombie.transform.position;
		vZombiePos.y = ZombiePosY;
		m_Zombie.transform.position = vZombiePos;
		m_Zombie.transform.LookAt(new Vector3(m_Camera.transform.position.x, ZombiePosY, m_Camera.transform.position.z));
	
		// Zoom in on the spawned zombie
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fBaseFOV, "to", m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
		PlaySFXSound(m_CamMoveSound);

		yield return new WaitForSeconds(1.5f);

		// Pick a general direction to look based on the spawn angle
		bool bRandomLeft = m_bFirstZombie || Random.value > 0.5f;

		// DeltaAngle picks the shortest turn toward -m_fSpawnAngle, so the player never rotates
		// the long way round.
		float fAngle = m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(m_Camera.transform.rotation.eulerAngles.y, -m_fSpawnAngle);

		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", m_Zombie.transform.position + new Vector3(0, 2, 0), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.RotateTo(m_Player.gameObject, iTween.Hash("y", fAngle, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));

		// Zoom out once we found where to look
		float fTargetFOV = m_fClosestZoomFOV + ((m_fSpawnDistance - m_fMinSpawnDistance) / ((m_fMaxSpawnDistance == m_fMinSpawnDistance ? 1 : m_fMaxSpawnDistance - m_fMinSpawnDistance))) * (m_fFarthestZoomFOV - m_fClosestZoomFOV);
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fClosestZoomFOV, "to", fTargetFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		PlaySFXSound(m_CamMoveSound);

		yield return new WaitForSeconds(1.5f);

		// Play a moan and move on to showing the parameters
		DoCameraNoise(true);

		if (IsZombieMale(m_Zombie) == true)
			PlaySFXSound(m_MaleZombieMoanSounds);
		else
			PlaySFXSound(m_FemaleZombieMoanSounds);

		yield return new WaitForSeconds(1.0f);

		DoCameraNoise(false);

		// Zoom out the camera to the default FOV
		float fZoomOutTime = 1.5f;
		iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

		// Each tween lasts 1.5 s and the coroutine waits the same time, so the next step starts as
		// the tween ends.
		iTween.ValueTo(gameObject, iTween.Hash("from", fTargetFOV, "to", 45, "time", fZoomOutTime, "onupdate", "OnFOVUpdate", "easetype", easeType));
		iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_vCameraPos, "time", fZoomOutTime, "easetype", easeType));
		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", new Vector3(m_Zombie.transform.position.x, m_vCameraPos.y, m_Zombie.transform.position.z), "time", fZoomOutTime, "easetype", easeType));

		PlaySFXSound(m_CamMoveSound);

		// Setup and show the distance label and indicator
		m_DistanceLabel.gameObject.SetActiveRecursively(true);
		m_DistanceText.gameObject.SetActiveRecursively(true);

		m_DistanceLabel.transform.position = GetScreenPos(0, (int)(160 * m_fScreenRatioV * m_fInchRatio), m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
		m_DistanceText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fDistanceValueOffsetY * m_fInchRatio, 0);
		m_DistanceText.Text = "0";

		float fTargetDistance = m_fSpawnDistance;

		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", fTargetDistance, "time", fZoomOutTime, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		yield return new WaitForSeconds(fZoomOutTime + 0.5f);

		// Setup and show the wind label and indicator
		m_WindLabel.gameObject.SetActiveRecursively(true);
		// The indicator only shows when there is wind; later movement checks this active state.
		m_WindIndicator.gameObject.SetActiveRecursively(m_fWindStrength > 0);
		m_WindText.gameObject.SetActiveRecursively(true);

		m_WindLabel.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindLabelOffsetY * m_fInchRatio, 0);
		m_WindIndicator.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindIndicatorOffsetY * m_fInchRatio, 0);
		m_WindText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindValueOffsetY * m_fInchRatio, 0);

		m_WindText.Text = m_fWindStrength <= 0 ? "None" : "0km";

		if (m_fWindStrength > 0)
		{
			// In Influence mode the readouts are not animated here, but the wait still runs.
			if (m_iMode != Mode_Influence)
			{
				PlaySFXSound(m_WindIndicatorSound);

				float fTargetWind = m_fWindStrength;
				
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", fTargetWind, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
				iTween.ValueTo(gameObject, iTween.Hash("from", m_fLastWindAngle, "to", m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
			}

			yield return new WaitForSeconds(2f);
		}
		else
		{
			PlaySFXSound(m_MessageBoxSound);
			yield return new WaitForSeconds(1f);
		}

		// Move the labels to their hud positions
		iTween.MoveTo(m_DistanceLabel.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_DistanceText.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_WindLabel.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

		// Moving an inactive indicator would be wasted; it stays hidden on windless rounds.
		if (m_WindIndicator.gameObject.active == true)
			iTween.MoveTo(m_WindIndicator.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

		iTween.MoveTo(m_WindText.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

	

		yield return new WaitForSeconds(0.25f);
		
		// The previous zombie is kept until the sweep ends so it stays visible during the camera
		// move.
		UnloadLastZombie();

		ShowHud(true);
		UpdateCountLabels();

		if (bShowGrenadeMessage == true)
			ShowMessageBox("Grenade Training!");
		
		// Draw the weapon since we didn't aim/fire
		m_Weapon.SetState(ZGWeapon.State_Draw);

		// Choose the next body part for body part level
		if (m_bFirstBodyPartsHit == true && m_iMode == Mode_BodyParts)
		{
			m_Targets.Reset();
			GoToNextBodyPart();
			
			m_bFirstBodyPartsHit = false;
		}

		// Finally go in an aiming state to be able to shoot
		SetState(State_Aiming);

		if (m_PlayerInfo.m_bSeenAimTutorial == false || m_PlayerInfo.m_bSeenNewAimTutorial == false)
		{
			if (m_bIsTouch == true)
				StartCoroutine(ShowTutorial(0));
			else
				StartCoroutine(ShowTutorial(0));
		}

		// Update booleans
		m_bFirstZombie = false;
		// Per-round flags are cleared last, after aiming is enabled, so the new round starts with
		// clean hit state.
		m_bZombieKilled = false;
		m_bFirstGameModeZombie = false;
		
		m_bHitLeftArm = false;
		m_bHitRightArm = false;
		m_bHitLeftLeg = false;
		m_bHitRightLeg = false;
		m_bHitTorso = false;
		
		m_bForceMissVoice = true;
		m_iMissedAShot = false;
	}
	/// <summary>
	/// Callback for iTween ValueTo; the background camera is kept at the same FOV as the main one.
	/// </summary>
	public
	override
	void OnFOVUpdate(float fFOV)
	{
		m_Camera.fieldOfView = fFOV;
		m_CameraBG.fieldOfView = fFOV;
	}
	
	public
	override
	void OnDistanceUpdate(float fDistance)
	{
		m_DistanceText.Text = Mathf.RoundToInt(fDistance) + "m";
	}
	
	public
	override
	void OnWindStrengthUpdate(float fWind)
	{
		m_WindText.Text = Mathf.RoundToInt(fWind) + "km";
	}
	
	public
	override
	void OnWindAngleUpdate(float fAngle)
	{
		foreach (Transform tIndicator in m_WindIndicator)
		{
			Quaternion qRotation = tIndicator.localRotation;
			// The -75 tilt is fixed; only the Z rotation follows the wind angle.
			qRotation.eulerAngles = new Vector3(-75, 0, fAngle);
			tIndicator.localRotation = qRotation;
		}
	}

	public
	override
	void DoCameraNoise(bool bDo)
	{
		// Capture the base rotation when noise starts so the shake is relative to where the camera
		// was looking.
		m_bDoCameraNoise = bDo;

		if (bDo == true)
		{
			m_fCamNoiseValue = 0;
			m_fCamNoiseStrength = 0;
			m_qBaseCamRot = m_Camera.transform.rotation;
		}
	}

	public
	override
	void PunchCameraPosition(bool bFireShot)
	{
		// A shot punches straight back along Z; anything else punches diagonally with a random
		// sign on X and Y.
		Vector3 punchDir = RotateFromViewAngle(new Vector3(bFireShot == false ? Random.value <= 0.5f ? 1 : -1 : -1, bFireShot == false ? Random.value <= 0.5f ? 1 : -1 : 0, bFireShot == false ? 0 : 1));

		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash(
			"amount", punchDir,
			"time", 0.5f
			));
	}

	public
	override
	void PunchCameraPositionExplosion()
	{
		Vector3 punchDir = RotateFromViewAngle(new Vector3(Random.value <= 0.5f ? 5 : -5, Random.value <= 0.5f ? 5 : -5, 0));

		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash(
			"amount", punchDir,
			"time", 1
			));
	}

	public
	override
	Vector3 RotateFromViewAngle(Vector3 vDir)
	{
		// Rotates a local direction by the spawn angle so punches follow the view toward the
		// zombie.
		Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.AngleAxis(-m_fSpawnAngle, Vector3.up), new Vector3(1, 1, 1));

		return matrix.MultiplyVector(vDir);
	}

	public
	override
	void ShowSheet()
	{
		m_Sheet.SetActiveRecursively(true);

		// The sheet starts below the screen at y = -20 and slides up to 0.
		int fSheetHeight = -20;
		Vector3 vSheetPos = m_Sheet.transform.position;
		vSheetPos.y = fSheetHeight;
		m_Sheet.transform.position = vSheetPos;
		iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		
		PlayPaperSound();
	}	

	public
	override
	void PlayPaperSound()
	{
		m_SFXSoundSource.PlayOneShot(m_PaperSounds[Maths.RandomInt(m_PaperSounds.Length)]);
	}

	public
	override
	void PlayWritingSound()
	{
		m_SFXSoundSource.PlayOneShot(m_WritingSounds[Maths.RandomInt(m_WritingSounds.Length)]);
	}

	public
	override
	void OnMenu()
	{
		StartCoroutine(GoToInGameMenu());
	}

	public
	override
	IEnumerator GoToInGameMenu()
	{
		StartCoroutine(ShowTutorial(-1));

		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));

		m_Weapon.SetState(ZGWeapon.State_Holstered);

		ShowHud(false);

		yield return new WaitForSeconds(0.5f);

		// The state change waits until the buttons have slid off screen.
		StartCoroutine(SetState(State_InGameMenu, true));
	}

	public
	override
	void OnResultsMenuRetry()
	{
		PlayVoiceSound(m_RetryVoices);
		StartCoroutine(HideSheet());
		PunchButton(m_SheetResults.transform.Find("ButtonRetry").gameObject);
	}

	public
	override
	void OnResultsMenuAbort()
	{
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine(SetState(State_MainMenu, true));
		PunchButton(m_SheetResults.transform.Find("ButtonAbort").gameObject);

		// Influence mode keeps a wind sound running, which must be faded out when leaving.
		if (m_iMode == Mode_Influence)
			StartCoroutine(StopWind());
	}

	public
	override
	IEnumerator StopWind()
	{
		iTween.AudioTo(m_WindSound.gameObject, iTween.Hash("volume", 0.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.2f);

		m_WindSound.Stop();
	}

	public
	override
	void OnResultsMenuAchievements()
	{
		StartCoroutine(SetState(State_Achievements, true));
		PunchButton(m_SheetResults.transform.Find("ButtonAchievements").gameObject);
	}

	public
	override
	void OnResultsMenuHighscores()
	{
		StartCoroutine(SetState(State_Highscores, true));
		PunchButton(m_SheetResults.transform.Find("ButtonHighscores").gameObject);
	}

	public
	override
	void OnResultsMenuPostScore()
	{
		// Check for invalid name
		if (((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == string.Empty || ((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text == "Enter name")
		{
			PlaySFXSound(m_ErrorSound);
			((SpriteText)m_SheetResults.transform.Find("Name/control_text").GetComponent(typeof(SpriteText))).Text = "Enter name";
		}
		// All good, post the score!
		else
			StartCoroutine(PostScore());
	}

	public
	override
	IEnumerator PostScore()
	{	
		// Show a message and disable the fields
		PlayWritingSound();
		
		// All buttons are disabled while posting so the score cannot be sent twice.
		m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(false);
		m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(false);
		
		m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(true);
		((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "Posting score...";

		yield return new WaitForSeconds(0.2f);

		// Post the highscore
		UITextField highscoreName = (UITextField)m_SheetResults.transform.Find("Name").GetComponent(typeof(UITextField));
		// Sends the score for the current mode; the request object is read back below.
		m_HSController.postScore(highscoreName.Text, m_iZombies, m_iMode);
				
		// Wait for the www to finish
		yield return m_HSController.m_www;
		
		// Check for errors
		if (string.IsNullOrEmpty(m_HSController.m_www.error) == false)
		{
			PlaySFXSound(m_ErrorSound);
			((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "There was an error posting the score to the server.";
			
			// Re-enable input boxes and buttons
			yield return new WaitForSeconds(3);
			
			PlayWritingSound();

			// After a failed post, the fields and buttons are restored so the player can retry.
			m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonAbort").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonAchievements").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonHighscores").gameObject.SetActiveRecursively(true);
			m_SheetResults.transform.Find("ButtonRetry").gameObject.SetActiveRecursively(true);
			
			m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(false);
		}
		else
		{
			// Show message
			((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "Score posted!";
			yield return new WaitForSeconds(1);
			
			// Close the current highscore dialog and show the new one
			m_bScorePosted = true;
			// The highscore view opens on the same mode in online view, showing the posted score.
			m_iHighscoreMode = m_iMode;

			m_bHighscoreModeLocal = false;

			m_bDirectOnlineScore = true;

			StartCoroutine(SetState(State_Highscores, true));
		}
	}

	public
	override
	void OnResume()
	{
		StartCoroutine(HideSheet());
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonResume").gameObject);
	}

	public
	override
	void OnAbort()
	{
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine(SetState(State_MainMenu, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAbort").gameObject);

		if (m_iMode == Mode_Influence)
			StartCoroutine(StopWind());
	}

	public
	override
	void OnInGameMenuAchievements()
	{
		StartCoroutine(SetState(State_Achievements, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAchievements").gameObject);
	}

	public
	override
	void OnInGameMenuHighscores()
	{
		StartCoroutine(SetState(State_Highscores, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonHighscores").gameObject);
	}

	public
	override
	void OnInGameMenuMusic()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonMusic").gameObject);

		ToggleMusic();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}

	public
	override
	void OnInGameMenuSounds()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonSounds").gameObject);
		
		ToggleSound();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}

	public
	override
	void OnInGameMenuVoices()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonVoices").gameObject);
		
		ToggleVoices();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}
}
