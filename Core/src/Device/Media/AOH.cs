namespace A
{
	/// <summary>A phone's message folders: PS lists them.</summary>
	public interface AOH
	{
		EOH PS { get; }
	}
}
