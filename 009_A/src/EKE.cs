using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The usage data and the licence check. Both go to the program's server, whose address the
	/// environment variable PHONETRANSFER_LICENSE_SERVER gives (the stand-in in stubs/Servers); with
	/// none set, or when it does not answer, the usage data are dropped and the check tells that no
	/// server answered. A usage event is sent on a worker thread as it comes: I sets a value, Z adds
	/// one, AB marks one. The licence check (DB) waits for the answer and passes the licence type on
	/// to RegCheckDelegate. The server answers "key=value" lines.
	/// </summary>
	public class EKE : NSObject
	{
		internal const string ServerVariable = "PHONETRANSFER_LICENSE_SERVER";

		private string userKey = string.Empty;

		public EKE()
		{
		}

		/// <summary>The product the usage data are about.</summary>
		public string DataCollectPID { get; set; }

		public DKE RegCheckDelegate { get; set; }

		/// <summary>Begins the session: the first event of the usage data.</summary>
		public void EB()
		{
			Collect("start", "session", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		/// <summary>The user's registration key the usage data go with (empty when not registered).</summary>
		public void CB(string key)
		{
			userKey = key ?? string.Empty;
		}

		public void I(string name, string value)
		{
			Collect("set", name, value);
		}

		public void Z(string name, string value)
		{
			Collect("add", name, value);
		}

		public void AB(string name, string value)
		{
			Collect("mark", name, value);
		}

		/// <summary>
		/// Asks the server which licence the key has. The answer goes to RegCheckDelegate; true
		/// when the licence stays (Free or Particular). False, and no answer passed on, when no
		/// server answered.
		/// </summary>
		public bool DB(string product, string version, string key, string channel, GKE state)
		{
			var fields = new NameValueCollection {
				{ "pid", DataCollectPID }, { "product", product }, { "version", version },
				{ "key", key }, { "channel", channel }, { "state", state.ToString() }
			};
			Dictionary<string, string> answer = Post("check", fields);
			string text;
			FKE licenseType;
			if (answer == null || !answer.TryGetValue("license", out text) || !Enum.TryParse(text, out licenseType)) {
				OUK.I("licence check: no licence server answered", NUK.Info);
				return false;
			}
			string info;
			answer.TryGetValue("info", out info);
			if (RegCheckDelegate != null)
				RegCheckDelegate.I(licenseType, info);
			return licenseType != FKE.Location;
		}

		private void Collect(string kind, string name, string value)
		{
			var fields = new NameValueCollection {
				{ "pid", DataCollectPID }, { "key", userKey }, { "kind", kind }, { "name", name }, { "value", value }
			};
			ThreadPool.QueueUserWorkItem(state => Post("collect", fields));
		}

		/// <summary>
		/// Posts the fields to the server's page and reads its "key=value" lines; null when no server
		/// is set or none answered. CBJ registers through it too.
		/// </summary>
		internal static Dictionary<string, string> Post(string page, NameValueCollection fields)
		{
			string server = Environment.GetEnvironmentVariable(ServerVariable);
			if (string.IsNullOrEmpty(server))
				return null;
			var form = new NameValueCollection();
			foreach (string name in fields.AllKeys)
				form.Add(name, fields[name] ?? string.Empty);
			try {
				string answer;
				using (var web = new WebClient()) {
					web.Encoding = Encoding.UTF8;
					answer = Encoding.UTF8.GetString(web.UploadValues(server.TrimEnd('/') + "/" + page, form));
				}
				var lines = new Dictionary<string, string>();
				foreach (string line in answer.Split('\n')) {
					int equals = line.IndexOf('=');
					if (equals > 0)
						lines[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
				}
				return lines;
			} catch (WebException) {
				return null;
			} catch (UriFormatException) {
				return null;
			} catch (IOException) {
				return null;
			}
		}
	}
}
