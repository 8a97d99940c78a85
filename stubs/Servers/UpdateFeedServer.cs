// Stands in for the program's update feed (009_A's ASK, reached through
// PHONETRANSFER_UPDATE_FEED): an appcast, at FeedUrl, that lists one version of the program.
using System.Collections.Specialized;
using System.Security;

namespace Servers
{
	public sealed class UpdateFeedServer : LoopbackServer
	{
		readonly string version;

		public UpdateFeedServer(string version)
		{
			this.version = version;
		}

		public string FeedUrl {
			get { return Url + "appcast.xml"; }
		}

		protected override string ContentType {
			get { return "application/rss+xml; charset=utf-8"; }
		}

		protected override string Answer(string page, NameValueCollection fields)
		{
			if (page != "appcast.xml")
				return null;
			string v = SecurityElement.Escape(version);
			return "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
				"<rss version=\"2.0\" xmlns:sparkle=\"http://www.andymatuschak.org/xml-namespaces/sparkle\">\n" +
				"<channel><title>PhoneTransfer</title>\n" +
				"<item><title>Version " + v + "</title>" +
				"<enclosure url=\"" + Url + "PhoneTransfer-" + v + ".zip\" sparkle:version=\"" + v + "\" type=\"application/octet-stream\"/></item>\n" +
				"</channel></rss>\n";
		}
	}
}
