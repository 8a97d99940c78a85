namespace A
{
	/// <summary>Empties a folder's details (ACK) before AGK asks for them.</summary>
	internal sealed class WIK
	{
		internal static void I(ref ACK value)
		{value = default(ACK);}
	}
}
