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
		Scenes.Register();
		if (szScene != null)
			Engine.Load(szScene);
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
