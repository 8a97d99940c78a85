using System;

namespace A
{
	internal sealed class ZCC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not IDisposable.
		/// </summary>
		internal static IDisposable I(object value)
		{
			return value as IDisposable;
		}
	}
}
