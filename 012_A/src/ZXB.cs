using System;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>
	/// The connection of a backup device (BackupMobileDevice.Controller): a file on this computer,
	/// connected while it is there, described by its BackupFileItem. A backup takes no command:
	/// a request ends at once, as not done.
	/// </summary>
	internal class ZXB : RYD, VYD
	{
		private readonly BackupMobileDevice device;
		private readonly BackupFileItem file;

		public ZXB(BackupMobileDevice device, JWB backup)
		{
			this.device = device;
			this.file = new BackupFileItem(backup.FileName);
		}

		public BackupMobileDevice Device
		{
			get { return this.device; }
		}

		public bool BD
		{
			get { return System.IO.File.Exists(this.file.FilePath); }
		}

		public ZYD ED
		{
			get { return this.BD ? ZYD.Connected : ZYD.Disconnected; }
		}

		public AZD FD
		{
			get { return this.BD ? AZD.None : AZD.Disconnected; }
		}

		public YYD GD
		{
			get { return this.device.ConnectionType; }
		}

		public FFE ZD
		{
			get { return this.file; }
		}

		public bool IsInitialized
		{
			get { return true; }
		}

		public PromptPhase Phase { get; set; }

		public event HZD RD, StateChanged, Connecting;
		public event EventHandler WD, PD, Lost, Initialized;
		public event EZD QD;
		public event ConnectionStepEventHandler StepChanged;

		public MMK UB(CZD command, IntPtr argument, NZD options, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public MMK ZB(GZD request, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		public MMK VB(BZD request, NZD options, BKK callback, object state)
		{
			return new GMK(false, callback, state);
		}

		/// <summary>A file is not searched for, so there is nothing to stop.</summary>
		public void CancelDetect()
		{
		}
	}
}
