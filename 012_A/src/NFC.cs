using System.Xml;

namespace A
{
	internal sealed class NFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static XmlDocument I;
	}
}
