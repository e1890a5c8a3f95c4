/*
 * One animation track: its list of keyframes, empty at first.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class DTFlashAnimationTrack : ScriptableObject
{
	public Array m_KeyFrames = new Array();
}
