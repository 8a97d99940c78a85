// Part of the MonoMac stand-in: reads and writes XML property lists (Info.plist, the user
// defaults file) as Foundation objects: string, integer, real, true/false, data, array, dict.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace MonoMac.Foundation
{
	internal static class PropertyList
	{
		internal static NSObject Read(string path)
		{
			var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
			using (XmlReader reader = XmlReader.Create(path, settings)) {
				XElement root = XDocument.Load(reader).Root;
				XElement top = root.Name == "plist" ? root.Elements().FirstOrDefault() : root;
				if (top == null)
					throw new FormatException(path + ": an empty property list");
				return Value(top);
			}
		}

		static NSObject Value(XElement e)
		{
			switch (e.Name.LocalName) {
			case "string":
				return new NSString(e.Value);
			case "integer":
				return new NSNumber(long.Parse(e.Value.Trim(), CultureInfo.InvariantCulture));
			case "real":
				return new NSNumber(double.Parse(e.Value.Trim(), CultureInfo.InvariantCulture));
			case "true":
				return new NSNumber(true);
			case "false":
				return new NSNumber(false);
			case "data":
				return new NSData(Convert.FromBase64String(new string(e.Value.Where(c => !char.IsWhiteSpace(c)).ToArray())));
			case "array":
				var array = new NSMutableArray();
				foreach (XElement item in e.Elements())
					array.Add(Value(item));
				return array;
			case "dict":
				var dict = new NSDictionary();
				XElement[] items = e.Elements().ToArray();
				for (int i = 0; i + 1 < items.Length; i += 2) {
					if (items[i].Name.LocalName != "key")
						throw new FormatException("a dict entry without its key: <" + items[i].Name + ">");
					dict.Entries[new NSString(items[i].Value)] = Value(items[i + 1]);
				}
				return dict;
			}
			throw new FormatException("unknown property list element <" + e.Name + ">");
		}

		internal static void Write(string path, NSDictionary dict)
		{
			var doc = new XDocument(new XDocumentType("plist", "-//Apple//DTD PLIST 1.0//EN", "http://www.apple.com/DTDs/PropertyList-1.0.dtd", null),
				new XElement("plist", new XAttribute("version", "1.0"), Element(dict)));
			var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, IndentChars = "\t" };
			using (XmlWriter writer = XmlWriter.Create(path, settings))
				doc.Save(writer);
		}

		static XElement Element(NSObject obj)
		{
			if (obj is NSDictionary)
				return new XElement("dict", ((NSDictionary)obj).Entries.SelectMany(e => new[] { new XElement("key", e.Key.ToString()), Element(e.Value) }));
			if (obj is NSArray)
				return new XElement("array", ((NSArray)obj).Items.Select(Element));
			if (obj is NSData)
				return new XElement("data", Convert.ToBase64String(((NSData)obj).Bytes));
			var number = obj as NSNumber;
			if (number != null) {
				if (number.Value is bool)
					return new XElement((bool)number.Value ? "true" : "false");
				return new XElement(number.Value is double ? "real" : "integer", number.ToString());
			}
			return new XElement("string", obj.ToString());
		}
	}
}
