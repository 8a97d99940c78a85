using System.Collections.Generic;
using System.Collections.Specialized;
using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The registration: the program's application key (from its Info.plist), and the name and key
	/// the user registers with. The licence server decides on a key (Register, through EKE); the
	/// licence it would grant is the vendor's and cannot be checked here, so no answer registers the
	/// program: AB() stays false and the program keeps its trial limits.
	/// </summary>
	public class CBJ : NSObject
	{
		private string appKey;
		private string name;
		private string key;

		public CBJ()
		{
		}

		/// <summary>
		/// Takes the application key and a saved licence (empty: none); true when the application
		/// key is there. A saved licence, like a server's, cannot be checked here.
		/// </summary>
		public bool DB(string applicationKey, string savedLicense)
		{
			appKey = applicationKey;
			return !string.IsNullOrEmpty(applicationKey);
		}

		/// <summary>Whether the program is registered: never, as no licence can be checked here.</summary>
		public bool AB()
		{
			return false;
		}

		/// <summary>The name registered with (the user's e-mail), or null.</summary>
		public string EB()
		{
			return name;
		}

		/// <summary>The key registered with, or null.</summary>
		public string GB()
		{
			return key;
		}

		/// <summary>
		/// Sends the name and key to the licence server and gives back its answer: why it refused,
		/// or that no server answered. The program stays unregistered.
		/// </summary>
		public string Register(string userName, string userKey)
		{
			name = userName;
			key = userKey;
			var fields = new NameValueCollection { { "app", appKey ?? string.Empty }, { "name", userName ?? string.Empty }, { "key", userKey ?? string.Empty } };
			Dictionary<string, string> answer = EKE.Post("register", fields);
			if (answer == null)
				return "no licence server answered";
			string info;
			return answer.TryGetValue("info", out info) ? info : string.Empty;
		}
	}
}
