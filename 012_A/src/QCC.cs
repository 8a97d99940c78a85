namespace A
{
	/// <summary>
	/// The string table of the backup plug-in (012_A). Its strings live in an embedded resource that
	/// is not shipped, so every offset gives the marker "#" followed by the offset.
	/// </summary>
	internal sealed class QCC
	{
		internal static string I(int offset)
		{
			return "#" + offset;
		}
	}
}
