/*
 * Keeps the most recently awakened instance in a static field that GetInstance returns, keeps its
 * object across scene loads, and then calls the overridable Init hook.
 */
using UnityEngine;

[System.Serializable]
public class BasicGame : DTMonoBehaviour
{
    [System.NonSerialized]
    static BasicGame m_Instance = null;
	
	public static BasicGame GetInstance()
	{
		return m_Instance;
	}
	
	public virtual void Awake()
	{  
        // A later BasicGame's Awake replaces the stored instance.
        m_Instance = this;		
		DontDestroyOnLoad (gameObject);
		Init ();
	}

	public virtual void Start()
	{
		
	}
	
	public virtual void Init()
	{
	
	}
	
	public virtual void Update()
	{
		
	}

    public virtual bool IsSoundOn()
    {
        return true;
    }
}
