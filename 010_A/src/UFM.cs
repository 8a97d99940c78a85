using System;

namespace A
{
	internal sealed class UFM
	{
		/// <summary>
		/// Length as UIntPtr; null values throws NullReferenceException.
		/// </summary>
		internal static UIntPtr I(byte[] values)
		{
			return (UIntPtr)values.Length;
		}
	}
}
