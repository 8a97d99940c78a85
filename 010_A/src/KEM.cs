using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

namespace A
{
	static class KEM
	{
		/// <summary>
		/// Runs on a multithreaded apartment thread.
		/// </summary>
		[MTAThread]
		private static void Main(string[] args)
		{
			// Set first, so every later failure in the process uses this error mode.
			JEM.I(JEM.IEM.I | JEM.IEM.Z | JEM.IEM.AB);

			String CurDir = Path.GetDirectoryName(ZCM.Z);

			// Relative paths now resolve against this folder, wherever the process was started
			// from.
			Environment.CurrentDirectory = CurDir;

			LNM.I(CurDir);

			// Does nothing further unless one of the two switches is present.
			if (I(MEM.I(202)) || I(MEM.I(221)))
			{
				DOC.I += new EventHandler(I);
				bool firstCheck = UDM.HC();
				bool secondCheck = DOC.Z();

				// handle unhandled exceptions

				AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(I);

				ZCM.AB();
			}
		}

		/// <summary>
		/// Only Exception objects are logged; other thrown objects are ignored.
		/// </summary>
		private static void I(object sender, UnhandledExceptionEventArgs e)
		{
			Exception exception = e.ExceptionObject as Exception;

			if (exception != null)
			{
				Trace.TraceError(exception.Message);
			}
		}

		private static bool I(string name)
		{
			return I(name, new[] {'-', '/'}, true);
		}

		/// <summary>
		/// Also scans the program path at index 0. Example: "-X" or "/x" matches "x" when ignoring
		/// case.
		/// </summary>
		private static bool I(string str, char[] charArray, bool ignoreCase)
		{
			List<char> charList = new List<char>(charArray);

			string[] args = Environment.GetCommandLineArgs();

			foreach (string arg in args)
			{
				if (arg.Length > 0 && (charList.IndexOf(arg[0]) >= 0) && (String.Compare(arg.Substring(1), str, ignoreCase) == 0))
				{
					return true;
				}
			}

			return false;
		}

		private static void I(object sender, EventArgs e)
		{
			ZCM.I();
		}
	}
}
