using System;

namespace A
{
	using Syromex.iTunes;

	using System.Xml.XPath;
	using System.Xml;

    /// <summary>
    /// Shared date and XML helpers for the record classes.
    /// </summary>
    public static class RecordHelper
    {
        /// <summary>
        /// The stored value is an unsigned 32-bit stamp, widened to long before conversion.
        /// </summary>
        public static DateTime ReadLocalDate(byte[] data, int offset, GTG endian)
        {
			return	OVG.I((long)HTG.ej(data, offset, endian), DateTimeKind.Local);
        }

        public static void WriteLocalDate(byte[] data, int offset, DateTime value, GTG endian)
        {
			byte[] buffer = data;
			int position = offset;
			uint stamp;
			// DateTime.MinValue is stored as stamp 0. Every other value is first converted to
			// local time and then truncated to 32 bits.
			if (DateTime.MinValue == value)
			{
				stamp = 0U;
			}
			else
			{
				// ToLocalTime treats a value of Unspecified kind as UTC.
				stamp = (uint)OVG.Z(value.ToLocalTime());
			}
			ITG.I(buffer, position, stamp, endian);
        }

        public static DateTime ReadUtcDate(byte[] data, int offset, GTG endian)
        {
			return	OVG.I((long)HTG.ej(data, offset, endian), DateTimeKind.Utc);
        }

        public static void WriteUtcDate(byte[] data, int offset, DateTime value, GTG endian)
        {
			byte[] buffer = data;
			int position = offset;
			uint stamp;
			// As with local dates, MinValue becomes 0. Other values are converted to UTC before
			// encoding.
			if (DateTime.MinValue == value)
			{
				stamp = 0U;
			}
			else
			{
				stamp = (uint)OVG.Z(value.ToUniversalTime());
			}
			ITG.I(buffer, position, stamp, endian);
        }
		public static void Initialize(LibraryDatabase library)
        {
        }
		//Add XML element
        public static void AppendValue(XmlElement parent, int offset, int length, string name, object value)
        {
            XmlElement xmlElement = parent.OwnerDocument.CreateElement(name);
            parent.AppendChild(xmlElement);
            xmlElement.SetAttribute(SVG.I(2773), (offset + 12).ToString(SVG.I(2786)));
            xmlElement.SetAttribute(SVG.I(2791), length.ToString(SVG.I(2786)));
            xmlElement.InnerText = value.ToString();
        }
		//Add array to XMLFile
        public static void AppendBytes(XmlElement parent, int offset, int length, byte[] data)
        {
            XmlElement xmlElement = parent.OwnerDocument.CreateElement(SVG.I(2804));
            XmlElement xmlElement2 = (XmlElement)parent.AppendChild(xmlElement);
            xmlElement.SetAttribute(SVG.I(2773), (offset + 12).ToString(SVG.I(2786)));
            xmlElement.SetAttribute(SVG.I(2791), length.ToString(SVG.I(2786)));
            xmlElement.InnerText = OVG.I(data, offset, length);
        }
    }
}
