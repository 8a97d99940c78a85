using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using A;
using PhoneTransfer;

namespace Tests.Program
{
	/// <summary>
	/// The tests' plug-in: a test registers this entry for platforms (in place of their plug-in's own
	/// entry, which comes back at the end), and the device manager makes a
	/// TestDevice of each phone of them (none: the bus alone). The phones are folders of a bus folder that
	/// PHONETRANSFER_DEVICES names, as DESIGN.md has them.
	/// </summary>
	internal sealed class TestPlugIn : IDisposable
	{
		public readonly string Bus = Path.Combine(Path.GetTempPath(), "pt-bus-" + Guid.NewGuid().ToString("N"));
		private readonly UFE[] platforms;
		private readonly Dictionary<UFE, Func<DGE, LMH>> replaced = new Dictionary<UFE, Func<DGE, LMH>>();

		public TestPlugIn(params UFE[] platforms)
		{
			this.platforms = platforms;
			Directory.CreateDirectory(this.Bus);
			Environment.SetEnvironmentVariable("PHONETRANSFER_DEVICES", this.Bus);
			foreach (UFE platform in platforms) {
				Func<DGE, LMH> entry;
				if (DeviceManager.Entries.TryGetValue(platform, out entry))
					this.replaced[platform] = entry;
				DeviceManager.Entries[platform] = phone => new TestDevice(phone);
			}
			PHE.I.Start();
		}

		/// <summary>Plugs a phone in: its folder and device.ini (the serial also serves as its IMEI), with the extra lines given.</summary>
		public void Plug(string folder, string platformName, string serial, string extra = "")
		{
			string phone = Path.Combine(this.Bus, folder);
			Directory.CreateDirectory(phone);
			// Written whole, then named device.ini, so the bus never reads it half written.
			File.WriteAllText(Path.Combine(phone, "device.tmp"), "platform=" + platformName + "\nname=" + folder + "\nmanufacturer=Maker\nmodel=Model\nserial=" + serial + "\nos=1.0\n" + extra);
			File.Move(Path.Combine(phone, "device.tmp"), Path.Combine(phone, "device.ini"));
		}

		public void Unplug(string folder)
		{
			Directory.Delete(Path.Combine(this.Bus, folder), true);
		}

		/// <summary>Waits until the condition holds (the bus and the slots work on their own threads).</summary>
		public static bool Until(Func<bool> condition)
		{
			for (int i = 0; i < 100; i++)
			{
				if (condition())
					return true;
				Thread.Sleep(50);
			}
			return condition();
		}

		public void Dispose()
		{
			PHE.I.Stop();
			// A plug-in's own entry comes back.
			foreach (UFE platform in this.platforms)
				DeviceManager.Entries.Remove(platform);
			foreach (KeyValuePair<UFE, Func<DGE, LMH>> entry in this.replaced)
				DeviceManager.Entries[entry.Key] = entry.Value;
			Environment.SetEnvironmentVariable("PHONETRANSFER_DEVICES", null);
			Directory.Delete(this.Bus, true);
		}
	}

	/// <summary>A connected phone of the tests' plug-in: device, info and connection in one.</summary>
	internal sealed class TestDevice : LMH, HIH, RYD, VYD
	{
		private readonly DGE phone;

		public TestDevice(DGE phone)
		{
			this.phone = phone;
		}

		public RYD AC => this;
		public HIH NC => this;
		public HMH MC => null;
		public RJH LB => null;
		public CKH SB => null;
		public NKH TB => null;
		public NMH GB => NMH.None;
		public VKH ZB => null;
		public GIH WB => null;
		public bool AB => true;
		public VNH PB => null;
		public AOH OB => null;
		public QNH QB => null;
		public JOH NB => null;
		public EPH YB => null;

		public UFE DR => this.phone.DR;
		public Version CR => new Version(1, 0);
		public string DisplayName => this.phone.IC;
		public string Manufacturer => this.phone.LU;
		public string Model => this.phone.MU;
		public string SerialNumber => this.phone.GU;
		public string IMEI => this.phone.GU;
		public string OSVersion => "1.0";
		public string Carrier => string.Empty;
		public Size ScreenSize => Size.Empty;
		public bool HasRoot => false;

		public bool BD => true;
		public ZYD ED => ZYD.Connected;
		public AZD FD => AZD.None;
		public YYD GD => YYD.Trusted;
		public FFE ZD => this.phone;
		public bool IsInitialized => true;
		public PromptPhase Phase { get; set; }

		public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state) => null;
		MMK RYD.ZB(GZD request, BKK callback, object state) => null;
		public MMK VB(BZD request, NZD options, BKK callback, object state) => null;
		public void CancelDetect() { }

		public event HZD RD;
		public event EZD QD;
		public event EventHandler WD;
		public event EventHandler PD;
		public event HZD StateChanged;
		public event EventHandler Lost;
		public event EventHandler Initialized;
		public event HZD Connecting;
		public event ConnectionStepEventHandler StepChanged;
	}
}
