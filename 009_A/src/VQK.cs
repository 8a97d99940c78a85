namespace A
{
	/// <summary>
	/// The device manager's switch: I() starts the watch for phones that fills the device list
	/// (PHE.I) as they come and go, Z() stops it, IsRunning() tells whether it runs.
	/// </summary>
	internal static class VQK
	{
		private static readonly object sync = new object();
		private static bool running;

		internal static void I()
		{
			lock (sync) {
				if (!running) {
					PHE.I.Start();
					running = true;
				}
			}
		}

		internal static void Z()
		{
			lock (sync) {
				if (running) {
					PHE.I.Stop();
					running = false;
				}
			}
		}

		internal static bool IsRunning()
		{
			lock (sync)
				return running;
		}
	}
}
