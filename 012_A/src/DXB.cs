using System;
using System.Collections.Generic;
using WUL.BlackBerryBackup;

namespace A
{
	/// <summary>The applications of a backup's app list (BackupExchangeManager.Applications), found by their number.</summary>
	internal class DXB : List<DKH>, FKH
	{
		private readonly BackupExchangeManager manager;

		public DXB(BackupExchangeManager manager)
		{
			this.manager = manager;
		}

		public DKH UD(int id)
		{
			foreach (DKH application in this)
			{
				if (((ANH)application).WC == id)
				{
					return application;
				}
			}
			return null;
		}

		public DKH JB()
		{
			CXB application = new CXB(this.manager, new PXB());
			this.Add(application);
			return application;
		}
	}

	/// <summary>The update methods of a backup's applications (BackupExchangeManager.UpdateMethods).</summary>
	internal class EXB : List<IKH>, GKH
	{
		private readonly BackupExchangeManager manager;

		public EXB(BackupExchangeManager manager)
		{
			this.manager = manager;
		}

		public IKH JB()
		{
			FXB method = new FXB(this.manager, new SXB());
			this.Add(method);
			return method;
		}
	}

	/// <summary>An application of the app list, over its record: number WC, key GC, name IF, version JF.</summary>
	internal class CXB : DKH, EKH, ANH
	{
		private readonly BackupExchangeManager manager;
		private readonly PXB record;

		public CXB(BackupExchangeManager manager, PXB record)
		{
			this.manager = manager;
			this.record = record;
		}

		public int WC
		{
			get { return this.record.Id; }
		}

		public string GC
		{
			get { return this.record.Key; }
			set { this.record.Key = value; }
		}

		public string IF
		{
			get { return this.record.Name; }
			set { this.record.Name = value; }
		}

		public string JF
		{
			get { return this.record.Version; }
			set { this.record.Version = value; }
		}
	}

	/// <summary>
	/// An update method, over its record: made EQ, changed FQ, its application's key KQ and
	/// number JQ.
	/// </summary>
	internal class FXB : IKH, HKH
	{
		private readonly BackupExchangeManager manager;
		private readonly SXB record;

		public FXB(BackupExchangeManager manager, SXB record)
		{
			this.manager = manager;
			this.record = record;
		}

		public DateTime EQ
		{
			get { return this.record.Created; }
		}

		public DateTime FQ
		{
			get { return this.record.Modified; }
		}

		public string KQ
		{
			get { return this.record.Application; }
		}

		public int JQ
		{
			get { return this.record.Group; }
			set { this.record.Group = value; }
		}
	}
}
