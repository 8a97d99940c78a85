namespace A
{
	/// <summary>
	/// A phone's USB descriptor (DGE.XU): the name JB it shows, its serial OB, and its bulk-out XB,
	/// bulk-in WB and interrupt GB endpoints (002_A logs them), which the bus of folders does not
	/// report (0).
	/// </summary>
	public class UsbDescriptor
	{
		public UsbDescriptor(string name, string serial)
		{
			this.JB = name;
			this.OB = serial;
		}

		public string JB { get; }

		public string OB { get; }

		public int XB { get; }

		public int WB { get; }

		public int GB { get; }
	}
}
