namespace A
{
	/// <summary>An attachment of a message (ROH.GT); it is read as a file (XIH, WIH).</summary>
	public interface TOH
	{
	}
}
