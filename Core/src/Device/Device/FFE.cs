using System;

namespace A
{
	/// <summary>
	/// The descriptor of a connected phone or of a file that stands for one (RYD.ZD; 002_A's PXK and
	/// 012_A's BackupFileItem derive from it): its path or id WC, platform DR and names. Both
	/// subclasses give the path, five empty names, their kind, two empty strings and false; which
	/// name is which of IC (shown name), GU (id), LU (maker), MU (model) and JU (alias) follows their
	/// order of use in 002_A's JZK. The last three no file reads; they are not kept. ZP frees what a
	/// subclass holds. 009_A's DeviceController reads how the phone is reached (Transport) and
	/// listens for a change of the descriptor (Changed, which a subclass raises).
	/// </summary>
	public class FFE : IDisposable
	{
		public FFE(string path, string name, string id, string manufacturer, string model, string alias, UFE platform, string firstExtra, string secondExtra, bool flag)
		{
			this.WC = path;
			this.IC = name;
			this.GU = id;
			this.LU = manufacturer;
			this.MU = model;
			this.JU = alias;
			this.DR = platform;
		}

		public string WC { get; }

		public string IC { get; }

		public string GU { get; }

		public string LU { get; }

		public string MU { get; }

		public string JU { get; }

		public UFE DR { get; }

		public TransportKind Transport { get; set; }

		public event EventHandler Changed;

		protected void OnChanged()
		{
			EventHandler changed = this.Changed;
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		public void Dispose()
		{
			this.ZP(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void ZP(bool disposing)
		{
		}
	}
}
