using System.Threading;

namespace A
{
	/// <summary>
	/// The server process: the path of its executable and the loop its main thread runs until the
	/// server ends. On Windows that loop is the Win32 message loop of JEM; no such loop exists
	/// here, so the thread waits until I() ends it.
	/// </summary>
	internal static class ZCM
	{
		private static readonly ManualResetEvent quit = new ManualResetEvent(false);

		/// <summary>
		/// Full path of the server's executable.
		/// </summary>
		internal static string Z
		{
			get { return typeof(ZCM).Assembly.Location; }
		}

		/// <summary>
		/// Returns once I() has been called, from any thread.
		/// </summary>
		internal static void AB()
		{
			quit.WaitOne();
		}

		internal static void I()
		{
			quit.Set();
		}
	}
}
