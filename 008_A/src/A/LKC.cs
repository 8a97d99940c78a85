namespace A
{
	/// <summary>
	/// The string table of 008_A (HIC.ToString). Its strings live in an embedded resource that is
	/// not shipped, so every offset gives the marker "#" followed by the offset.
	/// </summary>
	internal sealed class LKC
	{
		internal static string I(int offset)
		{
			return "#" + offset;
		}
	}
}
