using System;

namespace A
{
	internal sealed class BGM
	{
		/// <summary>
		/// Length as UIntPtr; null values throws NullReferenceException.
		/// </summary>
		internal static UIntPtr I(string[] values)
		{
			return (UIntPtr)values.Length;
		}
	}
}
