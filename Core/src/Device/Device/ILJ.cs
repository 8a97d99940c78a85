using System.Collections.Generic;
using System.Globalization;

namespace A
{
	/// <summary>
	/// A service of a phone connection: the values it gives by name (001_A's IDeviceConnection.OpenService
	/// gives one, and BDG reads figures out of it through the static I). 006_A's helper BVB names it
	/// too, as a static slot.
	/// </summary>
	public class ILJ
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public ILJ()
		{
		}

		public ILJ(IEnumerable<KeyValuePair<string, string>> values)
		{
			foreach (KeyValuePair<string, string> value in values)
			{
				this.values[value.Key] = value.Value;
			}
		}

		/// <summary>The value of the name as a number; 0 when the service has none (or no number) under it.</summary>
		public static long I(ILJ service, string name)
		{
			string text;
			long value;
			return service.values.TryGetValue(name, out text) && long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0L;
		}

		public string this[string name]
		{
			get
			{
				string text;
				return this.values.TryGetValue(name, out text) ? text : null;
			}
		}
	}
}
