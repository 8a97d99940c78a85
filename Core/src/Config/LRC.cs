using System;
using System.IO;

namespace A
{
	/// <summary>
	/// A program's config file (see BRC) and its section of general settings, which the program's
	/// own config class puts in I (009_A's VUI: its SUI). Z is the program's data folder, where the
	/// file, the logs and the temporary folders are kept.
	/// </summary>
	public class LRC : BRC
	{
		/// <summary>
		/// The language index and the two key texts are the general section's; the section (DRC)
		/// is given them by the program's config class, which makes it.
		/// </summary>
		public LRC(string path, int languageIndex, string startTime, string runTimeCount)
			: base(path)
		{
		}

		public object I { get; set; }

		/// <summary>PhoneTransfer in the user's application-data folder (~/.config on Linux).</summary>
		public static string Z {
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PhoneTransfer"); }
		}
	}
}
