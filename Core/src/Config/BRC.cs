using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace A
{
	/// <summary>
	/// An INI-style settings file: "[section]" lines, each followed by its "key=value" lines
	/// (section and key names in any case). The file is read when the object is made and written
	/// again after each change. Times are kept as text to whole seconds, "2020-03-05 14:07:09".
	/// </summary>
	public class BRC
	{
		private const string TimeFormat = "yyyy-MM-dd HH:mm:ss";
		private readonly object sync = new object();
		private readonly Dictionary<string, Dictionary<string, string>> sections = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
		private readonly List<string> order = new List<string>();

		public BRC(string path)
		{
			FilePath = path;
			if (!File.Exists(path))
				return;
			string section = string.Empty;
			foreach (string raw in File.ReadAllLines(path)) {
				string line = raw.Trim();
				if (line.Length == 0 || line[0] == ';' || line[0] == '#')
					continue;
				if (line[0] == '[' && line[line.Length - 1] == ']') {
					section = line.Substring(1, line.Length - 2).Trim();
					Section(section);
					continue;
				}
				int equals = line.IndexOf('=');
				if (equals > 0)
					Section(section)[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
		}

		public string FilePath { get; private set; }

		/// <summary>The text stored under the key, or null.</summary>
		public string Read(string section, string key)
		{
			lock (sync) {
				Dictionary<string, string> keys;
				string value;
				return sections.TryGetValue(section, out keys) && keys.TryGetValue(key, out value) ? value : null;
			}
		}

		/// <summary>Stores the text under the key and writes the file.</summary>
		public void Write(string section, string key, string value)
		{
			lock (sync) {
				Section(section)[key] = value ?? string.Empty;
				var text = new StringBuilder();
				foreach (string name in order) {
					if (sections[name].Count == 0)
						continue;
					if (name.Length > 0)
						text.Append('[').Append(name).Append(']').AppendLine();
					foreach (KeyValuePair<string, string> entry in sections[name])
						text.Append(entry.Key).Append('=').Append(entry.Value).AppendLine();
				}
				string folder = Path.GetDirectoryName(FilePath);
				if (!string.IsNullOrEmpty(folder))
					Directory.CreateDirectory(folder);
				File.WriteAllText(FilePath, text.ToString());
			}
		}

		private Dictionary<string, string> Section(string name)
		{
			Dictionary<string, string> keys;
			if (!sections.TryGetValue(name, out keys)) {
				keys = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
				sections[name] = keys;
				order.Add(name);
			}
			return keys;
		}

		public bool AB(string section, string key, bool defaultValue)
		{
			bool value;
			return bool.TryParse(Read(section, key), out value) ? value : defaultValue;
		}

		/// <summary>Stores text as it is given.</summary>
		public void AB(string section, string key, string value)
		{
			Write(section, key, value);
		}

		public int BB(string section, string key, int defaultValue)
		{
			int value;
			return int.TryParse(Read(section, key), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
		}

		public DateTime EB(string section, string key, DateTime defaultValue)
		{
			DateTime value;
			return DateTime.TryParseExact(Read(section, key), TimeFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : defaultValue;
		}

		public void Z(string section, string key, bool value)
		{
			Write(section, key, value.ToString());
		}

		public void Z(string section, string key, int value)
		{
			Write(section, key, value.ToString(CultureInfo.InvariantCulture));
		}

		public void Z(string section, string key, DateTime value)
		{
			Write(section, key, value.ToString(TimeFormat, CultureInfo.InvariantCulture));
		}
	}
}
