/*
 * Builds each scene's objects in code. Register maps scene names to builder methods, and each
 * builder first clears the button table. Builders create objects with Make, Label and Button, put
 * them into the scripts' public fields, and hide panels and prefabs by deactivating them. The
 * button table lets Press refuse a handler whose button is currently inactive, while a handler
 * with no registered button is always sent. Type and PathOf serve the host's type and show
 * commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The scene builders: each makes a scene's objects and sets its scripts' fields as the editor
/// would, with blank placeholders for art and sound.
/// </summary>
public static class Scenes
{
	// The button that sends each handler; a press reaches the scene only while it shows.
	public static Dictionary<string, GameObject> Buttons = new Dictionary<string, GameObject>();

	public static void Register()
	{
		// The keys are the scene names, such as the command-line default ChartboostIntro; a name
		// not listed here gets no builder from this method.
		var builders = new Dictionary<string, Action> { ["ChartboostIntro"] = ChartboostIntro, ["CALSAVOIntro"] = CALSAVOIntro, ["Disclaimer"] = Disclaimer, ["Game"] = Game, ["ChartboostOutro"] = ChartboostOutro };
		foreach (var builder in builders)
			Engine.Scenes[builder.Key] = () =>
			{
				// Clearing first drops the previous scene's buttons, so a button from a scene that
				// is gone cannot block a press; foreach gives each lambda its own builder
				// variable, so every name runs its own builder.
				Buttons.Clear();
				builder.Value();
			};
	}

	public static bool Press(string szHandler)
	{
		// A press is refused only when the handler has a button and that button is inactive, e.g.
		// OnHintOK while SheetHint is hidden; a handler with no registered button always goes out.
		if (Buttons.TryGetValue(szHandler, out var button) && !button.active)
			return false;
		Engine.SendToAll(szHandler);
		return true;
	}

	public static GameObject Button(string szName, string szHandler, Transform parent = null)
	{
		// A button is a label whose text is its own name, so show prints e.g. SheetHint/ButtonOk:
		// "ButtonOk".
		var button = Label(szName, szName, parent).gameObject;
		// A later button with the same handler replaces the earlier entry, so only the last one
		// decides whether a press is allowed.
		Buttons[szHandler] = button;
		return button;
	}

	public static GameObject Make(string szName, Transform parent = null)
	{
		var go = new GameObject(szName);
		// A null parent leaves the object at the root, where PathOf prints just its name.
		go.transform.parent = parent;
		return go;
	}

	public static SpriteText Label(string szName, string szText, Transform parent = null)
	{
		var go = Make(szName, parent);
		// The renderer gives the label a material, whose alpha show reports when it is not 1.
		go.AddComponent<Renderer>();
		var label = go.AddComponent<SpriteText>();
		label.Text = szText;
		return label;
	}

	public static Camera MainCamera()
	{
		var go = Make("Main Camera");
		// Camera.main finds cameras by this tag on an active object, so a scene that skips this
		// call has no main camera.
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	public static string PathOf(Transform t)
	{
		// Recurses up to the root, e.g. the name field's label prints as
		// SheetResults/Name/control_text.
		return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
	}

	public static void Type(string szText)
	{
		// Every active text field gets the same text; inactive ones, like the name field while
		// SheetResults is hidden, are left unchanged.
		foreach (var field in Engine.Objects.Where(go => go.active).Select(go => go.GetComponent<UITextField>()).Where(f => f != null))
			field.Text = szText;
	}

	static void ChartboostIntro()
	{
		// This scene has only the script, with fixed ID and signature strings; it gets no camera
		// and no buttons.
		var intro = Make("ChartboostIntro").AddComponent<ChartboostIntro>();
		intro.appID = "app-id";
		intro.appSignature = "app-signature";
		intro.appIDQuatanex = "quatanex-app-id";
		intro.appSignatureQuatanex = "quatanex-app-signature";
		intro.appIDSuperZombieHunter = "superzombiehunter-app-id";
		intro.appSignatureSuperZombieHunter = "superzombiehunter-app-signature";
	}

	/// <summary>
	/// The logo's parts are children of its animator, the eye's parts children of the eye's,
	/// named as the animations' tracks name them.
	/// </summary>
	static void CALSAVOIntro()
	{
		MainCamera();
		var logo = Make("CALSAVOIntro");
		// The clip is 12 seconds long, so the source counts as playing for 12 seconds after Play
		// unless it loops.
		logo.AddComponent<AudioSource>().clip = new AudioClip("calsavo_intro", 12);
		// Parts 9 to 11 are left out here because they belong to the eye and are made under it
		// below.
		foreach (var i in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 12, 13 })
			Make("calsavo_intro_" + i, logo.transform).AddComponent<Renderer>();
		var eye = Make("Eye", logo.transform);
		foreach (var i in new[] { 9, 10, 11 })
			Make("calsavo_intro_" + i, eye.transform).AddComponent<Renderer>();
		eye.AddComponent<CALSAVOIntroEye>();
		// The skip button is a root object, not a child of the logo; a press of OnSkip reaches the
		// scene only while it is active.
		logo.AddComponent<CALSAVOIntroMain>().m_Button = Button("ButtonSkip", "OnSkip");
	}

	static void Disclaimer()
	{
		MainCamera();
		var disclaimer = Make("Disclaimer").AddComponent<Disclaimer>();
		// The text and loading labels are plain labels; only the two skip buttons enter the button
		// table.
		disclaimer.m_Text = Label("Text", "(disclaimer text)");
		disclaimer.m_SkipDisclaimerButton = Button("ButtonSkipDisclaimer", "OnSkipDisclaimer");
		disclaimer.m_SkipIntroButton = Button("ButtonSkipIntro", "OnSkipIntro");
		disclaimer.m_LoadingLabel = Label("LoadingLabel", "Loading...").gameObject;
	}

	static void ChartboostOutro()
	{
		Make("ChartboostOutro").AddComponent<ChartboostOutro>();
	}

	static AudioClip[] Clips(string szName, int iCount, float fLength)
	{
		// Names count from 1, e.g. Clips("paper", 2, 0.5f) gives paper_1 and paper_2, each half a
		// second long.
		return Enumerable.Range(1, iCount).Select(i => new AudioClip(szName + "_" + i, fLength)).ToArray();
	}

	static AudioSource Source(string szName, Transform parent)
	{
		return Make(szName, parent).AddComponent<AudioSource>();
	}

	/// <summary>
	/// A sheet's parts are labels, "Name=Handler" for a button; the sheet starts hidden.
	/// </summary>
	static GameObject Sheet(string szName, params string[] parts)
	{
		var sheet = Make(szName);
		// Splitting on '=' gives one item for a plain label and two for a button, e.g.
		// "ButtonOk=OnHintOK" makes ButtonOk sending OnHintOK.
		foreach (var szPart in parts.Select(p => p.Split('=')))
		{
			if (szPart.Length > 1)
				Button(szPart[0], szPart[1], sheet.transform);
			else
				Label(szPart[0], "", sheet.transform);
		}
		// Hiding after all parts exist deactivates every child too; the buttons stay in the table,
		// so their presses are refused until the sheet is shown.
		sheet.SetActiveRecursively(false);
		return sheet;
	}

	static ZGGameplayParams Params(float fMinDistance, float fMaxDistance, float fMaxWind, float fGravity = 9.81f, float fInfluence = 20)
	{
		// Only spawn distances, wind strength, gravity and influence vary; the four wind speed
		// bounds are the same everywhere. E.g. Params(15, 40, 5) gives spawn distances 15 to 40,
		// wind up to 5, gravity 9.81 and influence 20.
		return new ZGGameplayParams { m_fMinSpawnDistance = fMinDistance, m_fMaxSpawnDistance = fMaxDistance, m_fMaxWindStrength = fMaxWind, m_fMinVaryingWindAngleSpeed = 0.02f, m_fMaxVaryingWindAngleSpeed = 0.1f, m_fMinVaryingWindStrengthSpeed = 0.02f, m_fMaxVaryingWindStrengthSpeed = 0.1f, m_fGravity = fGravity, m_fInfluence = fInfluence };
	}

	/// <summary>
	/// A blank zombie prefab: its parts are spheres where a standing body has them, facing +Z.
	/// </summary>
	static GameObject Zombie(string szName)
	{
		var zombie = Make(szName);
		// Each tuple is a part name, x, height and sphere radius; e.g. the head sits 1.75 up with
		// radius 0.15, and the arms 0.4 to either side.
		var parts = new (string, float, float, float)[] { ("Head", 0, 1.75f, 0.15f), ("Torso", 0, 1.2f, 0.25f), ("LeftArm", -0.4f, 1.2f, 0.12f), ("RightArm", 0.4f, 1.2f, 0.12f), ("LeftLeg", -0.15f, 0.5f, 0.15f), ("RightLeg", 0.15f, 0.5f, 0.15f) };
		foreach (var (szPart, x, y, fRadius) in parts)
		{
			var part = Make(szPart, zombie.transform);
			part.transform.localPosition = new Vector3(x, y, 0);
			part.AddComponent<SphereCollider>().radius = fRadius;
		}
		// The prefab stays inactive, and Instantiate sets its copies active.
		zombie.SetActiveRecursively(false);
		return zombie;
	}

	static void Game()
	{
		var camera = MainCamera();
		// The 3D camera keeps the identity rotation, so it looks along +Z from two units above the
		// origin.
		camera.transform.position = new Vector3(0, 2, 0);
		var camera2D = Make("Camera2D").AddComponent<Camera>();
		camera2D.orthographic = true;
		// Orthographic with the default size of 5, this camera sees y from -5 to 5, so HUD items
		// placed at y -4.5 lie near the bottom edge.
		camera2D.transform.position = new Vector3(0, 0, -10);

		var go = Make("Game");
		var game = go.AddComponent<ZGGame>();
		game.m_Camera = camera;
		game.m_CameraBG = Make("CameraBG").AddComponent<Camera>();
		game.m_Camera2D = camera2D;
		game.m_ScreenPlacement = go.AddComponent<EZScreenPlacement>();
		game.m_ScreenPlacement.renderCamera = camera2D;
		game.m_HSController = go.AddComponent<HSController>();
		// If the variable is not set, the URL stays null.
		game.m_HSController.m_szServerURL = Environment.GetEnvironmentVariable("HIGHSCORES_URL");
		game.m_Player = Make("Player").transform;
		// The weapons are made in the order rifle, bow, grenade, which the speeds array and the
		// three fields set after the loop follow by index.
		var weapons = new[] { "Rifle", "Bow", "Grenade" }.Select(szWeapon => Make(szWeapon, game.m_Player).AddComponent<ZGWeapon>()).ToArray();
		var speeds = new[] { 800f, 100, 40 };
		for (var i = 0; i < weapons.Length; i++)
		{
			weapons[i].m_fSpeed = speeds[i];
			// Sound names come from the weapon names, e.g. rifle_fire.
			weapons[i].m_FireSound = new AudioClip(weapons[i].name.ToLower() + "_fire", 0.5f);
			// All three weapons start inactive; no weapon is chosen here.
			weapons[i].gameObject.active = false;
		}
		game.m_Rifle = weapons[0];
		game.m_Bow = weapons[1];
		game.m_Grenade = weapons[2];
		game.m_ZombiePrefabs = new[] { Zombie("ZombieMale"), Zombie("ZombieFemale") };
		// Survival has no influence; Hurricane has a high one and no gravity.
		game.m_GameplayParams = new[] { Params(50, 600, 20), Params(50, 400, 15), Params(30, 200, 10), Params(50, 300, 30, 0, 60), Params(50, 400, 15, 9.81f, 0), Params(50, 400, 15), Params(15, 40, 5) };
		// Both lists have seven entries read by index; the bow's list keeps the gravity and
		// influence of the same entries with shorter distances, and both end with the grenade's
		// values.
		game.m_GameplayParamsBow = new[] { Params(30, 150, 10), Params(30, 120, 8), Params(20, 80, 5), Params(30, 100, 15, 0, 60), Params(30, 120, 8, 9.81f, 0), Params(30, 120, 8), Params(15, 40, 5) };
		game.m_GameplayParamsGrenade = Params(15, 40, 5);

		game.m_MusicSoundSource = Source("Music", go.transform);
		game.m_MusicSoundSource.clip = new AudioClip("music", 120);
		game.m_MusicSoundSource.loop = game.m_MusicSoundSource.playOnAwake = true;
		game.m_SFXSoundSource = Source("SFX", go.transform);
		game.m_VoiceSoundSource = Source("Voice", go.transform);
		game.m_WindSound = Source("Wind", go.transform);
		game.m_WindSound.clip = new AudioClip("wind", 10);
		game.m_WindSound.loop = true;
		game.m_CamMoveSound = new AudioClip("cam_move", 0.5f);
		game.m_WindIndicatorSound = new AudioClip("wind_indicator", 0.5f);
		game.m_MessageBoxSound = new AudioClip("message_box", 0.5f);
		game.m_ErrorSound = new AudioClip("error", 0.5f);
		game.m_PaperSounds = Clips("paper", 2, 0.5f);
		game.m_WritingSounds = Clips("writing", 2, 0.5f);
		game.m_MaleZombieMoanSounds = Clips("male_moan", 2, 1);
		game.m_FemaleZombieMoanSounds = Clips("female_moan", 2, 1);
		game.m_NewZombieVoices = Clips("voice_new_zombie", 2, 1.5f);
		game.m_SearchVoices = Clips("voice_search", 2, 1.5f);
		game.m_HitVoices = Clips("voice_hit", 2, 1.5f);
		game.m_MissVoices = Clips("voice_miss", 2, 1.5f);
		game.m_GrenadeHitVoices = Clips("voice_grenade_hit", 2, 1.5f);
		game.m_GrenadeMissVoices = Clips("voice_grenade_miss", 2, 1.5f);
		game.m_BodyPartsHitVoices = Clips("voice_body_parts_hit", 2, 1.5f);
		game.m_BodyPartsMissVoices = Clips("voice_body_parts_miss", 2, 1.5f);
		game.m_DoneVoices = Clips("voice_done", 2, 1.5f);
		game.m_RetryVoices = Clips("voice_retry", 2, 1.5f);

		// Some buttons send handlers named differently: ButtonHurricane sends OnMainMenuInfluence,
		// ButtonSurvival OnMainMenuHardcore, ButtonEagleEye OnMainMenuHeadShots; the press command
		// takes the handler name.
		game.m_SheetMainMenu = Sheet("SheetMainMenu", "ButtonProgression=OnMainMenuProgression", "ButtonLimitedAmmo=OnMainMenuLimitedAmmo", "ButtonBodyParts=OnMainMenuBodyParts", "ButtonHurricane=OnMainMenuInfluence", "ButtonSurvival=OnMainMenuHardcore", "ButtonEagleEye=OnMainMenuHeadShots", "ButtonGrenade=OnMainMenuGrenade", "ButtonWatchEnding=OnMainMenuWatchEnding");
		game.m_SheetHint = Sheet("SheetHint", "Title", "Hint", "ButtonOk=OnHintOK");
		game.m_SheetConfirmation = Sheet("SheetConfirmation", "Message", "ButtonYes=OnConfirmationYes", "ButtonNo=OnConfirmationNo", "ButtonBack=OnConfirmationBack");
		game.m_SheetInGameMenu = Sheet("SheetInGameMenu", "ButtonResume=OnResume", "ButtonAbort=OnAbort", "ButtonAchievements=OnInGameMenuAchievements", "ButtonHighscores=OnInGameMenuHighscores", "ButtonMusic=OnInGameMenuMusic", "ButtonSounds=OnInGameMenuSounds", "ButtonVoices=OnInGameMenuVoices");
		game.m_SheetResults = Sheet("SheetResults", "Result", "Message", "ButtonRetry=OnResultsMenuRetry", "ButtonAbort=OnResultsMenuAbort", "ButtonAchievements=OnResultsMenuAchievements", "ButtonHighscores=OnResultsMenuHighscores", "ButtonPostScore=OnResultsMenuPostScore");
		var name = Make("Name", game.m_SheetResults.transform);
		name.AddComponent<UITextField>().spriteText = Label("control_text", "", name.transform);
		// Sheet has already hidden the results sheet, so it is hidden again to take the name field
		// and its label, added afterwards, with it.
		game.m_SheetResults.SetActiveRecursively(false);
		game.m_SheetAchievements = Sheet("SheetAchievements", "List", "ButtonBack=OnAchievementsBack");
		game.m_SheetHighscores = Sheet("SheetHighscores", "Title", "List", "ButtonBack=OnHighscoresBack", "ButtonSwitch=OnHighscoresSwitch");
		game.m_SheetRate = Sheet("SheetRate", "ButtonRate=OnRateRate", "ButtonIgnore=OnRateIgnore");

		game.m_ButtonMenu = Button("ButtonMenu", "OnMenu");
		// Positions are in the 2D camera's world units: the menu button sits at the bottom right
		// and the weapon switch at the bottom left.
		game.m_ButtonMenu.transform.position = new Vector3(6.5f, -4.5f, 0);
		game.m_ButtonSwitchWeapon = Button("ButtonSwitchWeapon", "OnSwitchWeapon");
		game.m_ButtonSwitchWeapon.transform.position = new Vector3(-6.5f, -4.5f, 0);
		game.m_WeaponIndicator = Label("WeaponIndicator", "", null).gameObject;
		game.m_WeaponIndicator.transform.position = new Vector3(-5, -4.5f, 0);
		game.m_Crosshair = Make("Crosshair");
		game.m_ZombiesText = Label("Zombies", "");
		game.m_AmmoText = Label("Ammo", "");
		game.m_DistanceLabel = Label("DistanceLabel", "Distance");
		game.m_DistanceText = Label("DistanceText", "");
		game.m_WindLabel = Label("WindLabel", "Wind");
		game.m_WindText = Label("WindText", "");
		game.m_WindIndicator = Make("WindIndicator").transform;
		Make("Arrow", game.m_WindIndicator);
		// The distance and wind readouts and the wind indicator, with its Arrow child, all start
		// hidden.
		foreach (var hudLabel in new Component[] { game.m_DistanceLabel, game.m_DistanceText, game.m_WindLabel, game.m_WindText, game.m_WindIndicator })
			hudLabel.gameObject.SetActiveRecursively(false);
		// Distance readouts use the left column at x -6 and wind readouts the right column at x 6.
		game.m_fDistancePosX = -6;
		game.m_fDistanceLabelPosY = 4.5f;
		game.m_fDistanceValuePosY = 4;
		game.m_fDistanceValueOffsetY = -0.5f;
		game.m_fWindPosX = 6;
		game.m_fWindLabelPosY = 4.5f;
		game.m_fWindIndicatorPosY = 3.5f;
		game.m_fWindValuePosY = 4;
		game.m_fWindLabelOffsetY = -1.2f;
		game.m_fWindIndicatorOffsetY = -2.2f;
		game.m_fWindValueOffsetY = -1.7f;
		game.m_InfluenceIndicator = Make("InfluenceIndicator").transform;
		game.m_InfluenceIndicator.gameObject.AddComponent<Renderer>();
		game.m_TutorialLabel = Label("TutorialLabel", "").transform;
		// The tutorial label, message box, black screen and loading label all start inactive.
		game.m_TutorialLabel.gameObject.active = false;
		game.m_Debug = Label("Debug", "");
		game.m_MessageBox = Label("MessageBox", "");
		game.m_MessageBox.gameObject.active = false;
		game.m_BlackScreen = Make("BlackScreen");
		game.m_BlackScreen.AddComponent<Renderer>();
		game.m_BlackScreen.active = false;
		game.m_LoadingLabel = Label("LoadingLabel", "Loading...").gameObject;
		game.m_LoadingLabel.active = false;
	}
}
