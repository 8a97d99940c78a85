namespace A
{
	/// <summary>
	/// Value the engine hands back by ref (GFM clears it).
	/// </summary>
	public struct YOM
	{
	}
}
