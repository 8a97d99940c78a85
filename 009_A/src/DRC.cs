namespace A
{
	/// <summary>
	/// The section of general settings in a config file (LRC): I is the file, DB the section's name.
	/// VUI's SUI builds on it. The language index and the two key texts are given by the config
	/// class that makes the section; no setting here reads them.
	/// </summary>
	public class DRC
	{
		public DRC(LRC config, int languageIndex, string startTime, string runTimeCount)
		{
			I = config;
		}

		public LRC I { get; private set; }

		public string DB {
			get { return "General"; }
		}

		public string Read(string key, string defaultValue)
		{
			return I.Read(DB, key) ?? defaultValue;
		}

		public void Write(string key, string value)
		{
			I.Write(DB, key, value);
		}

		public void Write(string key, bool value)
		{
			I.Z(DB, key, value);
		}

		public void Write(string key, int value)
		{
			I.Z(DB, key, value);
		}

		public bool Z(string key, bool defaultValue)
		{
			return I.AB(DB, key, defaultValue);
		}

		public int AB(string key, int defaultValue)
		{
			return I.BB(DB, key, defaultValue);
		}
	}
}
