// Stands in for the program's analytics and licence server (009_A's EKE and CBJ, reached through
// PHONETRANSFER_LICENSE_SERVER). It keeps the usage events it is sent (page "collect"), and it
// refuses every key: a licence check ("check") answers the Location licence, which withdraws a
// registration, and a registration ("register") answers refused.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Servers
{
	public sealed class LicenseServer : LoopbackServer
	{
		public const string Refusal = "the licence server refuses this key";
		readonly List<string> events = new List<string>();

		/// <summary>The usage events received, each "kind name=value".</summary>
		public string[] Events {
			get {
				lock (events)
					return events.ToArray();
			}
		}

		protected override string Answer(string page, NameValueCollection fields)
		{
			switch (page) {
			case "collect":
				lock (events)
					events.Add(fields["kind"] + " " + fields["name"] + "=" + fields["value"]);
				return "result=ok\n";
			case "check":
				return "license=Location\ninfo=" + Refusal + "\n";
			case "register":
				return "result=refused\ninfo=" + Refusal + "\n";
			}
			return null;
		}
	}
}
