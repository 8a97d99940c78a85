namespace A
{
	/// <summary>A connector request (RYD.ZB; FZD.I). 009_A's JTI asks (GZD)1. Alias: DeviceConnector = 1.</summary>
	public enum GZD
	{
		None = 0,
		DeviceConnector = 1,
	}
}
