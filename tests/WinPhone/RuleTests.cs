using System;
using System.Collections.Generic;
using System.Linq;
using A;
using Xunit;
using ZALRELIN.Device.BlackBerry.Serialization;
using ZALRELIN.WindowsPhone.SyncServices;

namespace Tests.WinPhone
{
	/// <summary>The rules 002_A's jobs rest on: the call-log record parsers, the contact labels and numbers.</summary>
	public class RuleTests
	{
		/// <summary>A record: its 13-byte header (type, size, kind, field count, id), then fields of length, type and payload.</summary>
		private static byte[] Record(params (byte type, byte[] payload)[] fields)
		{
			var bytes = new List<byte>();
			bytes.AddRange(BitConverter.GetBytes((short)1));
			bytes.AddRange(BitConverter.GetBytes(500));
			bytes.Add(0);
			bytes.AddRange(BitConverter.GetBytes((short)fields.Length));
			bytes.AddRange(BitConverter.GetBytes(9));
			foreach (var field in fields) {
				bytes.AddRange(BitConverter.GetBytes((short)field.payload.Length));
				bytes.Add(field.type);
				bytes.AddRange(field.payload);
			}
			bytes.AddRange(new byte[3]);
			return bytes.ToArray();
		}

		private static byte[] Text(string text)
		{
			return System.Text.Encoding.UTF8.GetBytes(text);
		}

		[Fact]
		public void TheCallLogParsersReadTheirOwnFieldCodes()
		{
			var access = new AccessCallLogParser<CalllogRecord>("[2-20]");
			byte[] accessRecord = Record((2, new byte[] { 3 }), (3, BitConverter.GetBytes(42)), (12, Text("555\0")), (0x1F, Text("Ann\0")));
			Assert.Equal(accessRecord.Length, access.Parse(accessRecord, 0));
			Assert.Equal(RKH.MissedCallType, access.Record.CallType);
			Assert.Equal(42.0, access.Record.Duration);
			Assert.Equal("555", access.Record.Number);
			Assert.Equal("Ann", access.Record.ContactName);
			// Another format leaves the call type unknown.
			var other = new AccessCallLogParser<CalllogRecord>("[1-10]");
			other.Parse(accessRecord, 0);
			Assert.Equal(RKH.UnknownCallType, other.Record.CallType);

			var phone = new PhoneCallLogParser<CalllogRecord>("wp7");
			byte[] phoneRecord = Record((4, new byte[] { 2 }), (5, Text("556")), (10, Text("Bo")), (10, Text("b")));
			phone.Parse(phoneRecord, 0);
			Assert.Equal(RKH.MissedCallType, phone.Record.CallType);
			Assert.Equal("556", phone.Record.Number);
			Assert.Equal("Bob", phone.Record.ContactName);
		}

		[Fact]
		public void ContactLabelsAreFoundByIdAndCategoryOrKeyAndNumbersByTheirDigits()
		{
			var labels = new ContactLabelList(null);
			Assert.Equal(EBL.I(510), labels.UD(2, ALH.Phone).SH);
			Assert.Equal(EBL.I(553), labels.UD(2, ALH.Email).SH);
			// A numeric key is an id; another is matched with any shared category bit.
			Assert.Equal(3, labels.UD(" 3", ALH.Email).WC);
			Assert.Equal(1, labels.UD(EBL.I(1240), ALH.InstantMessenger | ALH.Phone).WC);
			Assert.Null(labels.UD(EBL.I(1240), ALH.Phone));
			Assert.Equal(3, labels.QH(ALH.Event).Length);

			Assert.True(AUK.CB("+1 (555) 010-0100", "555 0100100", false));
			Assert.False(AUK.CB("+1 (555) 010-0100", "555 0100100", true));
			Assert.False(AUK.CB("", "", false));
		}
	}
}
