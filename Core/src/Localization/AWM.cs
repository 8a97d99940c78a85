namespace A
{
	/// <summary>
	/// Localization: the text of a key in the user's language. No language tables ship with the
	/// program, so a key has no translation and gives its default text, as any key missing from a
	/// language's table does.
	/// </summary>
	public static class AWM
	{
		public static string I(string key, string defaultText)
		{
			return defaultText;
		}
	}
}
