// Stand-in for the Unity engine's player loop, Application, Time, Input, Screen and coroutines:
// the host registers a builder for each scene, feeds input and runs frames at a fixed step, and
// everything the engine would show or do is logged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<string> Lines = new List<string>();
		public static Action<string> Output = Console.WriteLine;
		public static float Step = 0.02f;
		public static bool Quit;
		internal static double s_dTime;
		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static string s_szPendingLevel;
		static List<Component> s_Loading;

		public static GameObject[] Objects { get { return s_Objects.ToArray(); } }

		public static void Log(string szLine)
		{
			Lines.Add(szLine);
			Output?.Invoke(szLine);
		}

		/// <summary>
		/// Destroys every root object not kept by DontDestroyOnLoad and builds the named scene;
		/// its components wake once the whole scene is built, as the editor's fields are set by
		/// then.
		/// </summary>
		public static void Load(string szLevel)
		{
			foreach (var go in s_Objects.Where(g => g.transform.parent == null && !g.m_bKeep).ToArray())
				Object.Destroy(go);
			s_szPendingLevel = null;
			Log("LoadLevel " + szLevel);
			if (!Scenes.TryGetValue(szLevel, out var build))
			{
				Log("(empty scene " + szLevel + ")");
				return;
			}
			s_Loading = new List<Component>();
			build();
			var loaded = s_Loading;
			s_Loading = null;
			foreach (var comp in loaded)
				Enable(comp);
		}

		public static void Frame()
		{
			foreach (var go in s_Objects.ToArray())
			{
				foreach (var comp in go.m_Components.ToArray())
				{
					if (!(comp is MonoBehaviour mb) || !go.active || !mb.enabled || !mb.m_bAwoken || mb.m_bDestroyed)
						continue;
					if (!mb.m_bStarted)
					{
						mb.m_bStarted = true;
						Call(mb, "Start");
					}
					Call(mb, "Update");
				}
			}
			foreach (var coroutine in s_Coroutines.ToArray())
			{
				if (!coroutine.m_Owner.m_bDestroyed && coroutine.IsReady())
					coroutine.Step();
				if (coroutine.m_bDone || coroutine.m_Owner.m_bDestroyed)
					s_Coroutines.Remove(coroutine);
			}
			s_dTime += Step;
			Input.EndFrame();
			if (s_szPendingLevel != null)
			{
				var szLevel = s_szPendingLevel;
				s_szPendingLevel = null;
				Load(szLevel);
			}
		}

		public static void Run(float fSeconds)
		{
			for (var i = 0; i < Math.Round(fSeconds / Step) && !Quit; i++)
				Frame();
		}

		/// <summary>
		/// Sends a message to every component of every active object, as a button sends its
		/// handler.
		/// </summary>
		public static void SendToAll(string szMethod)
		{
			foreach (var go in s_Objects.ToArray())
				if (go.active && !go.m_bDestroyed)
					go.SendMessage(szMethod);
		}

		internal static void Enable(Component comp)
		{
			if (s_Loading != null)
			{
				s_Loading.Add(comp);
				return;
			}
			if (!comp.gameObject.active || comp.m_bDestroyed)
				return;
			if (!comp.m_bAwoken)
			{
				comp.m_bAwoken = true;
				Call(comp, "Awake");
			}
			if (comp is Behaviour b && b.enabled)
				Call(comp, "OnEnable");
		}

		internal static void Disable(Component comp)
		{
			if (comp.m_bAwoken && comp.gameObject.active && comp is Behaviour b && b.enabled)
				Call(comp, "OnDisable");
		}

		/// <summary>
		/// Calls a message by name whatever its access, with the value when the method takes one.
		/// </summary>
		internal static void Call(Component comp, string szMethod, object value = null)
		{
			var method = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.Name == szMethod && m.GetParameters().Length == (value == null ? 0 : 1));
			if (method == null)
				return;
			var args = method.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType)).ToArray();
			try
			{
				var result = method.Invoke(comp, args);
				if (result is IEnumerator routine && comp is MonoBehaviour mb)
					mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float m_fSeconds;

		public WaitForSeconds(float fSeconds)
		{
			m_fSeconds = fSeconds;
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal object m_Current;
		internal double m_dWaitUntil;
		internal bool m_bDone;

		internal void Step()
		{
			if (!m_Routine.MoveNext())
			{
				m_bDone = true;
				return;
			}
			m_Current = m_Routine.Current;
			if (m_Current is WaitForSeconds wait)
				m_dWaitUntil = Engine.s_dTime + wait.m_fSeconds - 1e-4;
		}

		internal bool IsReady()
		{
			if (m_Current is WaitForSeconds)
				return Engine.s_dTime >= m_dWaitUntil;
			if (m_Current is WWW www)
				return www.WaitDone(Engine.Step);
			if (m_Current is Coroutine inner)
				return inner.m_bDone;
			return true;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string szLevel)
		{
			Engine.s_szPendingLevel = szLevel;
		}

		public static void Quit()
		{
			Engine.Log("Application.Quit");
			Engine.Quit = true;
		}

		public static void OpenURL(string szUrl)
		{
			Engine.Log("OpenURL " + szUrl);
		}
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.Step; } }
		public static float time { get { return (float)Engine.s_dTime; } }
	}

	public static class Screen
	{
		public static int width = 480;
		public static int height = 320;
		public static float dpi;
	}

	public enum KeyCode
	{
		None, Escape, W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow
	}

	/// <summary>
	/// Keys are down for the one frame after the host presses them; the left mouse button is
	/// held from the host's "mouse down" to its "mouse up".
	/// </summary>
	public static class Input
	{
		static HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static bool s_bMouse, s_bMouseDown, s_bMouseUp;
		public static Vector3 mousePosition;

		public static void PressKey(KeyCode key)
		{
			s_KeysDown.Add(key);
		}

		public static void SetMouse(bool bDown, float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			s_bMouseDown |= bDown && !s_bMouse;
			s_bMouseUp |= !bDown && s_bMouse;
			s_bMouse = bDown;
		}

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			s_bMouseDown = s_bMouseUp = false;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetMouseButtonDown(int iButton)
		{
			return iButton == 0 && s_bMouseDown;
		}

		public static bool GetMouseButton(int iButton)
		{
			return iButton == 0 && s_bMouse;
		}

		public static bool GetMouseButtonUp(int iButton)
		{
			return iButton == 0 && s_bMouseUp;
		}
	}
}
