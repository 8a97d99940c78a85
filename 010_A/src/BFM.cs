using System;

namespace A
{
	internal sealed class BFM
	{
		/// <summary>
		/// Returns null instead of throwing when value lacks IDisposable.
		/// </summary>
		internal static IDisposable I(object value)
		{
			return (value as IDisposable);
		}
	}
}
