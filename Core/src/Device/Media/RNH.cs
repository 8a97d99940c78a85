namespace A
{
	/// <summary>An item of an album or collection (SNH.IT).</summary>
	public interface RNH : XVD, YIH
	{
	}
}
