using System;
using A;
using ZALRELIN.Device;
using Xunit;

namespace Tests.Core
{
	/// <summary>The rules the device model's declarations carry: enum aliases and the lists' VL indexer.</summary>
	public class DeviceModelTests
	{
		private sealed class Call : WVD
		{
			public string Number;
		}

		private sealed class CallItem : VVD<Call>, QKH
		{
			public CallItem(string number)
			{
				this.AQ.Number = number;
			}

			public string SN => this.AQ.Number;

			public DateTime WN => DateTime.MinValue;

			public TimeSpan RK => TimeSpan.Zero;

			public RKH VQ => RKH.UnknownCallType;
		}

		// A call list as 002_A's SXK implements PKH, with the indexer mended from get_VL.
		private sealed class CallList : DataItemList<CallItem, QKH>, PKH
		{
			public QKH JB(string number, DateTime time, TimeSpan duration, RKH kind)
			{
				CallItem item = new CallItem(number);
				this.ListAdd(item);
				return item;
			}

			void PKH.RemoveAt(int index)
			{
				this.RemoveAt(index);
			}

			QKH PKH.this[int index]
			{
				get { return base[index]; }
			}
		}

		[Fact]
		public void A_list_interface_indexer_is_named_VL_and_reaches_the_implementer_items()
		{
			PKH calls = new CallList();
			calls.JB("1", DateTime.MinValue, TimeSpan.Zero, RKH.IncomingCallType);
			calls.JB("2", DateTime.MinValue, TimeSpan.Zero, RKH.OutgoingCallType);

			Assert.Equal("2", calls[1].SN);
			// Plug-ins compiled against the obfuscated contract call the accessor get_VL.
			Assert.Equal("2", ((QKH)typeof(PKH).GetMethod("get_VL").Invoke(calls, new object[] { 1 })).SN);
		}

		/// <summary>Each alias has the value that the code of another part casts or compares with.</summary>
		[Theory]
		[InlineData(WipeCategory.Application, 2)] // 003_A wipes apps on the stage 009_A's YSI starts as (WipeCategory)2
		[InlineData(WipeCategory.Account, 4)]
		[InlineData(WipeCategory.User, 8)]
		[InlineData(WipeCategory.SecondaryStorage, 32)]
		[InlineData(WipeStep.Applications, 3)] // and YSI waits for (WipeStep)3 after it
		[InlineData(WipeStep.Accounts, 4)]
		[InlineData(WipeStep.Users, 5)]
		[InlineData(ZALRELIN.Device.MediaType.Ringtone, 256)] // 009_A's DUI names it, its JTI counts (MediaType)256
		[InlineData(ZALRELIN.Device.MediaType.Media, (int)ZALRELIN.Device.MediaType.Music)]
		[InlineData(UFE.Windows_Phone, (int)UFE.WinPhone)]
		[InlineData(UFE.BackupFile, 64)] // JTI refuses a (UFE)64 target
		[InlineData(ALH.C, 2)] // 009_A's phone labels; 011_A registers them under (ALH)2
		[InlineData(ALH.EC, 128)]
		public void An_alias_has_the_value_the_code_compares_with(Enum alias, int compared)
		{
			Assert.Equal(compared, Convert.ToInt32(alias));
		}
	}
}
