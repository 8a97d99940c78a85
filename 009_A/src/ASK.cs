using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using MonoMac.AppKit;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The updater. It reads the update feed, an appcast (RSS items whose enclosures carry
	/// sparkle:version), from the address the environment variable PHONETRANSFER_UPDATE_FEED gives
	/// (the stand-in in stubs/Servers), and compares the newest version with the program's
	/// CFBundleVersion. Z, the user's check, tells the result in an alert: UpdateAvailable with the
	/// new version, UpToDate with the program's, or UpdateError when no server answered or the feed
	/// cannot be read. With AutomaticallyChecksForUpdates on, it checks every UpdateCheckInterval
	/// seconds and speaks only of an update.
	/// </summary>
	public class ASK : NSObject
	{
		internal const string FeedVariable = "PHONETRANSFER_UPDATE_FEED";
		private static readonly XNamespace Sparkle = "http://www.andymatuschak.org/xml-namespaces/sparkle";

		private readonly object sync = new object();
		private bool automatic;
		private double interval = 24 * 60 * 60;
		private Timer timer;

		public ASK()
		{
		}

		/// <summary>
		/// Whom an install would tell (updater:willInstallUpdate:); this updater tells of updates and
		/// installs none.
		/// </summary>
		public NSObject Delegate { get; set; }

		public bool AutomaticallyChecksForUpdates {
			get { return automatic; }
			set {
				automatic = value;
				Schedule();
			}
		}

		public double UpdateCheckInterval {
			get { return interval; }
			set {
				interval = value;
				Schedule();
			}
		}

		/// <summary>The user's check for updates.</summary>
		public void Z(NSObject sender)
		{
			Check(true);
		}

		private void Schedule()
		{
			lock (sync) {
				if (timer != null)
					timer.Dispose();
				timer = null;
				if (automatic && interval > 0) {
					var period = TimeSpan.FromSeconds(interval);
					timer = new Timer(state => BeginInvokeOnMainThread(() => Check(false)), null, period, period);
				}
			}
		}

		private void Check(bool byUser)
		{
			string feed = Environment.GetEnvironmentVariable(FeedVariable);
			string newest;
			try {
				if (string.IsNullOrEmpty(feed))
					throw new WebException("no update feed is set");
				string appcast;
				using (var web = new WebClient())
					appcast = web.DownloadString(feed);
				newest = XDocument.Parse(appcast).Descendants("item")
					.Select(item => item.Element("enclosure"))
					.Where(enclosure => enclosure != null && enclosure.Attribute(Sparkle + "version") != null)
					.Select(enclosure => enclosure.Attribute(Sparkle + "version").Value)
					.OrderByDescending(ParseVersion)
					.FirstOrDefault();
				if (newest == null)
					throw new XmlException("the feed lists no version");
			} catch (WebException) {
				if (byUser)
					Tell("UpdateError", "no update server answered");
				return;
			} catch (UriFormatException) {
				if (byUser)
					Tell("UpdateError", "no update server answered");
				return;
			} catch (XmlException) {
				if (byUser)
					Tell("UpdateError", "the update feed cannot be read");
				return;
			}
			NSObject version = NSBundle.MainBundle.ObjectForInfoDictionary("CFBundleVersion");
			string current = version == null ? string.Empty : version.ToString();
			if (ParseVersion(newest) > ParseVersion(current))
				Tell("UpdateAvailable", newest);
			else if (byUser)
				Tell("UpToDate", current);
		}

		/// <summary>A version such as 1.2.3; text that is not one counts as 0.</summary>
		private static Version ParseVersion(string text)
		{
			Version version;
			return Version.TryParse(text, out version) ? version : new Version(0, 0);
		}

		private static void Tell(string message, string info)
		{
			NSAlert.WithMessage(message, null, null, null, info).RunModal();
		}
	}
}
