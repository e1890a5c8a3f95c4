// Stand-in for the Unity engine's PlayerPrefs and WWW: preferences kept in memory and, once a file
// is named, written to it as JSON by Save, as the engine writes them to disk; and a web GET
// request made with .NET's HTTP client, which fails on a refused connection or a non-success
// status.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values = new Dictionary<string, string>();
		static string s_szFile;

		/// <summary>
		/// Reads the values from the file, if it is there, in place of those held; Save writes
		/// them to it from then on. With no file they are kept in memory only.
		/// </summary>
		public static void UseFile(string szFile)
		{
			s_szFile = szFile;
			s_Values = szFile != null && File.Exists(szFile) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(szFile)) : new Dictionary<string, string>();
		}

		public static void Save()
		{
			if (s_szFile != null)
				File.WriteAllText(s_szFile, JsonSerializer.Serialize(s_Values));
		}

		public static void SetString(string szKey, string szValue)
		{
			s_Values[szKey] = szValue;
		}

		public static string GetString(string szKey)
		{
			return s_Values.TryGetValue(szKey, out var szValue) ? szValue : "";
		}

		public static bool HasKey(string szKey)
		{
			return s_Values.ContainsKey(szKey);
		}
	}

	public class WWW
	{
		Task<string> m_Request;

		public WWW(string szUrl)
		{
			Engine.Log("WWW " + szUrl);
			m_Request = Task.Run(async () =>
			{
				using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
					return await client.GetStringAsync(szUrl);
			});
		}

		public string error { get { return m_Request.IsFaulted ? m_Request.Exception.InnerException.Message : null; } }
		public string text { get { return m_Request.IsCompletedSuccessfully ? m_Request.Result : ""; } }

		/// <summary>
		/// Frames run faster than real time, so a coroutine waiting on a request lets up to a
		/// frame's step of real time pass for it, as a frame would in the engine.
		/// </summary>
		internal bool WaitDone(float fSeconds)
		{
			return ((IAsyncResult)m_Request).AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(fSeconds));
		}

		public static string EscapeURL(string szText)
		{
			return Uri.EscapeDataString(szText);
		}
	}
}
