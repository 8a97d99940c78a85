using System.Diagnostics;
using System.IO;

namespace A
{
	/// <summary>
	/// Sends the process's trace output, unhandled exceptions included, to a log file named after
	/// the executable in the given folder.
	/// </summary>
	internal static class LNM
	{
		internal static void I(string folder)
		{
			string file = Path.Combine(folder, Path.GetFileNameWithoutExtension(ZCM.Z) + ".log");
			Trace.Listeners.Add(new TextWriterTraceListener(file));
			Trace.AutoFlush = true;
		}
	}
}
