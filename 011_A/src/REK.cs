namespace A
{
	/// <summary>
	/// The request 011_A's RequestHolder keeps (nothing sets it); no file shows a member of it.
	/// </summary>
	internal class REK
	{
	}
}
