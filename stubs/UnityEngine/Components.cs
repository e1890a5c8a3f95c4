// Stand-in for the Unity engine's camera, audio and renderer components: a camera keeps its
// settings, nothing sounds (plays are logged, a source plays until its clip's length has passed)
// and nothing is drawn (a material keeps its colour and values).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		public static Camera main
		{
			get { return Engine.s_Objects.Where(go => go.active && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public int pixelWidth { get { return Screen.width; } }
	}

	public class AudioClip : Object
	{
		public float length;

		public AudioClip(string szName, float fLength)
		{
			name = szName;
			length = fLength;
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		bool m_bPlaying;
		float m_fStartTime;

		public float time { get { return Mathf.Max(0, Time.time - m_fStartTime); } }
		public bool isPlaying { get { return m_bPlaying && clip != null && (loop || Time.time - m_fStartTime < clip.length); } }

		public void Play(ulong iDelaySamples = 0)
		{
			m_bPlaying = true;
			m_fStartTime = Time.time + iDelaySamples / 44100f;
			Engine.Log("sound " + clip?.name);
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Engine.Log("sound " + oneShot?.name);
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class Material
	{
		public Color color = Color.white;
		Dictionary<string, float> m_Values = new Dictionary<string, float>();

		public void SetFloat(string szName, float fValue)
		{
			m_Values[szName] = fValue;
		}

		public float GetFloat(string szName)
		{
			return m_Values.TryGetValue(szName, out var f) ? f : 0;
		}
	}
}
