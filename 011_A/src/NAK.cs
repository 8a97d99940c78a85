namespace A
{
	/// <summary>
	/// What 011_A's unused helper NAKCast casts to; no file shows a member of it.
	/// </summary>
	internal class NAK
	{
	}
}
