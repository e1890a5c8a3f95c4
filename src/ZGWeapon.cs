using UnityEngine;

/// <summary>
/// A weapon in the player's hands: drawn it shows, holstered it is put away out of view.
/// </summary>
[System.Serializable]
public class ZGWeapon : MonoBehaviour
{
	public static int State_Holstered = 0;
	public static int State_Draw = 1;

	public float m_fSpeed;
	public AudioClip m_FireSound;
	public int m_iState;

	public virtual void SetState(int iState)
	{
		m_iState = iState;
		gameObject.SetActiveRecursively(iState != State_Holstered);
	}
}
