using System;

namespace A
{
	internal sealed class DGM
	{
		/// <summary>
		/// Returns null for non-Exception values and never throws.
		/// </summary>
		internal static Exception I(object value)
		{
			return (value as Exception);
		}
	}
}
