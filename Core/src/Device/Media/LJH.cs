namespace A
{
	/// <summary>The categories of a media library (HJH.PI).</summary>
	public interface LJH
	{
	}
}
