namespace A
{
	/// <summary>Why a connection went (RYD.FD).</summary>
	public enum AZD
	{
		None = 0,
		Disconnected = 1,
	}
}
