namespace A
{
	/// <summary>
	/// Rectangle of a burnt-in subtitle (FDM.Bounds), in pixels.
	/// </summary>
	public struct VNM
	{
	}
}
