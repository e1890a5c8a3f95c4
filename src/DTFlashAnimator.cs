using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class DTFlashAnimator : DTMonoBehaviour
{
	public static string Event_AnimEnded = "AnimEnded";
	// Key times are Flash frames, played at the Flash movie's frame rate.
	public static float FrameRate = 24;

	Dictionary<string, DTFlashAnimation> m_Animations = new Dictionary<string, DTFlashAnimation>();
	DTFlashAnimation m_Anim;
	float m_fTime;
	float m_fLastTime;
	bool m_bPlaying;

	public virtual void Awake()
	{
	}

	/// <summary>
	/// The first animation added is the current one until PlayAnim picks another.
	/// </summary>
	public virtual void AddAnimation(string szName, Array data)
	{
		var anim = (DTFlashAnimation)ScriptableObject.CreateInstance("DTFlashAnimation");
		anim.LoadData(data);
		m_Animations[szName] = anim;
		if (m_Anim == null)
			m_Anim = anim;
	}

	public virtual void PlayAnim(string szName)
	{
		m_Anim = m_Animations[szName];
		ResetAnim();
	}

	/// <summary>
	/// Rewinds the current animation to its first frame and plays it.
	/// </summary>
	public virtual void ResetAnim()
	{
		m_fTime = 0;
		m_fLastTime = -1;
		m_bPlaying = m_Anim != null;
	}

	public virtual void ResetAnimRecursively()
	{
		foreach (var animator in GetComponentsInChildren<DTFlashAnimator>())
			animator.ResetAnim();
	}

	public virtual void StopAnimRecursively()
	{
		foreach (var animator in GetComponentsInChildren<DTFlashAnimator>())
			animator.m_bPlaying = false;
	}

	public virtual void Update()
	{
		if (!m_bPlaying)
			return;

		ApplyKeyFrames(Mathf.Min(m_fTime, m_Anim.m_fDuration));
		m_fLastTime = m_fTime;
		if (m_fTime >= m_Anim.m_fDuration)
		{
			m_bPlaying = false;
			DispatchEvent(Event_AnimEnded);
			return;
		}
		m_fTime += Time.deltaTime * FrameRate;
	}

	/// <summary>
	/// Shows each track's latest keyframe on the child it names, and dispatches the events of the
	/// keyframes passed since the last frame.
	/// </summary>
	public virtual void ApplyKeyFrames(float fTime)
	{
		foreach (DTFlashAnimationTrack track in m_Anim.m_Tracks)
		{
			DTFlashAnimationKeyFrame current = null;
			foreach (DTFlashAnimationKeyFrame keyFrame in track.m_KeyFrames)
			{
				if (keyFrame.m_fTime > fTime)
					break;
				current = keyFrame;
				if (keyFrame.m_fTime > m_fLastTime && keyFrame.m_Events != null)
					foreach (string szEvent in keyFrame.m_Events)
						DispatchEvent(szEvent);
			}

			var child = current == null || current.m_szObjectName == null ? null : transform.Find(current.m_szObjectName);
			if (child == null)
				continue;
			child.localPosition = new Vector3(current.m_fPosX, current.m_fPosY, child.localPosition.z);
			child.localRotation = Quaternion.Euler(0, 0, current.m_fRot);
			child.localScale = new Vector3(current.m_fScaleX, current.m_fScaleY, child.localScale.z);
			if (child.renderer != null)
				child.renderer.material.color.a = current.m_fAlpha;
		}
	}
}
