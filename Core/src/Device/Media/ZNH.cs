namespace A
{
	/// <summary>A tag value of a media library (YNH).</summary>
	public interface ZNH
	{
	}
}
