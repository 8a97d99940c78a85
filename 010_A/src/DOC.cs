using System;
using System.Threading;

namespace A
{
	/// <summary>
	/// The server's lifetime. Z() starts it; I is raised once the idle span has passed, and the
	/// server then ends its loop.
	/// </summary>
	internal static class DOC
	{
		/// <summary>
		/// How long the server waits for a client before it ends, in milliseconds.
		/// </summary>
		internal const int IdleSpan = 3000;

		private static Timer timer;

		internal static event EventHandler I;

		/// <summary>
		/// False when the lifetime had already been started.
		/// </summary>
		internal static bool Z()
		{
			if (timer != null)
			{
				return false;
			}
			timer = new Timer(delegate
			{
				EventHandler handler = I;
				if (handler != null)
				{
					handler(null, EventArgs.Empty);
				}
			}, null, IdleSpan, Timeout.Infinite);
			return true;
		}
	}
}
