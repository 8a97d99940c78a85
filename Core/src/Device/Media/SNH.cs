namespace A
{
	/// <summary>A collection of app files or an album: its items IT.</summary>
	public interface SNH : XVD
	{
		TNH IT { get; }
	}
}
