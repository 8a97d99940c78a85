namespace A
{
	/// <summary>A message: its attachments GT.</summary>
	public interface ROH
	{
		UOH GT { get; }
	}
}
