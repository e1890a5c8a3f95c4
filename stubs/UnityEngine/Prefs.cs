// Stand-in for the Unity engine's PlayerPrefs and WWW: preferences kept in memory for the run,
// and a web GET request made with .NET's HTTP client, which fails on a refused connection or a
// non-success status.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values = new Dictionary<string, string>();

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

		public static void DeleteAll()
		{
			s_Values.Clear();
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
