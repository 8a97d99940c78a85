namespace A
{
	/// <summary>
	/// Encoding mode of an output stream's representative frame (HDM.Z, GDM.I).
	/// </summary>
	public enum MNM
	{
		eFrameNull,
		eFrameLastFrame,
	}
}
