namespace A
{
	/// <summary>
	/// Video zoom mode (ODM.ZoomMode).
	/// </summary>
	public enum ONM
	{
	}
}
