namespace A
{
	/// <summary>A photo of a folder (FOH).</summary>
	public interface BOH
	{
	}
}
