using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the host does, after clearing what an earlier test left behind.
/// </summary>
static class Play
{
	public static void Start(string szScene)
	{
		foreach (var go in Engine.Objects)
			Object.Destroy(go);
		Engine.Lines.Clear();
		Engine.Output = null;
		Engine.Quit = false;
		PlayerPrefs.DeleteAll();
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
