namespace A
{
	/// <summary>
	/// The Symbian plug-in's string table. Its strings are read from a resource that is not shipped,
	/// so each gives the marker "#" + offset (DESIGN.md, "Hidden strings").
	/// </summary>
	internal static class MGK
	{
		internal static string I(int offset)
		{
			return "#" + offset;
		}
	}
}
