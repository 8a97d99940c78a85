using System;
using System.Collections.Generic;
using System.IO;

namespace A
{
	/// <summary>
	/// A session on the phone's content through the PC-connectivity API (HCK), on the phone's id: its
	/// contacts (1), text messages (4) or multimedia messages (5), opened when first used. nh counts
	/// the items, DB reads the message folders into Folders; a read reports how far it has come to
	/// AB (the name the part gives both the progress and the folder list: the list is Folders).
	/// </summary>
	internal class CEK : IDisposable
	{
		private string device;
		private int target;
		private IntPtr handle;
		private ZDK progress;
		private List<FEK> folders = new List<FEK>();

		public CEK(string device, int target)
		{
			this.device = device;
			this.target = target;
		}

		public ZDK AB
		{
			set { this.progress = value; }
		}

		public List<FEK> Folders
		{
			get { return this.folders; }
		}

		/// <summary>The session's handle; zero while the phone cannot be reached.</summary>
		protected IntPtr Handle
		{
			get
			{
				if (this.handle == IntPtr.Zero)
				{
					HCK.OpenContent(this.device, this.target, out this.handle);
				}
				return this.handle;
			}
		}

		/// <summary>Another kind of content: the session opens anew on it.</summary>
		protected int Target
		{
			set
			{
				this.Dispose();
				this.target = value;
			}
		}

		public int nh()
		{
			int count;
			Check(HCK.CountItems(this.Handle, out count));
			return count;
		}

		public void DB(int from, int to)
		{
			this.Report(from);
			this.folders.Clear();
			int id;
			string name;
			for (int index = 0; HCK.GetFolder(this.Handle, index, out id, out name) >= 0; index++)
			{
				this.folders.Add(new FEK(id, name));
			}
			this.Report(to);
		}

		public void Dispose()
		{
			if (this.handle != IntPtr.Zero)
			{
				HCK.CloseContent(this.handle);
				this.handle = IntPtr.Zero;
			}
		}

		/// <summary>Reads every item, one by one, reporting the progress from one percentage to the other.</summary>
		protected List<T> Read<T>(int from, int to, Func<int, T> read)
		{
			int count = this.nh();
			List<T> items = new List<T>(count);
			this.Report(from);
			for (int index = 0; index < count; index++)
			{
				items.Add(read(index));
				this.Report(from + (to - from) * (index + 1) / count);
			}
			return items;
		}

		/// <summary>A call the API refuses is an error: the phone is gone, or the item.</summary>
		protected static void Check(int result)
		{
			if (result < 0)
			{
				throw new IOException();
			}
		}

		private void Report(int percent)
		{
			if (this.progress != null)
			{
				this.progress(percent);
			}
		}
	}
}
