/*
 * Builds the scene named by the first argument (ChartboostIntro if none), then reads one command
 * per line from standard input until quit, end of input or Engine.Quit. The commands press, key
 * and mouse each call Engine.Frame once so scripts see the change. wait hands its number to
 * Engine.Run, type only fills text fields and runs no frame, and show lists every active object.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scene named on the command line, then runs frames and
/// passes on the commands read from standard input (see README.md).
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		// Each engine line is prefixed with the game clock in invariant two-decimal form, e.g.
		// "[1.25] ...".
		Engine.Output = szLine => Console.WriteLine("[" + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + "] " + szLine);
		// A phone's screen: 480 x 320 pixels, 3 inches wide.
		Screen.dpi = 160;
		PlayerPrefs.UseFile(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.json");
		Scenes.Register();
		Engine.Load(args.Length > 0 ? args[0] : "ChartboostIntro");
		string szLine;
		while (!Engine.Quit && (szLine = Console.ReadLine()) != null)
		{
			var words = szLine.Trim().Split(' ');
			// The rest after the first word, trimmed: "press OnSkip" gives "OnSkip", and spaces
			// inside the rest are kept.
			var szRest = szLine.Trim().Substring(words[0].Length).Trim();
			switch (words[0])
			{
			case "press":
				if (!Scenes.Press(szRest))
					Console.WriteLine("(no button " + szRest + " on the screen)");
				Engine.Frame();
				break;
			case "key":
				Input.PressKey(Enum.Parse<KeyCode>(szRest));
				Engine.Frame();
				break;
			case "mouse":
				Input.SetMouse(words[1] != "up", float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
				Engine.Frame();
				break;
			case "type":
				Scenes.Type(szRest);
				break;
			case "wait":
				Engine.Run(float.Parse(szRest, CultureInfo.InvariantCulture));
				break;
			case "show":
				foreach (var go in Engine.Objects.Where(o => o.active))
				{
					var label = go.GetComponent<SpriteText>();
					var fAlpha = go.renderer == null ? 1 : go.renderer.material.color.a;
					// Only objects with a sphere collider get a position, and it is printed only
					// when in front of the main camera (z > 0); the zero default has z 0, so it
					// prints nothing.
					var vScreen = go.GetComponent<SphereCollider>() != null ? Camera.main.WorldToScreenPoint(go.transform.position) : Vector3.zero;
					Console.WriteLine("  " + Scenes.PathOf(go.transform) + (label != null ? ": \"" + label.Text.Replace("\n", "\\n") + "\"" : "") + (fAlpha != 1 ? " (alpha " + fAlpha.ToString("0.00", CultureInfo.InvariantCulture) + ")" : "")
						+ (vScreen.z > 0 ? string.Format(CultureInfo.InvariantCulture, " (on screen at {0:0.00} {1:0.00})", vScreen.x, vScreen.y) : ""));
				}
				break;
			case "quit":
				return;
			case "":
				break;
			default:
				Console.WriteLine("unknown command: " + words[0]);
				break;
			}
		}
	}
}
