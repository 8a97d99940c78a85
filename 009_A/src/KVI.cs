namespace A
{
	/// <summary>
	/// The program's string table. Its strings live in an embedded resource that is not shipped, so
	/// every offset gives the marker "#" followed by the offset.
	/// </summary>
	internal sealed class KVI
	{
		internal static string I(int offset)
		{
			return "#" + offset;
		}
	}
}
