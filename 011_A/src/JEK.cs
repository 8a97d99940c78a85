using System;
using System.Drawing;

namespace A
{
	/// <summary>
	/// A Symbian phone, made by the device manager of a phone of that platform on the bus
	/// (DeviceManager.Entries). It reaches the phone through the PC-connectivity API by the id of its
	/// descriptor (AC.ZD.GU, the serial number): its contacts ZB (XDK), messages NB (XFK), pictures
	/// OB (CFK), documents QB (DGK), storage YB (AGK), counters XB (YFK) and file system MC (UEK),
	/// each made when first asked for. It is its own connection (AC) and info (NC), from the
	/// descriptor: connected until its phone leaves the bus. It has no apps, data exchange, call
	/// log or media library, and takes no device commands.
	/// </summary>
	internal class JEK : LMH, RYD, VYD, HIH
	{
		private DGE phone;
		private bool connected = true;
		private UEK fileSystem;
		private XDK contacts;
		private XFK messages;
		private CFK pictures;
		private DGK documents;
		private AGK storage;
		private YFK counters;

		public JEK(DGE phone)
		{
			this.phone = phone;
			this.fileSystem = new UEK(this);
			IHE.I.Removed += this.OnPhoneRemoved;
		}

		private void OnPhoneRemoved(DGE removed)
		{
			if (removed == this.phone)
			{
				this.connected = false;
				IHE.I.Removed -= this.OnPhoneRemoved;
			}
		}

		public RYD AC
		{
			get { return this; }
		}

		public HIH NC
		{
			get { return this; }
		}

		public UEK MC
		{
			get { return this.fileSystem; }
		}

		HMH LMH.MC
		{
			get { return this.fileSystem; }
		}

		public RJH LB
		{
			get { return null; }
		}

		public CKH SB
		{
			get { return null; }
		}

		public NKH TB
		{
			get { return null; }
		}

		public NMH GB
		{
			get { return NMH.None; }
		}

		public VKH ZB
		{
			get { return this.contacts ?? (this.contacts = new XDK(this)); }
		}

		public GIH WB
		{
			get { return null; }
		}

		public bool AB
		{
			get { return true; }
		}

		public VNH PB
		{
			get { return null; }
		}

		public AOH OB
		{
			get { return this.pictures ?? (this.pictures = new CFK(this.fileSystem)); }
		}

		public QNH QB
		{
			get { return this.documents ?? (this.documents = new DGK(this.fileSystem)); }
		}

		public JOH NB
		{
			get { return this.messages ?? (this.messages = new XFK(this)); }
		}

		public EPH YB
		{
			get { return this.storage ?? (this.storage = new AGK(this)); }
		}

		public BPH XB
		{
			get { return this.counters ?? (this.counters = new YFK(this)); }
		}

		public bool BD
		{
			get { return this.connected; }
		}

		public ZYD ED
		{
			get { return this.connected ? ZYD.Connected : ZYD.Disconnected; }
		}

		public AZD FD
		{
			get { return this.connected ? AZD.None : AZD.Disconnected; }
		}

		/// <summary>The API pairs with no phone.</summary>
		public YYD GD
		{
			get { return YYD.None; }
		}

		public FFE ZD
		{
			get { return this.phone; }
		}

		public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		MMK RYD.ZB(GZD request, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public MMK VB(BZD request, NZD options, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		/// <summary>The phone is there when the device is made: nothing sets it up.</summary>
		public bool IsInitialized
		{
			get { return true; }
		}

		public PromptPhase Phase { get; set; }

		public event HZD RD, StateChanged, Connecting;
		public event EventHandler WD, PD, Lost, Initialized;
		public event EZD QD;
		public event ConnectionStepEventHandler StepChanged;

		/// <summary>The device is made of a phone already found: there is no search to stop.</summary>
		public void CancelDetect()
		{
		}

		public UFE DR
		{
			get { return UFE.Symbian; }
		}

		public Version CR
		{
			get { return new Version(); }
		}

		public string DisplayName
		{
			get { return this.phone.IC; }
		}

		public string Manufacturer
		{
			get { return this.phone.LU; }
		}

		public string Model
		{
			get { return this.phone.MU; }
		}

		public string SerialNumber
		{
			get { return this.phone.GU; }
		}

		/// <summary>The API knows a phone by its serial number, its IMEI.</summary>
		public string IMEI
		{
			get { return this.phone.GU; }
		}

		public string OSVersion
		{
			get { return string.Empty; }
		}

		public string Carrier
		{
			get { return string.Empty; }
		}

		public Size ScreenSize
		{
			get { return Size.Empty; }
		}

		public bool HasRoot
		{
			get { return false; }
		}
	}
}
