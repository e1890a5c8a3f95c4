using UnityEngine;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class DTMonoBehaviour : MonoBehaviour
{
	// The listeners of each event name, in the order they were added.
	Dictionary<string, Array> m_Listeners = new Dictionary<string, Array>();

	public virtual void AddEventListener(string szName, DTMonoBehaviour listener)
	{
		if (!m_Listeners.ContainsKey(szName))
			m_Listeners[szName] = new Array();
		m_Listeners[szName].Add(listener);
	}

	public virtual void DispatchEvent(string szName)
	{
		if (!m_Listeners.ContainsKey(szName))
			return;

		var e = new DTEvent();
		e.Init(szName);
		e.SetSender(this);
		foreach (DTMonoBehaviour listener in m_Listeners[szName])
			listener.OnEvent(e);
	}

	public virtual void OnEvent(DTEvent e)
	{
	}

	/// <summary>
	/// The sprite's frame index is kept on its material, where the renderer reads it.
	/// </summary>
	public virtual void SetSpriteFrame(GameObject obj, int iFrame)
	{
		obj.renderer.material.SetFloat("_Frame", iFrame);
	}
}
