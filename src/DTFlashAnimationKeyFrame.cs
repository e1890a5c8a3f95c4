/*
 * One keyframe: time, target object, 2D position, rotation, scale and alpha (both default to 1),
 * and events.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DTFlashAnimationKeyFrame : ScriptableObject
{
	public float m_fTime;
	public string m_szObjectName;
	public float m_fPosX;
	public float m_fPosY;
	public float m_fRot;
	public float m_fScaleX = 1;
	public float m_fScaleY = 1;
	public float m_fAlpha = 1;
	public Array m_Events;
}
