using System.Xml;

namespace A
{
	internal sealed class XCC
	{
		/// <summary>
		/// Null passes through. A non-XmlNode value throws InvalidCastException.
		/// </summary>
		internal static XmlNode I(object value)
		{
			return (XmlNode)value;
		}
	}
}
