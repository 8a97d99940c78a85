namespace A
{
	/// <summary>A message or photo folder: its items IT.</summary>
	public interface DOH
	{
		FOH IT { get; }
	}
}
