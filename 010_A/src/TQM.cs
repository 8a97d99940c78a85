namespace A
{
	/// <summary>
	/// Value the engine hands back by ref (VFM clears it).
	/// </summary>
	public struct TQM
	{
	}
}
