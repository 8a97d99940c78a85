namespace A
{
	/// <summary>The kind of phone a backup is of (BackupMobileDevice.Kind), as its name tells it.</summary>
	internal class CCC
	{
		private readonly string name;

		public CCC(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return this.name;
		}
	}

	/// <summary>The model of phone a backup is of (BackupMobileDevice.Model), as its name and the way it is read tell it.</summary>
	internal class OXB
	{
		private readonly string name;
		private readonly KWB readKind;

		public OXB(string name, KWB readKind)
		{
			this.name = name;
			this.readKind = readKind;
		}

		public KWB ReadKind
		{
			get { return this.readKind; }
		}

		public override string ToString()
		{
			return this.name;
		}
	}

	/// <summary>The system of the phone a backup is of (BackupMobileDevice.OSVersion), as its name tells it.</summary>
	internal class SAC
	{
		private readonly string name;

		public SAC(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return this.name;
		}
	}
}
