namespace A
{
	/// <summary>
	/// Brings a phone's connection back: I(connection, callback, state) asks it for its connector
	/// (the request QSI.WB makes of a phone that waits to be trusted) and gives the task; I(device)
	/// does so and waits for it.
	/// </summary>
	internal sealed class WHH
	{
		internal static MMK I(RYD connection, BKK callback, object state)
		{
			return connection.ZB(GZD.DeviceConnector, callback, state);
		}

		internal static void I(LMH device)
		{
			MMK task = I(device.AC, null, VVI.I);
			if (task != null)
			{
				task.FE();
			}
		}
	}
}
