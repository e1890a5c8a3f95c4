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
		public float nearClipPlane = 0.3f;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return Engine.s_Objects.Where(go => go.active && go.tag == "MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		public int pixelWidth { get { return Screen.width; } }

		// Half the view's height at a depth in front of the camera.
		float HalfHeight(float fDepth)
		{
			return orthographic ? orthographicSize : fDepth * Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2);
		}

		public Vector3 ScreenToWorldPoint(Vector3 vScreen)
		{
			var fHalf = HalfHeight(vScreen.z);
			var vLocal = new Vector3((vScreen.x / Screen.width * 2 - 1) * fHalf * Screen.width / Screen.height, (vScreen.y / Screen.height * 2 - 1) * fHalf, vScreen.z);
			return transform.position + transform.rotation * vLocal;
		}

		public Ray ScreenPointToRay(Vector3 vScreen)
		{
			// The ray here starts at the camera's position, and for an orthographic camera it
			// slants through the point; in Unity it starts on the near plane, and orthographic
			// rays are parallel to the camera's forward direction.
			return new Ray(transform.position, ScreenToWorldPoint(new Vector3(vScreen.x, vScreen.y, 1)) - transform.position);
		}

		public Vector3 WorldToScreenPoint(Vector3 vWorld)
		{
			var vLocal = Quaternion.Inverse(transform.rotation) * (vWorld - transform.position);
			var fHalf = HalfHeight(vLocal.z);
			return new Vector3((vLocal.x / (fHalf * Screen.width / Screen.height) + 1) / 2 * Screen.width, (vLocal.y / fHalf + 1) / 2 * Screen.height, vLocal.z);
		}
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
		public bool mute;
		public bool playOnAwake;
		bool m_bPlaying;
		float m_fStartTime;

		void Awake()
		{
			if (playOnAwake)
				Play();
		}

		/// <summary>
		/// The time here keeps counting past the clip's end and after Stop, while Unity gives the
		/// playback position within the clip.
		/// </summary>
		public float time { get { return Mathf.Max(0, Time.time - m_fStartTime); } }
		public bool isPlaying { get { return m_bPlaying && clip != null && (loop || Time.time - m_fStartTime < clip.length); } }

		public void Play(ulong iDelaySamples = 0)
		{
			m_bPlaying = true;
			m_fStartTime = Time.time + iDelaySamples / 44100f;
			if (!mute)
				Engine.Log("sound " + clip?.name);
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			if (!mute)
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
	}
}
