namespace A
{
	/// <summary>
	/// A phone's connection: whether it is up (BD), its state (ED), its reason of loss (FD), its
	/// pairing (GD), its descriptor ZD (FFE), and requests: UB a device command (CZD), ZB a connector
	/// request (GZD), VB a session request (BZD). What 009_A's DeviceController asks of it besides:
	/// whether it is set up (IsInitialized), the prompt the program shows for it (Phase), and
	/// CancelDetect, which stops its search for the phone.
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

		bool IsInitialized { get; }

		PromptPhase Phase { get; set; }

		void CancelDetect();
	}
}
