using System;
using System.Diagnostics;
using System.IO;

namespace A
{
	/// <summary>
	/// The log. Each line holds the time, the category and the text. The lines go to the file that
	/// LogFile names (the program names its log in its data folder when it starts); until then they
	/// go to the trace listeners.
	/// </summary>
	public static class OUK
	{
		private static readonly object sync = new object();

		/// <summary>The file the lines are added to; null sends them to the trace listeners.</summary>
		public static string LogFile { get; set; }

		public static void I(string message, NUK category)
		{
			Write(category.ToString(), message);
		}

		/// <summary>A failure the caller goes on after, with its exception.</summary>
		public static void I(string message, Exception exception)
		{
			Write(NUK.Info.ToString(), message + Environment.NewLine + exception);
		}

		/// <summary>An exception the caller goes on after (001_A's tag reader).</summary>
		public static void I(Exception exception)
		{
			Write(NUK.Error.ToString(), exception.ToString());
		}

		/// <summary>An error, with its exception.</summary>
		public static void Z(string message, Exception exception)
		{
			Write(NUK.Error.ToString(), message + Environment.NewLine + exception);
		}

		private static void Write(string category, string message)
		{
			string line = string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}", DateTime.Now, category, message);
			lock (sync) {
				string file = LogFile;
				if (file == null) {
					Trace.WriteLine(line);
					return;
				}
				try {
					File.AppendAllText(file, line + Environment.NewLine);
				} catch (IOException) {
					// A log that cannot be written (a full disk, a file held open) loses the line.
				} catch (UnauthorizedAccessException) {
				}
			}
		}
	}
}
