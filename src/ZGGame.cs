/*
 * ZGGame holds the game's one state number and drives everything from it: states 0 to 7 each show
 * a menu sheet, and states 8 to 12 are play. StartMode picks the weapon and the range parameters,
 * resets the run's counters and enters Searching, which starts the StartSearchZombie coroutine.
 * That coroutine rolls the zombie's place and the wind, spawns the zombie, plays the camera and
 * label animations and then enters Aiming. Update then handles aiming input, and releasing the
 * button fires a shot whose flight UpdateShot steps each frame until a linecast hit, the ground or
 * a timeout calls EndShot. EndShot scores the shot, applies the mode's rules and starts AfterShot.
 * Menu buttons go through the two-argument SetState, which first slides the shown sheet away, and
 * HideSheet resumes play; the player's progress lives in m_PlayerInfo and is saved through its
 * Save.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class ZGGame : DTMonoBehaviour
{
	// Modes index m_GameplayParams, so they run from 0 to 6.
	public static int Mode_Progression = 0;
	/// <summary>
	/// StartMode also uses the mode number to index its starting-ammo array and
	/// m_GameplayParamsBow, so a new mode needs an entry in each of these as well.
	/// </summary>
	public static int Mode_LimitedAmmo = 1;
	public static int Mode_BodyParts = 2;
	public static int Mode_Influence = 3;
	public static int Mode_Hardcore = 4;
	public static int Mode_HeadShots = 5;
	public static int Mode_Grenade = 6;

	// The states before State_Searching each show a sheet, in this order.
	public static int State_MainMenu = 0;
	public static int State_Hint = 1;
	public static int State_Confirmation = 2;
	public static int State_InGameMenu = 3;
	public static int State_Results = 4;
	public static int State_Achievements = 5;
	public static int State_Highscores = 6;
	public static int State_Rate = 7;
	/// <summary>
	/// SetState treats every value from this one up as play: it starts the search for 8 only, and
	/// for all of them it returns before touching the sheet.
	/// </summary>
	public static int State_Searching = 8;
	/// <summary>
	/// Update runs UpdateAiming only in Aiming and UpdateShot only in Shot; SwitchWeapon and
	/// ShotDone get no per-frame work here.
	/// </summary>
	public static int State_Aiming = 9;
	public static int State_SwitchWeapon = 10;
	public static int State_Shot = 11;
	public static int State_ShotDone = 12;

	/// <summary>
	/// OnMainMenuMode passes these to ShowHint, and each hint number equals its mode's number.
	/// </summary>
	public static int Hint_Progression = 0;
	public static int Hint_LimitedAmmo = 1;
	public static int Hint_BodyParts = 2;
	public static int Hint_Influence = 3;
	public static int Hint_Hardcore = 4;
	public static int Hint_Headshots = 5;
	public static int Hint_Grenade = 6;

	/// <summary>
	/// OnProgression asks for this confirmation when a progression is already under way.
	/// </summary>
	public static int Confirmation_NewProgression = 0;

	/// <summary>
	/// Caps the difficulty scaling in StartSearchZombie and the Difficulty label at 100/100;
	/// IsModeDone ends Progression once the level reaches this count.
	/// </summary>
	public static int NbProgressionLevels = 100;
	/// <summary>
	/// Divides m_iInfluenceLevel for the wind speed lerps; Mathf.Lerp clamps its factor to 1, so
	/// level 10 and above all get the maximum speeds.
	/// </summary>
	public static int NbInfluenceLevels = 10;
	/// <summary>
	/// Starting counts, read through StartMode's per-mode array.
	/// </summary>
	public static int LimitedAmmoModeBullets = 10;
	/// <summary>
	/// OnZombieKilled adds the Plus amount when no shot at that zombie missed, otherwise this one;
	/// the grenade pair below works the same way.
	/// </summary>
	public static int BulletsPerKill = 2;
	public static int BulletsPerKillPlus = 3;
	public static int BodyPartsModeBullets = 3;
	public static int InfluenceModeBullets = 3;
	public static int HardcoreModeBullets = 3;
	public static int GrenadeModeGrenades = 5;
	public static int GrenadesPerKill = 1;
	public static int GrenadesPerKillPlus = 2;
	/// <summary>
	/// Height every spawned zombie is placed at, and the height of the point it turns to face.
	/// </summary>
	public static float ZombiePosY = 0;
	/// <summary>
	/// EndShot kills when the grenade stops within this world distance of the zombie's origin; a
	/// stop 2.5 units away kills, one 3.1 units away does not.
	/// </summary>
	public static float GrenadeBlastRadius = 3;
	/// <summary>
	/// EndShot maps the hit collider's name to these indices (0 Torso to 4 RightLeg), m_Targets
	/// draws as many indices, and GoToNextBodyPart builds its message from the name, so the order
	/// must match the five hit flags in EndShot.
	/// </summary>
	public static string[] BodyPartNames = { "Torso", "LeftArm", "RightArm", "LeftLeg", "RightLeg" };

	public bool IsQuatanexVersion;
	public bool IsSuperZombieHunterVersion;
	public bool IsAmazonVersion;
	public bool m_bIsTouch;

	/// <summary>
	/// m_Camera renders the world and casts the shot ray, m_CameraBG takes the same FOV in
	/// OnFOVUpdate, and m_Camera2D renders the crosshair whose screen point Fire reads.
	/// </summary>
	public Camera m_Camera;
	public Camera m_CameraBG;
	public Camera m_Camera2D;
	/// <summary>
	/// StartSearchZombie turns this in yaw toward each new zombie.
	/// </summary>
	public Transform m_Player;
	public EZScreenPlacement m_ScreenPlacement;
	public HSController m_HSController;

	/// <summary>
	/// SetState's sheet array lists these eight in this order, matching State_MainMenu through
	/// State_Rate.
	/// </summary>
	public GameObject m_SheetMainMenu;
	public GameObject m_SheetHint;
	public GameObject m_SheetConfirmation;
	public GameObject m_SheetInGameMenu;
	public GameObject m_SheetResults;
	public GameObject m_SheetAchievements;
	public GameObject m_SheetHighscores;
	public GameObject m_SheetRate;
	public GameObject m_BlackScreen;
	public GameObject m_LoadingLabel;
	/// <summary>
	/// These three are ShowHud's buttons, matched by index to m_vHudPositions, which Start
	/// captures.
	/// </summary>
	public GameObject m_ButtonMenu;
	public GameObject m_ButtonSwitchWeapon;
	public GameObject m_WeaponIndicator;
	public GameObject m_Crosshair;
	/// <summary>
	/// During the search the distance label sits near the screen center and the wind items are
	/// placed relative to it, then all slide to their HUD positions.
	/// </summary>
	public SpriteText m_DistanceLabel;
	public SpriteText m_DistanceText;
	public SpriteText m_WindLabel;
	public SpriteText m_WindText;
	public SpriteText m_ZombiesText;
	public SpriteText m_AmmoText;
	public SpriteText m_MessageBox;
	public SpriteText m_Debug;
	/// <summary>
	/// OnWindAngleUpdate rotates its child transforms; the search shows it only when the wind is
	/// above zero.
	/// </summary>
	public Transform m_WindIndicator;
	public Transform m_InfluenceIndicator;
	public Transform m_TutorialLabel;

	/// <summary>
	/// m_GameplayParams and m_GameplayParamsBow hold one entry per mode number; the grenade uses
	/// the single m_GameplayParamsGrenade in any mode.
	/// </summary>
	public ZGWeapon m_Rifle;
	public ZGWeapon m_Bow;
	public ZGWeapon m_Grenade;
	/// <summary>
	/// Start sizes m_ZombiePrefabsHat to this array, and LoadZombie indexes it with the hat's
	/// draws; a prefab whose name contains Female gets the female moans.
	/// </summary>
	public GameObject[] m_ZombiePrefabs;
	public ZGGameplayParams[] m_GameplayParams;
	public ZGGameplayParams[] m_GameplayParamsBow;
	public ZGGameplayParams m_GameplayParamsGrenade;

	/// <summary>
	/// UpdateInGameMenuOptions mutes these from the player's switches, with m_WindSound following
	/// the sound switch.
	/// </summary>
	public AudioSource m_MusicSoundSource;
	public AudioSource m_SFXSoundSource;
	public AudioSource m_VoiceSoundSource;
	public AudioSource m_WindSound;
	public AudioClip m_CamMoveSound;
	public AudioClip m_WindIndicatorSound;
	public AudioClip m_MessageBoxSound;
	public AudioClip m_ErrorSound;
	/// <summary>
	/// The play helpers pick one clip by an index from Maths.RandomInt(Length), so every array they
	/// are given must hold at least one clip.
	/// </summary>
	public AudioClip[] m_PaperSounds;
	public AudioClip[] m_WritingSounds;
	public AudioClip[] m_MaleZombieMoanSounds;
	public AudioClip[] m_FemaleZombieMoanSounds;
	/// <summary>
	/// PlayVoiceSound replaces the voice source's clip, so a new voice cuts off the one playing;
	/// StartSearchZombie waits out a playing voice before its own.
	/// </summary>
	public AudioClip[] m_NewZombieVoices;
	public AudioClip[] m_SearchVoices;
	public AudioClip[] m_HitVoices;
	public AudioClip[] m_MissVoices;
	public AudioClip[] m_GrenadeHitVoices;
	public AudioClip[] m_GrenadeMissVoices;
	public AudioClip[] m_BodyPartsHitVoices;
	public AudioClip[] m_BodyPartsMissVoices;
	public AudioClip[] m_DoneVoices;
	public AudioClip[] m_RetryVoices;

	/// <summary>
	/// The search zooms from m_fBaseFOV in to m_fClosestZoomFOV, then toward m_fFarthestZoomFOV as
	/// far as the spawn distance lies in its range; the farthest value is the smaller, so farther
	/// zombies get a narrower view.
	/// </summary>
	public float m_fBaseFOV = 45;
	public float m_fAimFOV = 20;
	public float m_fClosestZoomFOV = 10;
	public float m_fFarthestZoomFOV = 2;
	/// <summary>
	/// Scales the screen offsets of the search labels; m_fScreenRatioV also scales the distance
	/// label's height.
	/// </summary>
	public float m_fInchRatio = 1;
	public float m_fScreenRatioV = 1;
	/// <summary>
	/// UpdateShot divides the mouse drag in pixels by these and clamps the result to -1..1; a 50
	/// pixel drag to the right over 100 gives an influence x of 0.5.
	/// </summary>
	public float m_fMaxAimingX = 100;
	public float m_fMaxAimingY = 100;
	public float m_fMaxTouchAimingX = 100;
	public float m_fMaxTouchAimingY = 100;
	public float m_fRulerBarHRange = 1;
	public float m_fRulerBarYRange = 1;
	/// <summary>
	/// HUD positions the search labels slide to; the Offset values place the wind items under the
	/// distance label while it is at the screen center.
	/// </summary>
	public float m_fDistancePosX;
	public float m_fDistanceLabelPosY;
	public float m_fDistanceValuePosY;
	public float m_fDistanceValueOffsetY;
	public float m_fWindPosX;
	public float m_fWindLabelPosY;
	public float m_fWindValuePosY;
	public float m_fWindIndicatorPosY;
	public float m_fWindLabelOffsetY;
	public float m_fWindValueOffsetY;
	public float m_fWindIndicatorOffsetY;

	/// <summary>
	/// Start loads this; the progression level, the retry values, records, achievements and sound
	/// switches live here and persist through Save.
	/// </summary>
	public ZGPlayerInfo m_PlayerInfo;
	/// <summary>
	/// -1 until Start sets the main menu; each SetState copies it to m_iPreviousState, which the
	/// achievements and highscores Back buttons return to.
	/// </summary>
	public int m_iState = -1;
	public int m_iPreviousState = -1;
	public int m_iMode;
	public int m_iHint;
	public int m_iConfirmation;
	/// <summary>
	/// UpdateAiming treats any value but -1 as a tutorial showing and marks both aim tutorials as
	/// seen on the first press.
	/// </summary>
	public int m_iTutorial = -1;
	/// <summary>
	/// Kills in this run; it is the shown result, the posted score and the best of every recorded
	/// mode except Body Parts.
	/// </summary>
	public int m_iZombies;
	/// <summary>
	/// Bullets in Limited Ammo, grenades in Grenade, misses allowed in the other modes; Progression
	/// starts at 0 and nothing here changes it for that mode.
	/// </summary>
	public int m_iAmmo;
	/// <summary>
	/// The mode whose table ShowHighscores lists.
	/// </summary>
	public int m_iHighscoreMode;
	/// <summary>
	/// Kills in an Influence run; each search turns it into the wind's speed of change.
	/// </summary>
	public int m_iInfluenceLevel;
	/// <summary>
	/// Index into BodyPartNames, drawn by GoToNextBodyPart.
	/// </summary>
	public int m_iTargetBodyPart;
	/// <summary>
	/// The sheet last chosen by SetState; HideSheet and the two-argument SetState slide this one.
	/// </summary>
	public GameObject m_Sheet;
	public ZGWeapon m_Weapon;
	/// <summary>
	/// The weapon to return to after a progression grenade level.
	/// </summary>
	public ZGWeapon m_PreGrenadeWeapon;
	/// <summary>
	/// m_LastZombie keeps the previous zombie in the scene through the search's camera moves, until
	/// UnloadLastZombie destroys it.
	/// </summary>
	public GameObject m_Zombie;
	public GameObject m_LastZombie;
	/// <summary>
	/// m_Targets draws body-part indices; the first Body Parts search of a run resets it.
	/// </summary>
	public DTHat m_ZombiePrefabsHat;
	public DTHat m_Targets;
	/// <summary>
	/// The head is the message on screen; ShowMessageBox starts the display coroutine only when the
	/// queue goes from empty to one.
	/// </summary>
	Queue<string> m_Messages = new Queue<string>();
	Vector3[] m_vHudPositions;

	// Copied from the mode's gameplay params by SetGameplayParams.
	public float m_fMinSpawnDistance;
	public float m_fMaxSpawnDistance;
	public float m_fMinWindStrength;
	public float m_fMaxWindStrength;
	public float m_fMinVaryingWindAngleSpeed;
	public float m_fMaxVaryingWindAngleSpeed;
	public float m_fMinVaryingWindStrengthSpeed;
	public float m_fMaxVaryingWindStrengthSpeed;
	public float m_fGravity;
	public float m_fInfluence;

	/// <summary>
	/// Degrees; each search moves it 90 to 180 degrees one way or the other from its last value, so
	/// each zombie appears at least a quarter turn away from the one before.
	/// </summary>
	public float m_fSpawnAngle;
	public float m_fSpawnDistance;
	/// <summary>
	/// A whole number once the search rounds it; in Influence UpdateVaryingWind then replaces it
	/// every frame with unrounded values.
	/// </summary>
	public float m_fWindStrength;
	public float m_fWindAngle;
	/// <summary>
	/// The angle the wind indicator swings from when the search shows the new wind.
	/// </summary>
	public float m_fLastWindAngle;
	/// <summary>
	/// Influence's wind walks along Perlin noise: the Value fields are positions on the noise's x
	/// axis, and the Speed fields are how far they move per second.
	/// </summary>
	public float m_fVaryingWindAngleSpeed;
	public float m_fVaryingWindAngleValue;
	public float m_fVaryingWindStrengthSpeed;
	public float m_fVaryingWindStrengthValue;
	/// <summary>
	/// Horizontal acceleration on the shot, pointing at the wind angle plus 90 degrees on the x-z
	/// plane and scaled by strength; angle 0 with strength 5 gives about (0, 0, 5).
	/// </summary>
	public Vector3 m_vWind;
	/// <summary>
	/// The camera's position at Start; the search moves the camera back here after its close-ups.
	/// </summary>
	public Vector3 m_vCameraPos;
	/// <summary>
	/// m_vPressPos is where the mouse went down, the origin of the drag both while aiming and while
	/// steering a shot.
	/// </summary>
	public Vector3 m_vPressPos;
	public Vector3 m_vNewPos;
	public Vector3 m_vAimPos;
	public float m_fAimX;
	public float m_fAimY;
	/// <summary>
	/// While set, Update shakes the camera around m_qBaseCamRot, growing m_fCamNoiseStrength and
	/// walking m_fCamNoiseValue along the noise.
	/// </summary>
	public bool m_bDoCameraNoise;
	public float m_fCamNoiseValue;
	public float m_fCamNoiseStrength;
	public Quaternion m_qBaseCamRot;
	/// <summary>
	/// m_vShotPos and m_vShotVelocity are the flight state UpdateShot steps each frame; m_fShotTime
	/// ends the flight after 3 seconds.
	/// </summary>
	public Vector3 m_vShotPos;
	public Vector3 m_vShotVelocity;
	public float m_fShotTime;
	/// <summary>
	/// Set once the player steers on any frame of the flight; a headshot without steering also
	/// counts toward a separate total.
	/// </summary>
	public bool m_bShotInfluenced;
	/// <summary>
	/// Right parts hit in this Body Parts run, which is the mode's result; m_iBodyPartsInARow goes
	/// back to 0 on a miss.
	/// </summary>
	public int m_iBodyParts;
	public int m_iBodyPartsInARow;

	/// <summary>
	/// True only until the first search since launch ends.
	/// </summary>
	public bool m_bFirstZombie = true;
	/// <summary>
	/// StartMode sets this; with an older zombie still placed, the search plays a new-zombie voice
	/// instead of a search voice.
	/// </summary>
	public bool m_bFirstGameModeZombie;
	/// <summary>
	/// StartMode sets this so the first Body Parts search of a run resets the target draws and
	/// picks a target.
	/// </summary>
	public bool m_bFirstBodyPartsHit;
	/// <summary>
	/// StartMode sets this so the run's first search always has a search voice, where later
	/// searches have one about three times in four.
	/// </summary>
	public bool m_bForceSearchVoice;
	public bool m_bForceMissVoice;
	/// <summary>
	/// Fire clears it; a Body Parts hit that doesn't kill sets it, so EndShot neither counts a miss
	/// nor takes a miss allowed.
	/// </summary>
	public bool m_bZombieHit;
	public bool m_bZombieKilled;
	public bool m_bMissedAShot;
	/// <summary>
	/// These add up over shots and are cleared only at the end of each search, so a Body Parts
	/// zombie falls when all five parts have been hit since it appeared.
	/// </summary>
	public bool m_bHitLeftArm;
	public bool m_bHitRightArm;
	public bool m_bHitLeftLeg;
	public bool m_bHitRightLeg;
	public bool m_bHitTorso;
	public bool m_bInfluenceIndicatorVisible;
	/// <summary>
	/// OnZombieKilled records these unlock states just before a progression level rises.
	/// </summary>
	public bool m_bWasLimitedAmmoUnlocked;
	public bool m_bWasBodyPartsUnlocked;
	public bool m_bWasInfluenceUnlocked;
	public bool m_bWasHardcoreUnlocked;
	public bool m_bWasHeadshotsUnlocked;
	public bool m_bWasGrenadeUnlocked;
	/// <summary>
	/// Once set, the results sheet hides the name field and the post button.
	/// </summary>
	public bool m_bScorePosted;
	/// <summary>
	/// Chooses the local or the online table in ShowHighscores; OnHighscoresSwitch flips it and
	/// PostScore sets it to online.
	/// </summary>
	public bool m_bHighscoreModeLocal = true;
	/// <summary>
	/// PostScore sets this so the next highscores sheet keeps the posted mode; SetState clears it
	/// at once.
	/// </summary>
	public bool m_bDirectOnlineScore;

	/// <summary>
	/// Runs on each entry to Searching: rolls the zombie's place and the wind, spawns the zombie,
	/// shows it with zooms, a shake and the counting labels over about seven to eight seconds after
	/// any voice wait, then enters Aiming.
	/// </summary>
	public virtual
	IEnumerator StartSearchZombie()
	{
		ShowHud(false);
		

		// Wait for possible reading instructions voice
		if (m_VoiceSoundSource.isPlaying == true)
			yield return new WaitForSeconds(m_VoiceSoundSource.clip.length - m_VoiceSoundSource.time + 0.5f);

		// True only for a run's first zombie while one from before is still placed; otherwise a
		// search voice plays about three times in four, or always when forced.
		bool bNeedNewZombie = m_bFirstGameModeZombie && m_Zombie != null;
		if (bNeedNewZombie == true)
			PlayVoiceSound(m_NewZombieVoices);
		else
		{
			if (m_bForceSearchVoice == true || Random.value < 0.75f)
			{
				PlayVoiceSound(m_SearchVoices);
				m_bForceSearchVoice = false;
			}
		}

		// Queued once the HUD is back, at the end of the search.
		bool bShowGrenadeMessage = false;

		// See if we need to change weapons for a grenade level
		if (m_iMode == Mode_Progression)
		{
			// Every eighth progression level (7, 15, 23, ...) is a grenade level; the current
			// weapon is saved to restore afterward, unless a retry finds the grenade still held.
			if (m_PlayerInfo.m_iProgressionLevel % 8 == 7)
			{
				if (m_Weapon != m_Grenade)
					m_PreGrenadeWeapon = m_Weapon;
				SetWeapon(m_Grenade);
				bShowGrenadeMessage = true;

				// The parameters are loaded again for the weapon now held, since StartMode chose
				// them for the weapon before the grenade level.
				if (m_Weapon == m_Rifle)
					SetGameplayParams(m_GameplayParams[m_iMode]);
				else if (m_Weapon == m_Bow)
					SetGameplayParams(m_GameplayParamsBow[m_iMode]);
				else
					SetGameplayParams(m_GameplayParamsGrenade);
			}
			else if (m_Weapon == m_Grenade)
			{
				// After a grenade level the weapon saved when it began comes back, with its
				// parameters.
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

		// Progression scales the ranges by level and stores its rolls in m_PlayerInfo, so a retry
		// of the level gets the same distance, strength and angle; other modes roll across the
		// full ranges.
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

				// Every fifth level (0, 5, 10, ...) is harder: the level ratio is eased by a
				// square rather than a 1.5 power, the wind ratio by a cube rather than a square,
				// and the lower bounds rise to half the eased share rather than a quarter.
				if (bDifficultLevel == true)
				{
					// Level 20: min(20, 99) * 1.5 / 100 = 0.3, eased to 1 - 0.7^2 = 0.51, and the
					// wind ratio becomes 1 - 0.49^3, about 0.882. From level 67 on, the raw ratio
					// (67 * 1.5 / 100 = 1.005) is capped at 1.
					float fLevelRatio = Mathf.Min((float)Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / (float)NbProgressionLevels, 1.0f);
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2.0f);

					float fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 3.0f);
					
					// Distances fall between half and all of the eased share of the range; with a
					// range of 50 to 250 and ratio 0.51 that is 101 to 152.
					float fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.5f;
					float fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);

					float fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

					// Wind strength is drawn the same way between the strength bounds, using the
					// wind ratio.
					float fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.5f;
					float fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = Random.Range(fMinWind, fMaxWind);
				}
				else
				{
					// Level 20 on a normal level: 0.3 eased to 1 - 0.7^1.5, about 0.414, and the
					// wind ratio to 1 - 0.586^2, about 0.657.
					float fLevelRatio = Mathf.Min((float)Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) * 1.5f / (float)NbProgressionLevels, 1.0f);	
					fLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 1.5f);

					float fWindLevelRatio = 1 - Mathf.Pow(1 - fLevelRatio, 2.0f);

					// Distances here start a quarter of the way into the eased share; a range of
					// 50 to 250 with 0.414 gives about 70.7 to 132.8.
					float fMinDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance) * 0.25f;
					float fMaxDistance = m_fMinSpawnDistance + fLevelRatio * (m_fMaxSpawnDistance - m_fMinSpawnDistance);
					m_fSpawnDistance = Random.Range(fMinDistance, fMaxDistance);

					float fDistanceRatio = (m_fSpawnDistance - m_fMinSpawnDistance) / (m_fMaxSpawnDistance - m_fMinSpawnDistance);

					float fMinWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength) * 0.25f;
					float fMaxWind = m_fMinWindStrength + fWindLevelRatio * (m_fMaxWindStrength - m_fMinWindStrength);
					m_fWindStrength = Random.Range(fMinWind, fMaxWind);
				}

				// Kept so a retry of this level reuses them.
				m_PlayerInfo.m_fSpawnDistance = m_fSpawnDistance;
				m_PlayerInfo.m_fWindStrength = m_fWindStrength;
			}
		}
		else if (m_iMode == Mode_Influence)
		{
			// The distance is rolled over the full range, and the wind's rates of change grow with
			// the kills in this run.
			m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);

			// The wind varies following perlin noise
			m_fVaryingWindAngleSpeed = Mathf.Lerp(m_fMinVaryingWindAngleSpeed, m_fMaxVaryingWindAngleSpeed, (float)m_iInfluenceLevel / (float)NbInfluenceLevels);
			m_fVaryingWindStrengthSpeed = Mathf.Lerp(m_fMinVaryingWindStrengthSpeed, m_fMaxVaryingWindStrengthSpeed, (float)m_iInfluenceLevel / (float)NbInfluenceLevels);

			// A random start on the noise, scaled by the speed; Perlin noise returns roughly 0 to
			// 1, which is mapped onto the minimum to maximum strength.
			m_fVaryingWindStrengthValue = Random.value * 9999 * m_fVaryingWindStrengthSpeed;
			m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
		}
		else
		{
			m_fSpawnDistance = Random.Range(m_fMinSpawnDistance, m_fMaxSpawnDistance);
			m_fWindStrength = Random.Range(m_fMinWindStrength, m_fMaxWindStrength);
		}

		// Rounded to whole km for display; in Influence UpdateVaryingWind replaces it with
		// unrounded values once aiming starts.
		m_fWindStrength = Mathf.RoundToInt(m_fWindStrength);


		// Random weather parameters		
		m_fLastWindAngle = m_fWindAngle;

		// The previous angle was kept first so the indicator can swing from it; Progression reuses
		// its stored angle on a retry.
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
			// Same noise walk as the strength, mapped onto 0 to 360 degrees.
			m_fVaryingWindAngleValue = Random.value * 9999 * m_fVaryingWindAngleSpeed;
			m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
		}
		else
			m_fWindAngle = Random.value * 360;

		// A wind angle of 90 with strength 4 gives about (-4, 0, 0), since the vector points at
		// 180 degrees on the x-z plane.
		m_vWind = new Vector3(Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength, 0, Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength);


		// If we're retrying this level, set the stuff that was random to the same as last level
		if (m_iMode == Mode_Progression && m_PlayerInfo.m_bHasPreviousSpawnParams == false)
			m_PlayerInfo.m_bHasPreviousSpawnParams = true;


		// Spawn a zombie
		m_LastZombie = m_Zombie;
		// The prefab index comes from the hat; the old zombie stays in m_LastZombie until the HUD
		// is back.
		m_Zombie = LoadZombie((int)m_ZombiePrefabsHat.GetRandomValue());
		// The zombie stands on the circle of the spawn distance around the origin, at spawn angle
		// plus 90 degrees; angle 0 and distance 100 give (0, 0, 100). Its height is then forced to
		// ZombiePosY, and it turns to face the camera on the level.
		m_Zombie.transform.position = new Vector3(Mathf.Cos((m_fSpawnAngle + 90) * Mathf.Deg2Rad), 0, Mathf.Sin((m_fSpawnAngle + 90) * Mathf.Deg2Rad)) * m_fSpawnDistance;
		Vector3 vZombiePos = m_Zombie.transform.position;
		vZombiePos.y = ZombiePosY;
		m_Zombie.transform.position = vZombiePos;
		m_Zombie.transform.LookAt(new Vector3(m_Camera.transform.position.x, ZombiePosY, m_Camera.transform.position.z));
	
		// Zoom in on the spawned zombie
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fBaseFOV, "to", m_fClosestZoomFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutQuad));
		PlaySFXSound(m_CamMoveSound);

		// Each wait below matches the length of the tweens started just before it, here the 1.5
		// second zoom-in.
		yield return new WaitForSeconds(1.5f);

		// Pick a general direction to look based on the spawn angle
		bool bRandomLeft = m_bFirstZombie || Random.value > 0.5f;

		// The player's yaw target is the current yaw plus the shortest signed turn to
		// -m_fSpawnAngle, so the turn never goes the long way round; from 350 toward -20 the turn
		// is -10 and the target is 340.
		float fAngle = m_Camera.transform.rotation.eulerAngles.y + Mathf.DeltaAngle(m_Camera.transform.rotation.eulerAngles.y, -m_fSpawnAngle);

		// The camera looks 2 units above the zombie's feet while it turns.
		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", m_Zombie.transform.position + new Vector3(0, 2, 0), "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));
		iTween.RotateTo(m_Player.gameObject, iTween.Hash("y", fAngle, "time", 1.5f, "easetype", iTween.EaseType.easeInOutExpo));

		// Zoom out once we found where to look
		float fTargetFOV = m_fClosestZoomFOV + ((m_fSpawnDistance - m_fMinSpawnDistance) / ((m_fMaxSpawnDistance == m_fMinSpawnDistance ? 1 : m_fMaxSpawnDistance - m_fMinSpawnDistance))) * (m_fFarthestZoomFOV - m_fClosestZoomFOV);
		// fTargetFOV moves from the closest toward the farthest zoom by where the distance lies in
		// its range, dividing by 1 when the range is empty; with FOV 10 and 2, a range of 50 to
		// 250 and distance 150, it is 6.
		iTween.ValueTo(gameObject, iTween.Hash("from", m_fClosestZoomFOV, "to", fTargetFOV, "time", 1.5f, "onupdate", "OnFOVUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		PlaySFXSound(m_CamMoveSound);

		yield return new WaitForSeconds(1.5f);

		// Play a moan and move on to showing the parameters
		DoCameraNoise(true);

		// Chosen by the instance's name, through IsZombieMale.
		if (IsZombieMale(m_Zombie) == true)
			PlaySFXSound(m_MaleZombieMoanSounds);
		else
			PlaySFXSound(m_FemaleZombieMoanSounds);

		yield return new WaitForSeconds(1.0f);

		// The shake stops here with the camera at its last shaken rotation; the LookTo below turns
		// it again.
		DoCameraNoise(false);

		// Zoom out the camera to the default FOV
		float fZoomOutTime = 1.5f;
		iTween.EaseType easeType = iTween.EaseType.easeInOutQuad;

		iTween.ValueTo(gameObject, iTween.Hash("from", fTargetFOV, "to", 45, "time", fZoomOutTime, "onupdate", "OnFOVUpdate", "easetype", easeType));
		// The camera returns to its start position and levels its gaze on the zombie at camera
		// height, over the same 1.5 seconds as the zoom-out.
		iTween.MoveTo(m_Camera.gameObject, iTween.Hash("position", m_vCameraPos, "time", fZoomOutTime, "easetype", easeType));
		iTween.LookTo(m_Camera.gameObject, iTween.Hash("looktarget", new Vector3(m_Zombie.transform.position.x, m_vCameraPos.y, m_Zombie.transform.position.z), "time", fZoomOutTime, "easetype", easeType));

		PlaySFXSound(m_CamMoveSound);

		// Setup and show the distance label and indicator
		m_DistanceLabel.gameObject.SetActiveRecursively(true);
		m_DistanceText.gameObject.SetActiveRecursively(true);

		// The label is placed 160 units, scaled by the screen and inch ratios, from the screen
		// center as GetScreenPos computes it; the value sits at a fixed offset below it.
		m_DistanceLabel.transform.position = GetScreenPos(0, (int)(160 * m_fScreenRatioV * m_fInchRatio), m_DistanceLabel.transform.position.z, EZScreenPlacement.HORIZONTAL_ALIGN.SCREEN_CENTER, EZScreenPlacement.VERTICAL_ALIGN.SCREEN_CENTER);
		m_DistanceText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fDistanceValueOffsetY * m_fInchRatio, 0);
		m_DistanceText.Text = "0";

		float fTargetDistance = m_fSpawnDistance;

		// OnDistanceUpdate counts the shown distance up from 0 as the tween runs.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", fTargetDistance, "time", fZoomOutTime, "onupdate", "OnDistanceUpdate", "easetype", iTween.EaseType.easeInOutExpo));
		
		yield return new WaitForSeconds(fZoomOutTime + 0.5f);

		// Setup and show the wind label and indicator
		m_WindLabel.gameObject.SetActiveRecursively(true);
		// The wind indicator appears only with wind; with none the text reads None.
		m_WindIndicator.gameObject.SetActiveRecursively(m_fWindStrength > 0);
		m_WindText.gameObject.SetActiveRecursively(true);

		m_WindLabel.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindLabelOffsetY * m_fInchRatio, 0);
		m_WindIndicator.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindIndicatorOffsetY * m_fInchRatio, 0);
		m_WindText.transform.position = m_DistanceLabel.transform.position + new Vector3(0, m_fWindValueOffsetY * m_fInchRatio, 0);

		m_WindText.Text = m_fWindStrength <= 0 ? "None" : "0km";

		if (m_fWindStrength > 0)
		{
			// Influence skips the count-up and the swing; UpdateVaryingWind writes its text and
			// angle once aiming starts, though the 2 second pause still runs.
			if (m_iMode != Mode_Influence)
			{
				PlaySFXSound(m_WindIndicatorSound);

				float fTargetWind = m_fWindStrength;
				
				iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", fTargetWind, "time", 1, "onupdate", "OnWindStrengthUpdate", "easetype", iTween.EaseType.easeInOutQuad));
				// The indicator swings from the previous wind angle with an elastic overshoot.
				iTween.ValueTo(gameObject, iTween.Hash("from", m_fLastWindAngle, "to", m_fWindAngle, "time", 1.5f, "onupdate", "OnWindAngleUpdate", "easetype", iTween.EaseType.easeOutElastic));
			}

			yield return new WaitForSeconds(2f);
		}
		else
		{
			// With no wind only the message sound plays, and the pause is shorter.
			PlaySFXSound(m_MessageBoxSound);
			yield return new WaitForSeconds(1f);
		}

		// Move the labels to their hud positions
		iTween.MoveTo(m_DistanceLabel.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		// The labels slide to their HUD positions over 0.25 seconds, which the wait below matches.
		iTween.MoveTo(m_DistanceText.gameObject, iTween.Hash("x", m_fDistancePosX, "y", m_fDistanceValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.MoveTo(m_WindLabel.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindLabelPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

		// A hidden indicator is left where it is.
		if (m_WindIndicator.gameObject.active == true)
			iTween.MoveTo(m_WindIndicator.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindIndicatorPosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

		iTween.MoveTo(m_WindText.gameObject, iTween.Hash("x", m_fWindPosX, "y", m_fWindValuePosY, "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));

	

		yield return new WaitForSeconds(0.25f);
		
		// The old zombie goes only now, after the camera has left it.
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
			// Runs once per Body Parts run, since StartMode sets the flag and this block clears
			// it.
			m_Targets.Reset();
			GoToNextBodyPart();
			
			m_bFirstBodyPartsHit = false;
		}

		// Finally go in an aiming state to be able to shoot
		SetState(State_Aiming);

		// The aim tutorial shows while either of the two seen flags is still unset.
		if (m_PlayerInfo.m_bSeenAimTutorial == false || m_PlayerInfo.m_bSeenNewAimTutorial == false)
		{
			if (m_bIsTouch == true)
				StartCoroutine(ShowTutorial(0));
			else
				StartCoroutine(ShowTutorial(0));
		}

		// Update booleans
		m_bFirstZombie = false;
		// These are cleared only once the search is over, so the shots at the new zombie start a
		// fresh tally.
		m_bZombieKilled = false;
		m_bFirstGameModeZombie = false;
		
		m_bHitLeftArm = false;
		m_bHitRightArm = false;
		m_bHitLeftLeg = false;
		m_bHitRightLeg = false;
		m_bHitTorso = false;
		
		// A new zombie starts with no misses, so killing it without one earns the larger ammo
		// reward.
		m_bForceMissVoice = true;
		m_bMissedAShot = false;
	}
	/// <summary>
	/// iTween calls this by name as the onupdate of the FOV tweens, so the name must stay; the
	/// background camera keeps the same FOV as the world camera.
	/// </summary>
	public
	virtual
	void OnFOVUpdate(float fFOV)
	{
		m_Camera.fieldOfView = fFOV;
		m_CameraBG.fieldOfView = fFOV;
	}
	
	/// <summary>
	/// Also an iTween callback by name; 123.6 shows as 124m.
	/// </summary>
	public
	virtual
	void OnDistanceUpdate(float fDistance)
	{
		m_DistanceText.Text = Mathf.RoundToInt(fDistance) + "m";
	}
	
	/// <summary>
	/// Called by name from the wind tween, and each frame of Influence play by UpdateVaryingWind.
	/// </summary>
	public
	virtual
	void OnWindStrengthUpdate(float fWind)
	{
		m_WindText.Text = Mathf.RoundToInt(fWind) + "km";
	}
	
	/// <summary>
	/// Every child of the indicator gets the same rotation, tilted -75 degrees on x and turned by
	/// the wind angle on z; the indicator's own transform is left as it is.
	/// </summary>
	public
	virtual
	void OnWindAngleUpdate(float fAngle)
	{
		foreach (Transform tIndicator in m_WindIndicator)
		{
			Quaternion qRotation = tIndicator.localRotation;
			qRotation.eulerAngles = new Vector3(-75, 0, fAngle);
			tIndicator.localRotation = qRotation;
		}
	}

	/// <summary>
	/// Turning the shake on restarts it from the camera's current rotation at zero strength;
	/// turning it off leaves the camera where the last frame put it.
	/// </summary>
	public
	virtual
	void DoCameraNoise(bool bDo)
	{
		m_bDoCameraNoise = bDo;

		if (bDo == true)
		{
			m_fCamNoiseValue = 0;
			m_fCamNoiseStrength = 0;
			m_qBaseCamRot = m_Camera.transform.rotation;
		}
	}

	/// <summary>
	/// A fired shot punches the camera by (-1, 0, 1); any other call punches by a random diagonal
	/// of plus or minus 1 on x and y. Both are turned into the player's view first.
	/// </summary>
	public
	virtual
	void PunchCameraPosition(bool bFireShot)
	{
		Vector3 punchDir = RotateFromViewAngle(new Vector3(bFireShot == false ? Random.value <= 0.5f ? 1 : -1 : -1, bFireShot == false ? Random.value <= 0.5f ? 1 : -1 : 0, bFireShot == false ? 0 : 1));

		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash(
			"amount", punchDir,
			"time", 0.5f
			));
	}

	/// <summary>
	/// An explosion punches by a random diagonal of plus or minus 5 on x and y for a second, turned
	/// into the view.
	/// </summary>
	public
	virtual
	void PunchCameraPositionExplosion()
	{
		Vector3 punchDir = RotateFromViewAngle(new Vector3(Random.value <= 0.5f ? 5 : -5, Random.value <= 0.5f ? 5 : -5, 0));

		iTween.PunchPosition(m_Camera.gameObject, iTween.Hash(
			"amount", punchDir,
			"time", 1
			));
	}

	/// <summary>
	/// Turns a direction about world up by -m_fSpawnAngle, the yaw the search turns the player to;
	/// with a spawn angle of 90, (1, 0, 0) becomes about (0, 0, 1).
	/// </summary>
	public
	virtual
	Vector3 RotateFromViewAngle(Vector3 vDir)
	{
		Matrix4x4 matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.AngleAxis(-m_fSpawnAngle, Vector3.up), new Vector3(1, 1, 1));

		return matrix.MultiplyVector(vDir);
	}

	/// <summary>
	/// SetState must have set m_Sheet before this; the sheet is activated, dropped to y -20 and
	/// slid up to 0 in half a second.
	/// </summary>
	public
	virtual
	void ShowSheet()
	{
		m_Sheet.SetActiveRecursively(true);

		float fSheetHeight = -20;
		Vector3 vSheetPos = m_Sheet.transform.position;
		vSheetPos.y = fSheetHeight;
		m_Sheet.transform.position = vSheetPos;
		iTween.MoveTo(m_Sheet.gameObject, iTween.Hash("y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeOutQuad));
		
		PlayPaperSound();
	}	

	public
	virtual
	void PlayPaperSound()
	{
		m_SFXSoundSource.PlayOneShot(m_PaperSounds[Maths.RandomInt(m_PaperSounds.Length)]);
	}

	public
	virtual
	void PlayWritingSound()
	{
		m_SFXSoundSource.PlayOneShot(m_WritingSounds[Maths.RandomInt(m_WritingSounds.Length)]);
	}

	/// <summary>
	/// The menu waits on a coroutine so the HUD can slide away first.
	/// </summary>
	public
	virtual
	void OnMenu()
	{
		StartCoroutine(GoToInGameMenu());
	}

	/// <summary>
	/// Calls ShowTutorial(-1), slides the HUD buttons down to y -12, holsters the weapon and hides
	/// the HUD, then after half a second shows the in-game menu; ShowHud(true) later slides the
	/// buttons back to m_vHudPositions.
	/// </summary>
	public
	virtual
	IEnumerator GoToInGameMenu()
	{
		StartCoroutine(ShowTutorial(-1));

		iTween.MoveTo(m_ButtonMenu.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_ButtonSwitchWeapon.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(m_WeaponIndicator.gameObject, iTween.Hash("y", -12.0f, "time", 0.25f, "easetype", iTween.EaseType.easeInQuad));

		m_Weapon.SetState(ZGWeapon.State_Holstered);

		ShowHud(false);

		yield return new WaitForSeconds(0.5f);

		StartCoroutine(SetState(State_InGameMenu, true));
	}

	/// <summary>
	/// HideSheet sees Results as the state and starts a new run of the same mode.
	/// </summary>
	public
	virtual
	void OnResultsMenuRetry()
	{
		PlayVoiceSound(m_RetryVoices);
		StartCoroutine(HideSheet());
		PunchButton(m_SheetResults.transform.Find("ButtonRetry").gameObject);
	}

	/// <summary>
	/// Back to the main menu; an Influence run's wind sound fades out.
	/// </summary>
	public
	virtual
	void OnResultsMenuAbort()
	{
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine(SetState(State_MainMenu, true));
		PunchButton(m_SheetResults.transform.Find("ButtonAbort").gameObject);

		if (m_iMode == Mode_Influence)
			StartCoroutine(StopWind());
	}

	/// <summary>
	/// Fades the wind to silence over 0.2 seconds and then stops it; StartMode sets the volume back
	/// to 1 for the next Influence run.
	/// </summary>
	public
	virtual
	IEnumerator StopWind()
	{
		iTween.AudioTo(m_WindSound.gameObject, iTween.Hash("volume", 0.0f, "time", 0.2f, "easetype", iTween.EaseType.linear));
		
		yield return new WaitForSeconds(0.2f);

		m_WindSound.Stop();
	}

	/// <summary>
	/// The Back button on achievements returns to Results, the state before it.
	/// </summary>
	public
	virtual
	void OnResultsMenuAchievements()
	{
		StartCoroutine(SetState(State_Achievements, true));
		PunchButton(m_SheetResults.transform.Find("ButtonAchievements").gameObject);
	}

	public
	virtual
	void OnResultsMenuHighscores()
	{
		StartCoroutine(SetState(State_Highscores, true));
		PunchButton(m_SheetResults.transform.Find("ButtonHighscores").gameObject);
	}

	/// <summary>
	/// "Enter name" is both the prompt and the error text, so it counts as no name.
	/// </summary>
	public
	virtual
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

	/// <summary>
	/// Disables the results sheet's inputs, posts through m_HSController and waits on its m_www; on
	/// error the inputs come back after 3 seconds, and on success the score is marked posted and
	/// the online table of this mode opens.
	/// </summary>
	public
	virtual
	IEnumerator PostScore()
	{	
		// Show a message and disable the fields
		PlayWritingSound();
		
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
		// The posted score is the run's kill count, filed under the mode played.
		m_HSController.postScore(highscoreName.Text, m_iZombies, m_iMode);
				
		// Wait for the www to finish
		yield return m_HSController.m_www;
		
		// Check for errors
		if (string.IsNullOrEmpty(m_HSController.m_www.error) == false)
		{
			// The error shows for 3 seconds before the inputs return.
			PlaySFXSound(m_ErrorSound);
			((SpriteText)m_SheetResults.transform.Find("Message").GetComponent(typeof(SpriteText))).Text = "There was an error posting the score to the server.";
			
			// Re-enable input boxes and buttons
			yield return new WaitForSeconds(3);
			
			PlayWritingSound();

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
			// With m_bDirectOnlineScore set, SetState keeps this mode for the table instead of
			// overwriting it.
			m_iHighscoreMode = m_iMode;

			m_bHighscoreModeLocal = false;

			m_bDirectOnlineScore = true;

			StartCoroutine(SetState(State_Highscores, true));
		}
	}

	/// <summary>
	/// HideSheet sees the in-game menu as the state and goes back to aiming.
	/// </summary>
	public
	virtual
	void OnResume()
	{
		StartCoroutine(HideSheet());
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonResume").gameObject);
	}

	public
	virtual
	void OnAbort()
	{
		PlayVoiceSound(m_DoneVoices);
		StartCoroutine(SetState(State_MainMenu, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAbort").gameObject);

		if (m_iMode == Mode_Influence)
			StartCoroutine(StopWind());
	}

	public
	virtual
	void OnInGameMenuAchievements()
	{
		StartCoroutine(SetState(State_Achievements, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonAchievements").gameObject);
	}

	public
	virtual
	void OnInGameMenuHighscores()
	{
		StartCoroutine(SetState(State_Highscores, true));
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonHighscores").gameObject);
	}

	/// <summary>
	/// Each switch is saved by its toggle and then applied and redrawn by UpdateInGameMenuOptions.
	/// </summary>
	public
	virtual
	void OnInGameMenuMusic()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonMusic").gameObject);

		ToggleMusic();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}

	public
	virtual
	void OnInGameMenuSounds()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonSounds").gameObject);
		
		ToggleSound();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}

	public
	virtual
	void OnInGameMenuVoices()
	{
		PunchButton(m_SheetInGameMenu.transform.Find("ButtonVoices").gameObject);
		
		ToggleVoices();
		
		PlayWritingSound();
		UpdateInGameMenuOptions();
	}

	/// <summary>
	/// The player info loads before UpdateInGameMenuOptions reads its switches, and the HUD
	/// positions are taken from the scene before anything moves the buttons; the hats are sized to
	/// the prefab and body-part counts.
	/// </summary>
	public virtual void Start()
	{
		ZGAchievement.Init();
		m_PlayerInfo = ZGPlayerInfo.Load();
		m_ZombiePrefabsHat = new DTHat(m_ZombiePrefabs.Length);
		m_Targets = new DTHat(BodyPartNames.Length);
		m_vCameraPos = m_Camera.transform.position;
		m_vHudPositions = new Vector3[] { m_ButtonMenu.transform.position, m_ButtonSwitchWeapon.transform.position, m_WeaponIndicator.transform.position };

		ShowHud(false);
		UpdateInGameMenuOptions();
		DoInfluenceIndicatorPulse();
		SetState(State_MainMenu);
	}

	public virtual void Update()
	{
		// The shake grows over a second to about a degree each way, wandering with Perlin noise
		// around the rotation the camera had when it started.
		if (m_bDoCameraNoise == true)
		{
			// Strength grows from 0 to 1 over a second, and the noise moves 2 units per second.
			m_fCamNoiseStrength = Mathf.Min(m_fCamNoiseStrength + Time.deltaTime, 1);
			m_fCamNoiseValue += Time.deltaTime * 2;
			m_Camera.transform.rotation = m_qBaseCamRot * Quaternion.Euler((Mathf.PerlinNoise(m_fCamNoiseValue, 0) - 0.5f) * 2 * m_fCamNoiseStrength, (Mathf.PerlinNoise(0, m_fCamNoiseValue) - 0.5f) * 2 * m_fCamNoiseStrength, 0);
		}

		// Influence's wind keeps changing while aiming and during the flight, but not in menus or
		// during the search.
		if (m_iMode == Mode_Influence && (m_iState == State_Aiming || m_iState == State_Shot))
			UpdateVaryingWind();
		if (m_iState == State_Aiming)
			UpdateAiming();
		else if (m_iState == State_Shot)
			UpdateShot();
	}

	/// <summary>
	/// Hurricane's wind goes on along the Perlin noise where the search started it.
	/// </summary>
	public virtual void UpdateVaryingWind()
	{
		// Each frame moves speed times deltaTime along the noise; a speed of 0.5 at 60 frames per
		// second moves about 0.0083.
		m_fVaryingWindStrengthValue += m_fVaryingWindStrengthSpeed * Time.deltaTime;
		m_fVaryingWindAngleValue += m_fVaryingWindAngleSpeed * Time.deltaTime;
		// Unlike the search, this value is not rounded: the shot uses the raw strength while the
		// text rounds it.
		m_fWindStrength = m_fMinWindStrength + Mathf.PerlinNoise(m_fVaryingWindStrengthValue, 0) * (m_fMaxWindStrength - m_fMinWindStrength);
		m_fWindAngle = Mathf.PerlinNoise(m_fVaryingWindAngleValue, 0) * 360;
		m_vWind = new Vector3(Mathf.Cos((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength, 0, Mathf.Sin((m_fWindAngle + 90) * Mathf.Deg2Rad) * m_fWindStrength);
		OnWindStrengthUpdate(m_fWindStrength);
		OnWindAngleUpdate(m_fWindAngle);
	}

	/// <summary>
	/// Press to aim, hold to move the crosshair, release to fire.
	/// </summary>
	public virtual void UpdateAiming()
	{
		if (Input.GetMouseButtonDown(0) == true)
		{
			m_vPressPos = Input.mousePosition;
			m_vNewPos = Input.mousePosition;
			UpdateAimingValues(true);
			SetAimZoom(true);

			// Aiming once is the lesson of the aim tutorial.
			if (m_iTutorial != -1)
			{
				m_PlayerInfo.m_bSeenAimTutorial = true;
				m_PlayerInfo.m_bSeenNewAimTutorial = true;
				StartCoroutine(ShowTutorial(-1));
			}
		}
		else if (Input.GetMouseButton(0) == true)
		{
			m_vNewPos = Input.mousePosition;
			UpdateAimingValues(false);
			UpdateCrosshair();
		}
		else if (Input.GetMouseButtonUp(0) == true)
		{
			// Fire switches to State_Shot, so from the next frame Update runs UpdateShot instead.
			Fire();
			SetAimZoom(false);
		}
	}

	/// <summary>
	/// The shot leaves the camera through the crosshair at the weapon's speed.
	/// </summary>
	public virtual void Fire()
	{
		// The crosshair's world position is taken to screen space through the 2D camera, and that
		// point is cast as a ray from the world camera, whose origin lies on its near plane.
		Ray ray = m_Camera.ScreenPointToRay(m_Camera2D.WorldToScreenPoint(m_Crosshair.transform.position));
		m_vShotPos = ray.origin;
		// The weapon's speed sets how fast the shot leaves along the ray.
		m_vShotVelocity = ray.direction * m_Weapon.m_fSpeed;
		m_fShotTime = 0;
		m_bShotInfluenced = false;
		m_bZombieHit = false;

		PunchCameraPosition(true);
		PlaySFXSound(m_Weapon.m_FireSound);
		// Bullets and grenades are spent when fired; the other modes lose only their misses
		// allowed, in EndShot.
		if (m_iMode == Mode_LimitedAmmo || m_iMode == Mode_Grenade)
			m_iAmmo--;
		// The label drops at once for Limited Ammo and Grenade.
		UpdateCountLabels();
		SetState(State_Shot);
	}

	/// <summary>
	/// 1 while either key is held, otherwise 0; UpdateShot subtracts the opposite pair to get -1, 0
	/// or 1 on each axis.
	/// </summary>
	int Steer(KeyCode key, KeyCode arrow)
	{
		return Input.GetKey(key) == true || Input.GetKey(arrow) == true ? 1 : 0;
	}

	/// <summary>
	/// One frame of the flight: the wind, gravity and, while the player steers with the mouse
	/// held or the keys, the influence along the camera's right and up.
	/// </summary>
	public virtual void UpdateShot()
	{
		Vector3 vInfluence = new Vector3(Steer(KeyCode.D, KeyCode.RightArrow) - Steer(KeyCode.A, KeyCode.LeftArrow), Steer(KeyCode.W, KeyCode.UpArrow) - Steer(KeyCode.S, KeyCode.DownArrow), 0);
		// A press during the flight sets a new drag origin; the drag adds up to plus or minus 1 on
		// each axis, so keys and mouse together reach 2.
		if (Input.GetMouseButtonDown(0) == true)
			m_vPressPos = Input.mousePosition;
		if (Input.GetMouseButton(0) == true)
			vInfluence += new Vector3(Mathf.Clamp((Input.mousePosition.x - m_vPressPos.x) / m_fMaxAimingX, -1, 1), Mathf.Clamp((Input.mousePosition.y - m_vPressPos.y) / m_fMaxAimingY, -1, 1), 0);
		// Steering counts only when the mode's influence is above zero; a held button counts even
		// without any drag.
		m_bInfluenceIndicatorVisible = m_fInfluence > 0 && (Input.GetMouseButton(0) == true || vInfluence.magnitude > 0);
		m_bShotInfluenced = m_bShotInfluenced || m_bInfluenceIndicatorVisible;

		// Wind plus gravity, with steering turned into world space by the camera's rotation and
		// scaled by m_fInfluence; wind (0, 0, 5) and gravity 9.8 over a 0.02 second frame add (0,
		// -0.196, 0.1) to the velocity, which moves the position afterwards.
		Vector3 vAcceleration = m_vWind + new Vector3(0, -m_fGravity, 0);
		if (m_bInfluenceIndicatorVisible == true)
			vAcceleration += m_Camera.transform.rotation * vInfluence * m_fInfluence;
		m_vShotVelocity += vAcceleration * Time.deltaTime;
		Vector3 vNext = m_vShotPos + m_vShotVelocity * Time.deltaTime;
		m_fShotTime += Time.deltaTime;

		RaycastHit hit;
		// The segment from the last position to the next is linecast, so a fast shot can't step
		// over a thin collider in one frame, and the hit object's name names the part. Below y 0
		// or past 3 seconds the shot ends at the next point with no part.
		if (Physics.Linecast(m_vShotPos, vNext, out hit) == true)
			EndShot(hit.point, hit.collider.gameObject.name);
		else if (vNext.y < 0 || m_fShotTime > 3)
			EndShot(vNext, null);
		m_vShotPos = vNext;
	}

	/// <summary>
	/// Judges where the shot ended: a grenade blasts the zombie within its reach, a bullet or an
	/// arrow kills with the head and hits with another part (in Body Parts only the one
	/// indicated); the rest misses. Then the mode's rules apply and the post-shot sequence runs.
	/// </summary>
	public virtual void EndShot(Vector3 vPoint, string szPart)
	{
		// ShotDone comes first so Update stops stepping the flight.
		SetState(State_ShotDone);
		m_bInfluenceIndicatorVisible = false;
		// IndexOf gives -1 for a null or unlisted name, such as Head or the ground.
		int iPart = System.Array.IndexOf(BodyPartNames, szPart);

		if (m_Weapon == m_Grenade)
		{
			PunchCameraPositionExplosion();
			// A grenade ignores part names: only its distance to the zombie's origin, height
			// included, decides.
			m_bZombieKilled = Vector3.Distance(vPoint, m_Zombie.transform.position) <= GrenadeBlastRadius;
		}
		else if (szPart == "Head")
		{
			m_bZombieKilled = true;
			m_PlayerInfo.m_iTotalHeadshots++;
			if (m_bShotInfluenced == false)
				m_PlayerInfo.m_iTotalHeadshotsNoInfluence++;
			// Far headshots count by the spawn distance, not by where the shot flew.
			if (m_fSpawnDistance >= ZGAchievement.HeadShotsFarDistance)
				m_PlayerInfo.m_iFarHeadshots++;
		}
		else if (iPart >= 0 && (m_iMode != Mode_BodyParts || iPart == m_iTargetBodyPart))
		{
			// Part 3 sets the left leg flag, and flags already set stay set.
			m_bHitTorso = m_bHitTorso || iPart == 0;
			m_bHitLeftArm = m_bHitLeftArm || iPart == 1;
			m_bHitRightArm = m_bHitRightArm || iPart == 2;
			m_bHitLeftLeg = m_bHitLeftLeg || iPart == 3;
			m_bHitRightLeg = m_bHitRightLeg || iPart == 4;
			if (m_iMode == Mode_BodyParts)
			{
				// The zombie falls once all its parts are hit.
				m_bZombieHit = true;
				// Only the fifth distinct part kills; a hit on a part already hit still counts in
				// the tallies.
				m_bZombieKilled = m_bHitTorso && m_bHitLeftArm && m_bHitRightArm && m_bHitLeftLeg && m_bHitRightLeg;
				m_iBodyParts++;
				m_iBodyPartsInARow++;
				m_PlayerInfo.m_iTotalBodyParts++;
				m_PlayerInfo.m_iBestBodyPartsInARow = Mathf.Max(m_PlayerInfo.m_iBestBodyPartsInARow, m_iBodyPartsInARow);
			}
		}

		// A kill comes first, a Body Parts hit that doesn't kill is neither, and anything else is
		// a miss.
		if (m_bZombieKilled == true)
			OnZombieKilled();
		else if (m_bZombieHit == false)
		{
			// A miss ends the streak of parts and spoils the bonus reward for this zombie.
			m_bMissedAShot = true;
			m_iBodyPartsInARow = 0;
			// The other modes count down their misses allowed; Eagle Eye allows none.
			if (m_iMode != Mode_Progression && m_iMode != Mode_LimitedAmmo && m_iMode != Mode_Grenade)
				m_iAmmo--;
		}

		// Checked after every shot in Limited Ammo while the achievement is still open, once the
		// bullets held reach its count.
		if (m_iMode == Mode_LimitedAmmo && m_iAmmo >= ZGAchievement.AccumulateBulletsLimitedAmmoCount && Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[ZGAchievement.AccumulateBulletsLimitedAmmo]) == false)
			CompleteAchievement(ZGAchievement.AccumulateBulletsLimitedAmmo);
		// The bests and achievements are settled as soon as the run is over, before the after-shot
		// sequence starts.
		if (IsModeDone() == true)
			EndRun();
		UpdateCountLabels();
		// The after-shot sequence runs as a coroutine; EndShot doesn't wait for it.
		StartCoroutine(AfterShot());
	}

	/// <summary>
	/// A kill counts for the run and earns what the mode's hint says: the next level in
	/// Progression (whose spawn is then rolled anew), ammunition in Limited Ammo and Grenade, a
	/// stronger wind in Hurricane.
	/// </summary>
	public virtual void OnZombieKilled()
	{
		m_iZombies++;
		// In Limited Ammo a kill with no miss at that zombie adds 3 bullets, otherwise 2; Grenade
		// adds 2 or 1 grenades in the same way.
		if (m_iMode == Mode_Progression)
		{
			m_bWasLimitedAmmoUnlocked = IsGameModeUnlocked(Mode_LimitedAmmo);
			m_bWasBodyPartsUnlocked = IsGameModeUnlocked(Mode_BodyParts);
			m_bWasInfluenceUnlocked = IsGameModeUnlocked(Mode_Influence);
			m_bWasHardcoreUnlocked = IsGameModeUnlocked(Mode_Hardcore);
			m_bWasHeadshotsUnlocked = IsGameModeUnlocked(Mode_HeadShots);
			m_bWasGrenadeUnlocked = IsGameModeUnlocked(Mode_Grenade);
			// Passing a level clears the retry values, so the next search rolls a new spawn.
			m_PlayerInfo.m_iProgressionLevel++;
			m_PlayerInfo.m_bHasPreviousSpawnParams = false;
		}
		else if (m_iMode == Mode_LimitedAmmo)
			m_iAmmo += m_bMissedAShot == false ? BulletsPerKillPlus : BulletsPerKill;
		else if (m_iMode == Mode_Grenade)
			m_iAmmo += m_bMissedAShot == false ? GrenadesPerKillPlus : GrenadesPerKill;
		else if (m_iMode == Mode_Influence)
			m_iInfluenceLevel++;
	}

	/// <summary>
	/// The run's result becomes the mode's best when it beats it.
	/// </summary>
	public virtual void EndRun()
	{
		// Progression and Grenade record no best here, and Body Parts records parts hit rather
		// than kills.
		if (m_iMode == Mode_LimitedAmmo)
			m_PlayerInfo.m_iBestLimitedAmmo = Mathf.Max(m_PlayerInfo.m_iBestLimitedAmmo, m_iZombies);
		else if (m_iMode == Mode_BodyParts)
			m_PlayerInfo.m_iBestBodyParts = Mathf.Max(m_PlayerInfo.m_iBestBodyParts, m_iBodyParts);
		else if (m_iMode == Mode_Influence)
			m_PlayerInfo.m_iBestInfluence = Mathf.Max(m_PlayerInfo.m_iBestInfluence, m_iZombies);
		else if (m_iMode == Mode_Hardcore)
			m_PlayerInfo.m_iBestHardcore = Mathf.Max(m_PlayerInfo.m_iBestHardcore, m_iZombies);
		else if (m_iMode == Mode_HeadShots)
			m_PlayerInfo.m_iBestHeadshots = Mathf.Max(m_PlayerInfo.m_iBestHeadshots, m_iZombies);
		CheckAchievements();
	}

	/// <summary>
	/// A new AfterShotGenerator is built around this game on each call, and its sequence is what
	/// runs.
	/// </summary>
	public virtual IEnumerator AfterShot()
	{
		return new AfterShotGenerator(this).GetEnumerator();
	}

	/// <summary>
	/// Each main menu button pairs a mode with the hint of the same number.
	/// </summary>
	public virtual void OnMainMenuProgression() { OnMainMenuMode(Mode_Progression, Hint_Progression); }
	public virtual void OnMainMenuLimitedAmmo() { OnMainMenuMode(Mode_LimitedAmmo, Hint_LimitedAmmo); }
	public virtual void OnMainMenuBodyParts() { OnMainMenuMode(Mode_BodyParts, Hint_BodyParts); }
	public virtual void OnMainMenuInfluence() { OnMainMenuMode(Mode_Influence, Hint_Influence); }
	public virtual void OnMainMenuHardcore() { OnMainMenuMode(Mode_Hardcore, Hint_Hardcore); }
	public virtual void OnMainMenuHeadShots() { OnMainMenuMode(Mode_HeadShots, Hint_Headshots); }
	public virtual void OnMainMenuGrenade() { OnMainMenuMode(Mode_Grenade, Hint_Grenade); }

	/// <summary>
	/// Progression is always open; a locked mode only answers with the error sound.
	/// </summary>
	public virtual void OnMainMenuMode(int iMode, int iHint)
	{
		// A locked mode shows no hint at all.
		if (iMode != Mode_Progression && IsGameModeUnlocked(iMode) == false)
		{
			PlaySFXSound(m_ErrorSound);
			return;
		}
		ShowHint(iHint);
	}

	/// <summary>
	/// Runs WatchEndingGenerator's sequence as a coroutine.
	/// </summary>
	public virtual void OnMainMenuWatchEnding()
	{
		StartCoroutine(new WatchEndingGenerator(this).GetEnumerator());
	}

	public virtual void OnProgression()
	{
		// A started progression asks for confirmation first; at level 0 it starts at once.
		if (m_PlayerInfo.m_iProgressionLevel > 0)
			ShowConfirmation(Confirmation_NewProgression);
		else
			StartProgressionMode();
	}

	public virtual void StartProgressionMode() { StartMode(Mode_Progression); }
	public virtual void OnLimitedAmmo() { StartMode(Mode_LimitedAmmo); }
	public virtual void OnBodyParts() { StartMode(Mode_BodyParts); }
	public virtual void OnInfluence() { StartMode(Mode_Influence); }
	public virtual void OnHardcore() { StartMode(Mode_Hardcore); }
	public virtual void OnHeadShots() { StartMode(Mode_HeadShots); }
	public virtual void OnGrenade() { StartMode(Mode_Grenade); }

	/// <summary>
	/// A run of a mode: its weapon, its ranges and fresh counters, then the first search. The
	/// ammo counts bullets, grenades or the misses still allowed, as the mode's hint says.
	/// </summary>
	public virtual void StartMode(int iMode)
	{
		m_iMode = iMode;
		// Grenade mode takes the grenade; any other mode keeps the bow when it is held and
		// otherwise takes the rifle, so a grenade left from before becomes the rifle.
		SetWeapon(iMode == Mode_Grenade ? m_Grenade : m_Weapon == m_Bow ? m_Bow : m_Rifle);
		// The parameters follow the weapon just chosen; the grenade's set ignores the mode.
		SetGameplayParams(m_Weapon == m_Grenade ? m_GameplayParamsGrenade : m_Weapon == m_Bow ? m_GameplayParamsBow[iMode] : m_GameplayParams[iMode]);
		UpdateWeaponIndicator();

		m_iZombies = 0;
		// Starting ammo by mode number: Progression and Headshots start at 0, and Body Parts
		// starts with 3 misses allowed.
		m_iAmmo = new int[] { 0, LimitedAmmoModeBullets, BodyPartsModeBullets, InfluenceModeBullets, HardcoreModeBullets, 0, GrenadeModeGrenades }[iMode];
		m_iInfluenceLevel = 0;
		m_iBodyParts = 0;
		m_iBodyPartsInARow = 0;
		m_bFirstGameModeZombie = true;
		m_bFirstBodyPartsHit = true;
		m_bForceSearchVoice = true;

		// Hurricane's wind blows for the whole run; leaving the run fades it out.
		if (iMode == Mode_Influence)
		{
			m_WindSound.volume = 1;
			m_WindSound.Play();
		}

		// HideSheet reads m_iState on its first line, which runs before the SetState below; from
		// the hint or confirmation sheet it then only slides the sheet away.
		if (m_Sheet.active == true)
			StartCoroutine(HideSheet());
		SetState(State_Searching);
	}

	/// <summary>
	/// Copies one parameter set into the fields the search and the flight read; it must run again
	/// whenever the weapon changes, as StartSearchZombie does around grenade levels.
	/// </summary>
	public virtual void SetGameplayParams(ZGGameplayParams gameplayParams)
	{
		m_fMinSpawnDistance = gameplayParams.m_fMinSpawnDistance;
		m_fMaxSpawnDistance = gameplayParams.m_fMaxSpawnDistance;
		m_fMinWindStrength = gameplayParams.m_fMinWindStrength;
		m_fMaxWindStrength = gameplayParams.m_fMaxWindStrength;
		m_fMinVaryingWindAngleSpeed = gameplayParams.m_fMinVaryingWindAngleSpeed;
		m_fMaxVaryingWindAngleSpeed = gameplayParams.m_fMaxVaryingWindAngleSpeed;
		m_fMinVaryingWindStrengthSpeed = gameplayParams.m_fMinVaryingWindStrengthSpeed;
		m_fMaxVaryingWindStrengthSpeed = gameplayParams.m_fMaxVaryingWindStrengthSpeed;
		m_fGravity = gameplayParams.m_fGravity;
		m_fInfluence = gameplayParams.m_fInfluence;
	}

	/// <summary>
	/// Searching starts the search for a zombie; each state before it shows its sheet in place of
	/// the one shown.
	/// </summary>
	public virtual void SetState(int iState)
	{
		// Both sheet and play states pass through here, so m_iPreviousState can be a play state.
		m_iPreviousState = m_iState;
		m_iState = iState;

		// The search starts before the return below, and from Searching up the shown sheet is left
		// alone.
		if (iState == State_Searching)
			StartCoroutine(StartSearchZombie());
		if (iState >= State_Searching)
			return;

		if (m_Sheet != null)
			m_Sheet.SetActiveRecursively(false);
		// States 0 to 7 index this array, which must keep the same order as the state numbers.
		m_Sheet = new GameObject[] { m_SheetMainMenu, m_SheetHint, m_SheetConfirmation, m_SheetInGameMenu, m_SheetResults, m_SheetAchievements, m_SheetHighscores, m_SheetRate }[iState];

		if (iState == State_Achievements)
		{
			var szList = "";
			// One line per achievement, marked [X] when completed, with its hint text.
			for (var i = 0; i < ZGAchievement.Max; i++)
				szList += (Boo.Lang.Runtime.RuntimeServices.ToBool(m_PlayerInfo.m_completedAchievements[i]) ? "[X] " : "[ ] ") + ZGAchievement.m_Hints[i] + "\n";
			((SpriteText)m_SheetAchievements.transform.Find("List").GetComponent(typeof(SpriteText))).Text = szList;
		}
		else if (iState == State_Results)
			((SpriteText)m_SheetResults.transform.Find("Result").GetComponent(typeof(SpriteText))).Text = "Zombies: " + m_iZombies;
		else if (iState == State_Highscores)
		{
			// Opened after posting, the sheet shows the posted mode; otherwise the mode played.
			if (m_bDirectOnlineScore == false)
				m_iHighscoreMode = m_iMode;
			m_bDirectOnlineScore = false;
			// The list is filled before ShowSheet slides the sheet in.
			ShowHighscores();
		}
		ShowSheet();
		// PostScore shows the message when it has one; a posted score is not offered again.
		if (iState == State_Results)
		{
			// The message field is hidden each time the results show.
			m_SheetResults.transform.Find("Message").gameObject.SetActiveRecursively(false);
			m_SheetResults.transform.Find("Name").gameObject.SetActiveRecursively(!m_bScorePosted);
			m_SheetResults.transform.Find("ButtonPostScore").gameObject.SetActiveRecursively(!m_bScorePosted);
		}
	}

	/// <summary>
	/// Lists the local or the online table of m_iHighscoreMode; the online one once the server
	/// has answered.
	/// </summary>
	public virtual void ShowHighscores()
	{
		((SpriteText)m_SheetHighscores.transform.Find("Title").GetComponent(typeof(SpriteText))).Text = m_bHighscoreModeLocal ? "Local Highscores" : "Online Highscores";
		var szList = "";
		if (m_bHighscoreModeLocal)
		{
			// A null result lists nothing.
			var aScores = GetLocalScores(m_iHighscoreMode);
			for (var i = 0; aScores != null && i < aScores.length; i++)
				szList += (i + 1) + ". " + aScores[i] + "\n";
		}
		else
		{
			// The list reads Loading... until ShowOnlineScores fills it.
			szList = "Loading...";
			StartCoroutine(ShowOnlineScores());
		}
		((SpriteText)m_SheetHighscores.transform.Find("List").GetComponent(typeof(SpriteText))).Text = szList;
	}

	/// <summary>
	/// Lists one score per non-empty line from the server, numbered from 1 with tabs shown as
	/// spaces; "name\t12" becomes "1. name 12".
	/// </summary>
	public virtual IEnumerator ShowOnlineScores()
	{
		var www = m_HSController.getScores(m_iHighscoreMode);
		yield return www;

		// The player may have switched back to the local table meanwhile.
		if (m_bHighscoreModeLocal == true)
			yield break;
		var szList = "";
		if (string.IsNullOrEmpty(www.error) == false)
			szList = "There was an error reading the scores from the server.";
		else
		{
			var aLines = www.text.Split('\n', System.StringSplitOptions.RemoveEmptyEntries);
			for (var i = 0; i < aLines.Length; i++)
				szList += (i + 1) + ". " + aLines[i].Replace('\t', ' ') + "\n";
		}
		((SpriteText)m_SheetHighscores.transform.Find("List").GetComponent(typeof(SpriteText))).Text = szList;
	}

	/// <summary>
	/// With bHideSheet the sheet shown slides away first.
	/// </summary>
	public virtual IEnumerator SetState(int iState, bool bHideSheet)
	{
		// With no sheet active the state changes at once; m_Sheet itself must not be null here.
		if (bHideSheet == true && m_Sheet.active == true)
		{
			iTween.MoveTo(m_Sheet, iTween.Hash("y", -20, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
			yield return new WaitForSeconds(0.5f);
		}
		SetState(iState);
	}

	/// <summary>
	/// Returns to the state before this sheet, such as Results or the in-game menu.
	/// </summary>
	public virtual void OnAchievementsBack()
	{
		StartCoroutine(SetState(m_iPreviousState, true));
	}

	public virtual void OnHighscoresBack()
	{
		StartCoroutine(SetState(m_iPreviousState, true));
	}

	/// <summary>
	/// Flips local and online and redraws; an online fetch still in flight drops its answer if the
	/// player has gone back to local.
	/// </summary>
	public virtual void OnHighscoresSwitch()
	{
		m_bHighscoreModeLocal = !m_bHighscoreModeLocal;
		ShowHighscores();
	}

	/// <summary>
	/// Slides the sheet away, then play goes on from where it showed: the in-game menu back to
	/// aiming, the rate prompt to the next zombie, the results to a new run of the mode.
	/// </summary>
	public virtual IEnumerator HideSheet()
	{
		// The state is read before the half-second slide, so the branch below follows the sheet
		// that was shown even if the state changes meanwhile.
		var iState = m_iState;
		PlayPaperSound();
		iTween.MoveTo(m_Sheet, iTween.Hash("y", -20, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(0.5f);
		m_Sheet.SetActiveRecursively(false);

		if (iState == State_InGameMenu)
		{
			m_Weapon.SetState(ZGWeapon.State_Draw);
			SetState(State_Aiming);
			ShowHud(true);
		}
		else if (iState == State_Rate)
			SetState(State_Searching);
		else if (iState == State_Results)
			StartMode(m_iMode);
	}

	/// <summary>
	/// The HUD buttons come back to the places they had at the start, as the in-game menu slides
	/// them away.
	/// </summary>
	public virtual void ShowHud(bool bShow)
	{
		// The order matches m_vHudPositions from Start.
		GameObject[] hud = { m_ButtonMenu, m_ButtonSwitchWeapon, m_WeaponIndicator };
		for (var i = 0; i < hud.Length; i++)
		{
			hud[i].SetActiveRecursively(bShow);
			if (bShow == true)
				iTween.MoveTo(hud[i], iTween.Hash("position", m_vHudPositions[i], "time", 0.25f, "easetype", iTween.EaseType.easeOutQuad));
		}
		// The crosshair and both count labels only turn on and off; they don't slide.
		m_Crosshair.SetActiveRecursively(bShow);
		m_ZombiesText.gameObject.SetActiveRecursively(bShow);
		m_AmmoText.gameObject.SetActiveRecursively(bShow);
	}

	public virtual void UpdateCountLabels()
	{
		m_ZombiesText.Text = "Zombies: " + m_iZombies;
		// The level shows one-based and capped: level 0 shows Difficulty 1/100, and level 100 or
		// more shows 100/100.
		if (m_iMode == Mode_Progression)
			m_AmmoText.Text = "Difficulty " + (Mathf.Min(m_PlayerInfo.m_iProgressionLevel, NbProgressionLevels - 1) + 1) + "/" + NbProgressionLevels;
		else if (m_iMode == Mode_LimitedAmmo)
			m_AmmoText.Text = "Bullets: " + m_iAmmo;
		else if (m_iMode == Mode_Grenade)
			m_AmmoText.Text = "Grenades: " + m_iAmmo;
		else
			m_AmmoText.Text = "Misses allowed: " + m_iAmmo;
	}

	public virtual void SetWeapon(ZGWeapon weapon)
	{
		// Only a change holsters the old weapon; the new one isn't drawn, and the indicator and
		// parameters aren't updated here.
		if (m_Weapon != null && m_Weapon != weapon)
			m_Weapon.SetState(ZGWeapon.State_Holstered);
		m_Weapon = weapon;
	}

	/// <summary>
	/// The indicator's frames are the rifle, the bow and the grenade.
	/// </summary>
	public virtual void UpdateWeaponIndicator()
	{
		// Any weapon other than the rifle and the bow shows frame 2.
		SetSpriteFrame(m_WeaponIndicator, m_Weapon == m_Rifle ? 0 : m_Weapon == m_Bow ? 1 : 2);
	}

	public virtual GameObject LoadZombie(int iIndex)
	{
		// Each call makes a new instance; UnloadLastZombie destroys the previous one.
		return (GameObject)Instantiate(m_ZombiePrefabs[iIndex]);
	}

	public virtual void UnloadLastZombie()
	{
		// With no previous zombie only the field is cleared.
		if (m_LastZombie != null)
			Destroy(m_LastZombie);
		m_LastZombie = null;
	}

	public virtual bool IsZombieMale(GameObject zombie)
	{
		// Instantiate keeps the prefab's name and adds a (Clone) suffix, so Female in the prefab
		// name marks the instance.
		return zombie.name.IndexOf("Female") < 0;
	}

	public virtual void GoToNextBodyPart()
	{
		m_iTargetBodyPart = (int)m_Targets.GetRandomValue();
		// The message waits in the queue if another is on screen.
		ShowMessageBox("Hit the " + BodyPartNames[m_iTargetBodyPart] + "!");
	}

	/// <summary>
	/// Limited Ammo and Grenade end with nothing left to shoot, the other modes past their misses
	/// allowed; Progression ends when its last level is passed and the ending was not yet seen.
	/// </summary>
	public virtual bool IsModeDone()
	{
		if (m_iMode == Mode_Progression)
			return m_PlayerInfo.m_iProgressionLevel >= NbProgressionLevels && m_PlayerInfo.m_bSeenEnding == false;
		if (m_iMode == Mode_LimitedAmmo || m_iMode == Mode_Grenade)
			return m_iAmmo <= 0;
		// Misses allowed can reach 0 and play goes on; the next miss makes it -1 and ends the run.
		// Body Parts starts with 3, so the fourth miss ends it.
		return m_iAmmo < 0;
	}

	public virtual void CompleteAchievement(int iAchievement)
	{
		// The achievement is saved at once, not at the end of the run.
		m_PlayerInfo.m_completedAchievements[iAchievement] = true;
		SavePlayerInfo();
		ShowMessageBox("Achievement Unlocked!\n" + ZGAchievement.m_Hints[iAchievement]);
	}

	public virtual void SavePlayerInfo()
	{
		m_PlayerInfo.Save();
	}

	/// <summary>
	/// Messages asked for while one shows wait their turn.
	/// </summary>
	public virtual void ShowMessageBox(string szMessage)
	{
		m_Messages.Enqueue(szMessage);
		// A later message only joins the queue that DoMessageBoxes is already working through.
		if (m_Messages.Count == 1)
			StartCoroutine(DoMessageBoxes());
	}

	public virtual IEnumerator DoMessageBoxes()
	{
		while (m_Messages.Count > 0)
		{
			// Each message shows for 2 seconds and leaves the queue only afterwards, so the count
			// stays at least 1 while one is on screen.
			m_MessageBox.Text = m_Messages.Peek();
			m_MessageBox.gameObject.SetActiveRecursively(true);
			PlaySFXSound(m_MessageBoxSound);
			yield return new WaitForSeconds(2);
			m_MessageBox.gameObject.SetActiveRecursively(false);
			m_Messages.Dequeue();
		}
	}

	public virtual void PlaySFXSound(AudioClip clip)
	{
		m_SFXSoundSource.PlayOneShot(clip);
	}

	public virtual void PlaySFXSound(AudioClip[] clips)
	{
		// One clip is picked at random from the array.
		PlaySFXSound(clips[Maths.RandomInt(clips.Length)]);
	}

	public virtual AudioClip PlayVoiceSound(AudioClip[] clips)
	{
		// The chosen clip is left on the source, so StartSearchZombie can read its length and play
		// time.
		m_VoiceSoundSource.clip = clips[Maths.RandomInt(clips.Length)];
		m_VoiceSoundSource.Play();
		return m_VoiceSoundSource.clip;
	}

	public virtual void PunchButton(GameObject button)
	{
		// A small upward punch of 0.2 over half a second.
		iTween.PunchPosition(button, iTween.Hash("amount", new Vector3(0, 0.2f, 0), "time", 0.5f));
	}

	public virtual void ToggleMusic()
	{
		// Each toggle saves at once; the change is heard only after UpdateInGameMenuOptions
		// applies it.
		m_PlayerInfo.m_bMusicOn = !m_PlayerInfo.m_bMusicOn;
		SavePlayerInfo();
	}

	public virtual void ToggleSound()
	{
		m_PlayerInfo.m_bSoundOn = !m_PlayerInfo.m_bSoundOn;
		SavePlayerInfo();
	}

	public virtual void ToggleVoices()
	{
		m_PlayerInfo.m_bVoicesOn = !m_PlayerInfo.m_bVoicesOn;
		SavePlayerInfo();
	}

	/// <summary>
	/// Shows each switch On or Off on its button and applies it to its sounds.
	/// </summary>
	public virtual void UpdateInGameMenuOptions()
	{
		((SpriteText)m_SheetInGameMenu.transform.Find("ButtonMusic").GetComponent(typeof(SpriteText))).Text = "Music: " + (m_PlayerInfo.m_bMusicOn ? "On" : "Off");
		((SpriteText)m_SheetInGameMenu.transform.Find("ButtonSounds").GetComponent(typeof(SpriteText))).Text = "Sounds: " + (m_PlayerInfo.m_bSoundOn ? "On" : "Off");
		((SpriteText)m_SheetInGameMenu.transform.Find("ButtonVoices").GetComponent(typeof(SpriteText))).Text = "Voices: " + (m_PlayerInfo.m_bVoicesOn ? "On" : "Off");
		// Each source is muted by its switch, and the wind follows the sound switch, not a switch
		// of its own.
		m_MusicSoundSource.mute = !m_PlayerInfo.m_bMusicOn;
		m_SFXSoundSource.mute = !m_PlayerInfo.m_bSoundOn;
		m_WindSound.mute = !m_PlayerInfo.m_bSoundOn;
		m_VoiceSoundSource.mute = !m_PlayerInfo.m_bVoicesOn;
	}
}
