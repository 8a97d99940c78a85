using System;

namespace A
{
	/// <summary>
	/// A named section of a config file (LRC): I is the file, DB the section's name. VUI's TUI
	/// ("LastAskInfo") and UUI ("RestoreiTunesDate") build on it.
	/// </summary>
	public class CRC
	{
		public CRC(LRC config, string section)
		{
			I = config;
			DB = section;
		}

		public LRC I { get; private set; }

		public string DB { get; private set; }

		public void Write(string key, string value)
		{
			I.Write(DB, key, value);
		}

		public void Write(string key, bool value)
		{
			I.Z(DB, key, value);
		}

		public bool Z(string key, bool defaultValue)
		{
			return I.AB(DB, key, defaultValue);
		}

		public DateTime BB(string key, DateTime defaultValue)
		{
			return I.EB(DB, key, defaultValue);
		}
	}
}
