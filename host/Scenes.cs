using System.Linq;
using UnityEngine;

/// <summary>
/// The scene builders: each makes a scene's objects and sets its scripts' fields as the editor
/// would, with blank placeholders for art and sound.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.Scenes["ChartboostIntro"] = ChartboostIntro;
		Engine.Scenes["CALSAVOIntro"] = CALSAVOIntro;
		Engine.Scenes["Disclaimer"] = Disclaimer;
		Engine.Scenes["ChartboostOutro"] = ChartboostOutro;
	}

	public static GameObject Make(string szName, Transform parent = null)
	{
		var go = new GameObject(szName);
		go.transform.parent = parent;
		return go;
	}

	public static SpriteText Label(string szName, string szText, Transform parent = null)
	{
		var go = Make(szName, parent);
		go.AddComponent<Renderer>();
		var label = go.AddComponent<SpriteText>();
		label.Text = szText;
		return label;
	}

	public static Camera MainCamera()
	{
		var go = Make("Main Camera");
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	public static string PathOf(Transform t)
	{
		return t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
	}

	public static void Type(string szText)
	{
		foreach (var field in Engine.Objects.Where(go => go.active).Select(go => go.GetComponent<UITextField>()).Where(f => f != null))
			field.Text = szText;
	}

	static void ChartboostIntro()
	{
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
		logo.AddComponent<AudioSource>().clip = new AudioClip("calsavo_intro", 12);
		foreach (var i in new[] { 1, 2, 3, 4, 5, 6, 7, 8, 12, 13 })
			Make("calsavo_intro_" + i, logo.transform).AddComponent<Renderer>();
		var eye = Make("Eye", logo.transform);
		foreach (var i in new[] { 9, 10, 11 })
			Make("calsavo_intro_" + i, eye.transform).AddComponent<Renderer>();
		eye.AddComponent<CALSAVOIntroEye>();
		logo.AddComponent<CALSAVOIntroMain>().m_Button = Make("ButtonSkip");
	}

	static void Disclaimer()
	{
		MainCamera();
		var disclaimer = Make("Disclaimer").AddComponent<Disclaimer>();
		disclaimer.m_Text = Label("Text", "(disclaimer text)");
		disclaimer.m_SkipDisclaimerButton = Make("ButtonSkipDisclaimer");
		disclaimer.m_SkipIntroButton = Make("ButtonSkipIntro");
		disclaimer.m_LoadingLabel = Label("LoadingLabel", "Loading...").gameObject;
	}

	static void ChartboostOutro()
	{
		Make("ChartboostOutro").AddComponent<ChartboostOutro>();
	}
}
