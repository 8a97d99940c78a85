using System;

namespace A
{
	internal sealed class QEM
	{
		/// <summary>
		/// Length as UIntPtr; null values throws NullReferenceException.
		/// </summary>
		internal static UIntPtr I(object[] values)
		{
			return (UIntPtr)values.Length;
		}
	}
}
