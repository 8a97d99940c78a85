namespace A
{
	/// <summary>
	/// Does nothing, so every message passed here is discarded.
	/// </summary>
	public static class FUI
	{
		public static void I(string I)
		{
		}
	}
}
