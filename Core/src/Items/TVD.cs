namespace A
{
	/// <summary>A list that tells of its changes (OT) and can be marked loaded anew (GZ, which gives the new history index).</summary>
	public interface TVD
	{
		int GZ();

		event AWD OT;
	}
}
