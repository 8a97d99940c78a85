namespace A
{
	/// <summary>A phone's installed apps: AP lists them.</summary>
	public interface RJH
	{
		TJH AP { get; }
	}
}
