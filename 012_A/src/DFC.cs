using System;

namespace A
{
	internal sealed class DFC
	{
		/// <summary>
		/// Returns null instead of throwing when value is not DBNull.
		/// </summary>
		internal static DBNull I(object value)
		{
			return value as DBNull;
		}
	}
}
