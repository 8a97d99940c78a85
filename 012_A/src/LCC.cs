namespace A
{
	/// <summary>
	/// The files of one app in a backup (ICC.PS): a collection named after the app, of the category
	/// of app files, whose items (OCC) are files of this computer.
	/// </summary>
	internal class LCC : VVD<LCC.Record>, SNH, NJH, OJH, DNH, XVD
	{
		internal class Record : WVD
		{
			public string Title;
		}

		private readonly ICC owner;
		private readonly MCC files;

		public LCC(ICC owner, string title)
		{
			this.owner = owner;
			this.files = new MCC(this);
			this.AQ.Title = title;
		}

		/// <summary>Adds a file read from the backup, whose source is its app's package (or none).</summary>
		internal void ListAdd(int id, string path, GAC package)
		{
			OCC file = new OCC(this, id, path);
			file.GZ = package;
			this.files.ListAdd(file);
			file.YQ();
		}

		public override void YQ()
		{
			base.YQ();
			this.files.AcceptChanges();
		}

		public ICC GZ
		{
			get { return this.owner; }
		}

		public MCC IT
		{
			get { return this.files; }
		}

		TNH SNH.IT
		{
			get { return this.files; }
		}

		public string Title
		{
			get { return this.AQ.Title; }
		}

		public QJH Category
		{
			get { return QJH.Application; }
		}

		/// <summary>The app's name, which ICC finds it by.</summary>
		public string NC
		{
			get { return this.AQ.Title; }
		}

		object DNH.WC
		{
			get { return this.AQ.Title; }
		}
	}
}
