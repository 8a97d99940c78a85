// Stands in for MonoMac.Foundation.NSUrl: a URL, kept as its text.
using System;

namespace MonoMac.Foundation
{
	public class NSUrl : NSObject
	{
		readonly string text;

		public NSUrl(string urlString)
		{
			if (urlString == null)
				throw new ArgumentNullException("urlString");
			text = urlString;
		}

		public override string ToString()
		{
			return text;
		}
	}
}
