namespace A
{
	/// <summary>An item of a media library (VNH.KL).</summary>
	public interface XNH : ZIH
	{
	}
}
