using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the host does, after clearing what an earlier test left behind.
/// </summary>
static class Play
{
	public static void Start(string szScene, string szPrefsFile = null)
	{
		foreach (var go in Engine.Objects)
			Object.Destroy(go);
		Engine.Lines.Clear();
		Engine.Output = null;
		Engine.Quit = false;
		PlayerPrefs.UseFile(szPrefsFile);
		Scenes.Register();
		if (szScene != null)
			Engine.Load(szScene);
	}

	/// <summary>
	/// The Game scene after its first frame, with the player at a progression level.
	/// </summary>
	public static ZGGame Game(int iLevel = 0)
	{
		Start("Game");
		Engine.Frame();
		var game = Find<ZGGame>();
		game.m_PlayerInfo.m_iProgressionLevel = iLevel;
		return game;
	}

	public static bool Press(string szHandler)
	{
		var bPressed = Scenes.Press(szHandler);
		Engine.Frame();
		return bPressed;
	}

	/// <summary>
	/// From the main menu through a mode's hint (and the confirmation's answer, if asked) to the
	/// end of the first search.
	/// </summary>
	public static void StartMode(string szMainMenuHandler, string szConfirmation = null)
	{
		Press(szMainMenuHandler);
		Press("OnHintOK");
		if (szConfirmation != null)
			Press(szConfirmation);
		Engine.Run(10);
	}

	/// <summary>
	/// Aims at vAim as a player does (press, hold until the zoom has settled, release) and
	/// gives the shot one and a half seconds of flight, steering with a key if one is given.
	/// </summary>
	public static void Shoot(ZGGame game, Vector3 vAim, KeyCode steer = KeyCode.None)
	{
		var fFOV = game.m_Camera.fieldOfView;
		game.m_Camera.fieldOfView = game.m_fAimFOV;
		var vScreen = game.m_Camera.WorldToScreenPoint(vAim);
		game.m_Camera.fieldOfView = fFOV;
		Input.SetMouse(true, vScreen.x, vScreen.y);
		Engine.Run(0.6f);
		Input.SetMouse(false, vScreen.x, vScreen.y);
		Engine.Frame();
		for (var i = 0; i < 75; i++)
		{
			Input.PressKey(steer);
			Engine.Frame();
		}
	}

	/// <summary>
	/// Where to aim for the shot, pulled by the wind and gravity frame by frame, to meet the
	/// zombie's part, or its feet.
	/// </summary>
	public static Vector3 AimFor(ZGGame game, string szPart, bool bForWind = true)
	{
		var vTarget = szPart == null ? game.m_Zombie.transform.position : game.m_Zombie.transform.Find(szPart).position;
		var t = Vector3.Distance(vTarget, game.m_Camera.transform.position) / game.m_Weapon.m_fSpeed;
		var vPull = (bForWind ? game.m_vWind : Vector3.zero) + new Vector3(0, -game.m_fGravity, 0);
		return vTarget - vPull * ((t * t + t * Engine.Step) / 2);
	}

	public static string Text(GameObject sheet, string szPath)
	{
		return ((SpriteText)sheet.transform.Find(szPath).GetComponent(typeof(SpriteText))).Text;
	}

	public static T Find<T>() where T : Component
	{
		return Engine.Objects.Select(go => go.GetComponent<T>()).First(c => c != null);
	}

	public static GameObject Named(string szPath)
	{
		return Engine.Objects.First(go => Scenes.PathOf(go.transform) == szPath);
	}

	public static int Line(string szLine)
	{
		return Engine.Lines.IndexOf(szLine);
	}
}
