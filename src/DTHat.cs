using System.Collections.Generic;

/// <summary>
/// Draws the values 0 to iCount - 1 at random, like names from a hat: none comes twice until
/// all are drawn or Reset puts them back.
/// </summary>
[System.Serializable]
public class DTHat
{
	int m_iCount;
	List<int> m_Values = new List<int>();

	public DTHat(int iCount)
	{
		m_iCount = iCount;
		Reset();
	}

	public virtual void Reset()
	{
		m_Values.Clear();
		for (var i = 0; i < m_iCount; i++)
			m_Values.Add(i);
	}

	public virtual object GetRandomValue()
	{
		if (m_Values.Count == 0)
			Reset();

		var iIndex = Maths.RandomInt(m_Values.Count);
		var iValue = m_Values[iIndex];
		m_Values.RemoveAt(iIndex);
		return iValue;
	}
}
