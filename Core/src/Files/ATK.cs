using System;

namespace A
{
	/// <summary>
	/// The escaping of a text in a web address (012_A's NetCommunication): AB escapes a value for a
	/// query, Z gives an escaped value back as it was.
	/// </summary>
	internal static class ATK
	{
		internal static string AB(string value)
		{
			return Uri.EscapeDataString(value);
		}

		internal static string Z(string value)
		{
			return Uri.UnescapeDataString(value);
		}
	}
}
