// Stand-in for UnityScript's runtime library (UnityScript.Lang.Array and UnityBuiltins), which no
// package registry serves: a growable array of objects as UnityScript code uses it.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> m_Items;

		public Array()
		{
			m_Items = new List<object>();
		}

		public Array(int iLength)
		{
			m_Items = new List<object>(new object[iLength]);
		}

		public Array(params object[] items)
		{
			m_Items = new List<object>(items);
		}

		public int length { get { return m_Items.Count; } }

		/// <summary>
		/// Setting past the end grows the array, filling the gap with nulls.
		/// </summary>
		public object this[int i]
		{
			get { return m_Items[i]; }
			set
			{
				while (m_Items.Count <= i)
					m_Items.Add(null);
				m_Items[i] = value;
			}
		}

		public void Add(object item)
		{
			m_Items.Add(item);
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public void Sort()
		{
			m_Items.Sort(Comparer<object>.Default);
		}

		public void Reverse()
		{
			m_Items.Reverse();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string szValue)
		{
			return float.Parse(szValue, CultureInfo.InvariantCulture);
		}
	}
}
