// Stand-in for the iTween tweening library: a small working version of the calls the game makes.
// Each tween is a component on its target that eases from the values it finds at its start to
// the values asked for over "time" seconds, then sends "oncomplete" and removes itself.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutExpo, easeInOutExpo, easeOutElastic
	}

	Hashtable m_Args;
	float m_fTime, m_fElapsed;
	Action<float> m_Apply;

	public static Hashtable Hash(params object[] args)
	{
		var hash = new Hashtable();
		// An odd count drops the last argument here, while iTween's Hash logs an error and returns
		// null.
		for (var i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	static float Get(Hashtable args, string szKey, float fDefault)
	{
		return args.ContainsKey(szKey) ? Convert.ToSingle(args[szKey]) : fDefault;
	}

	static void Launch(GameObject target, Hashtable args, Action<float> apply)
	{
		var tween = target.AddComponent<iTween>();
		// Only the keys this class reads take effect. A "delay" is never waited for here, while
		// iTween holds the tween back by that many seconds first.
		tween.m_Args = args;
		tween.m_fTime = Get(args, "time", 1);
		tween.m_Apply = apply;
	}

	/// <summary>
	/// iTween's curves; 0 gives 0 and 1 gives 1.
	/// </summary>
	public static float Ease(EaseType type, float t)
	{
		switch (type)
		{
		case EaseType.linear: return t;
		case EaseType.easeInQuad: return t * t;
		case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
		case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.easeInOutExpo: return t <= 0 ? 0 : t >= 1 ? 1 : t < 0.5f ? Mathf.Pow(2, 20 * t - 10) / 2 : (2 - Mathf.Pow(2, 10 - 20 * t)) / 2;
		case EaseType.easeOutElastic: return t >= 1 ? 1 : Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
		default: return t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
		}
	}

	public virtual void Update()
	{
		m_fElapsed += Time.deltaTime;
		var t = m_fTime <= 0 ? 1 : Mathf.Min(m_fElapsed / m_fTime, 1);
		m_Apply(Ease(m_Args.ContainsKey("easetype") ? (EaseType)m_Args["easetype"] : EaseType.easeOutExpo, t));
		if (t < 1)
			return;
		Destroy(this);
		// The completion message is sent with no argument, while iTween passes "oncompleteparams"
		// with it when that key is given.
		if (m_Args.ContainsKey("oncomplete"))
			((GameObject)(m_Args["oncompletetarget"] ?? gameObject)).SendMessage((string)m_Args["oncomplete"]);
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		float fFrom = Get(args, "from", 0), fTo = Get(args, "to", 0);
		Launch(target, args, e => target.SendMessage((string)args["onupdate"], fFrom + (fTo - fFrom) * e));
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		var vFrom = target.transform.position;
		var vTo = args.ContainsKey("position") ? (Vector3)args["position"] : new Vector3(Get(args, "x", vFrom.x), Get(args, "y", vFrom.y), Get(args, "z", vFrom.z));
		Launch(target, args, e => target.transform.position = Vector3.Lerp(vFrom, vTo, e));
	}

	public static void LookTo(GameObject target, Hashtable args)
	{
		var qFrom = target.transform.rotation;
		var qTo = Quaternion.LookRotation((Vector3)args["looktarget"] - target.transform.position);
		Launch(target, args, e => target.transform.rotation = Quaternion.Lerp(qFrom, qTo, e));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		var qFrom = target.transform.rotation;
		var vAngles = qFrom.eulerAngles;
		var qTo = Quaternion.Euler(Get(args, "x", vAngles.x), Get(args, "y", vAngles.y), Get(args, "z", vAngles.z));
		Launch(target, args, e => target.transform.rotation = Quaternion.Lerp(qFrom, qTo, e));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		var vTo = target.transform.localScale;
		var vFrom = new Vector3(Get(args, "x", vTo.x), Get(args, "y", vTo.y), Get(args, "z", vTo.z));
		target.transform.localScale = vFrom;
		Launch(target, args, e => target.transform.localScale = Vector3.Lerp(vFrom, vTo, e));
	}

	/// <summary>
	/// Fades the alpha of the target's renderers and its children's.
	/// </summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Fade(target, args, Get(args, "alpha", 0), false);
	}

	public static void FadeFrom(GameObject target, Hashtable args)
	{
		Fade(target, args, Get(args, "alpha", 0), true);
	}

	static void Fade(GameObject target, Hashtable args, float fAlpha, bool bFrom)
	{
		var renderers = target.transform.GetComponentsInChildren<Renderer>();
		var from = renderers.Select(r => bFrom ? fAlpha : r.material.color.a).ToArray();
		var to = renderers.Select(r => bFrom ? r.material.color.a : fAlpha).ToArray();
		Action<float> apply = e =>
		{
			for (var i = 0; i < renderers.Length; i++)
				renderers[i].material.color.a = from[i] + (to[i] - from[i]) * e;
		};
		apply(0);
		Launch(target, args, apply);
	}

	/// <summary>
	/// Shakes the position by "amount", dying away to where it started; it moves by the change in
	/// offset each frame, so other movement still applies.
	/// </summary>
	public static void PunchPosition(GameObject target, Hashtable args)
	{
		var vAmount = (Vector3)args["amount"];
		var vLast = Vector3.zero;
		args["easetype"] = EaseType.linear;
		Launch(target, args, t =>
		{
			var vOffset = t >= 1 ? Vector3.zero : vAmount * (Mathf.Pow(2, -10 * t) * Mathf.Sin(t * 2 * Mathf.PI / 0.3f));
			target.transform.position += vOffset - vLast;
			vLast = vOffset;
		});
	}

	public static void AudioTo(GameObject target, Hashtable args)
	{
		var source = target.audio;
		var fFrom = source.volume;
		var fTo = Get(args, "volume", fFrom);
		Launch(target, args, e => source.volume = fFrom + (fTo - fFrom) * e);
	}

	public static void Stop(GameObject target)
	{
		foreach (var tween in target.transform.GetComponentsInChildren<iTween>().Where(t => t.gameObject == target))
			Destroy(tween);
	}
}
