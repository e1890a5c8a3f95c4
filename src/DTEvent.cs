/*
 * Holds an event's name and the behaviour that sent it; listeners such as CALSAVOIntroMain.OnEvent
 * compare GetName against known event names.
 */
using UnityEngine;

[System.Serializable]
public class DTEvent
{
    string m_szName;
    DTMonoBehaviour m_Sender;

    public virtual void Init(string szName)
    {
        m_szName = szName;
    }

    public virtual string GetName()
    {
        return m_szName;
    }

    public virtual void SetSender(DTMonoBehaviour sender)
    {
        m_Sender = sender;
    }

    public virtual DTMonoBehaviour GetSender()
    {
        return m_Sender;
    }
}
