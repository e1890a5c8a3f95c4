// Stand-in for the Boo runtime (Boo.Lang generators and Boo.Lang.Runtime.RuntimeServices) that
// UnityScript's compiled code calls, which no package registry serves.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}

	/// <summary>
	/// A generator's body is its MoveNext: _state says where to resume, and Yield keeps the
	/// value to hand out and the state to resume at.
	/// </summary>
	public abstract class GenericGeneratorEnumerator<T> : IEnumerator<T>
	{
		protected int _state;
		protected T _current;

		public T Current { get { return _current; } }
		object IEnumerator.Current { get { return _current; } }

		public abstract bool MoveNext();

		protected bool Yield(int iState, T value)
		{
			_state = iState;
			_current = value;
			return true;
		}

		protected void YieldDefault(int iState)
		{
			_state = iState;
			_current = default(T);
		}

		public void Reset()
		{
			throw new NotSupportedException();
		}

		public void Dispose()
		{
		}
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>
		/// Text joined with a number or text, numbers written as the invariant culture writes them.
		/// </summary>
		public static string op_Addition(object lhs, object rhs)
		{
			return Convert.ToString(lhs, CultureInfo.InvariantCulture) + Convert.ToString(rhs, CultureInfo.InvariantCulture);
		}

		public static bool ToBool(object value)
		{
			return value != null && (!(value is IConvertible) || Convert.ToBoolean(value, CultureInfo.InvariantCulture));
		}

		public static int UnboxInt32(object value)
		{
			return Convert.ToInt32(value, CultureInfo.InvariantCulture);
		}
	}
}
