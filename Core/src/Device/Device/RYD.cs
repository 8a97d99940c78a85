namespace A
{
	/// <summary>
	/// A phone's connection: whether it is up (BD), its state (ED), its reason of loss (FD), its
	/// pairing (GD), its descriptor ZD (FFE), and requests: UB a device command (CZD), ZB a connector
	/// request (GZD), VB a session request (BZD).
	/// </summary>
	public interface RYD
	{
		bool BD { get; }

		ZYD ED { get; }

		AZD FD { get; }

		YYD GD { get; }

		FFE ZD { get; }

		MMK UB(CZD command, System.IntPtr argument, NZD options, BKK callback, object state);

		MMK ZB(GZD request, BKK callback, object state);

		MMK VB(BZD request, NZD options, BKK callback, object state);
	}
}
