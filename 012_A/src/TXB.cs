using System;
using System.Collections.Generic;
using WUL.BlackBerryBackup;
using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// The call log of a backup device (BackupMobileDevice.Configuration, LMH.TB): the calls of its
	/// backup's call log (calllog.xml), read when it is made.
	/// </summary>
	internal class TXB : NKH
	{
		private readonly BackupMobileDevice device;
		private readonly string name;
		private readonly Calls calls = new Calls();

		public TXB(BackupMobileDevice device, string name)
		{
			this.device = device;
			this.name = name;
			if (device.IsValid)
			{
				foreach (CalllogRecord record in device.Backup.XB<CalllogRecord>() ?? new CalllogRecord[0])
				{
					this.calls.Add(new Call(record));
				}
			}
		}

		public PKH LE
		{
			get { return this.calls; }
		}

		/// <summary>The calls of the log.</summary>
		internal class Calls : List<QKH>, PKH
		{
			public QKH JB(string number, DateTime time, TimeSpan duration, RKH kind)
			{
				CalllogRecord record = new CalllogRecord();
				record.Number = number;
				record.Time = time;
				record.Duration = duration.TotalSeconds;
				record.CallType = kind;
				Call call = new Call(record);
				this.Add(call);
				return call;
			}

			QKH PKH.this[int index]
			{
				get { return this[index]; }
			}
		}

		/// <summary>One call, over its record; the duration is kept in seconds.</summary>
		internal class Call : QKH
		{
			private readonly CalllogRecord record;

			public Call(CalllogRecord record)
			{
				this.record = record;
			}

			public string SN
			{
				get { return this.record.Number; }
			}

			public DateTime WN
			{
				get { return this.record.Time; }
			}

			public TimeSpan RK
			{
				get { return TimeSpan.FromSeconds(this.record.Duration); }
			}

			public RKH VQ
			{
				get { return this.record.CallType; }
			}
		}
	}
}
