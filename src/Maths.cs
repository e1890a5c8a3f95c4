using UnityEngine;

[System.Serializable]
public class Maths
{
	/// <summary>
	/// A random index from 0 to iCount - 1.
	/// </summary>
	public static int RandomInt(int iCount)
	{
		return Random.Range(0, iCount);
	}

	/// <summary>
	/// Moves fFrom toward fTo by the share fSpeed * fDeltaTime of the gap, never past it, so the
	/// motion eases in at any frame rate.
	/// </summary>
	public static float DeltaInterpolateTo(float fFrom, float fTo, float fDeltaTime, float fSpeed)
	{
		return fFrom + (fTo - fFrom) * Mathf.Min(fSpeed * fDeltaTime, 1);
	}
}
