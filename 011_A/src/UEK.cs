using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// The phone's file system through the PC-connectivity API (HCK), on the phone's id: VB() opens
	/// it, giving its handle (zero when the phone is not there), and VB(handle) closes it again; RB
	/// lists a folder's folders and QB its files; Z copies a file out to a target, I copies one in
	/// from a source, DB opens one to read. Paths join as the phone's do (UB: SymbianPathHelper).
	/// Device is the phone, the property the part names VB beside the two methods of that name.
	/// </summary>
	internal class UEK : HMH, IMH
	{
		/// <summary>The search AGK makes of the root, which UEK makes of every folder.</summary>
		private const int FindOptions = 128;

		private JEK device;

		public UEK(JEK device)
		{
			this.device = device;
		}

		public JEK Device
		{
			get { return this.device; }
		}

		public IMH UB
		{
			get { return this; }
		}

		string IMH.I(string first, string second)
		{
			return SymbianPathHelper.Combine(first, second);
		}

		public IntPtr VB()
		{
			IntPtr handle;
			if (HCK.OpenFileSystem(this.device.AC.ZD.GU, out handle) < 0)
			{
				return IntPtr.Zero;
			}
			return handle;
		}

		public bool VB(IntPtr handle)
		{
			return HCK.CloseFileSystem(handle) >= 0;
		}

		public JMH[] RB(string path, IntPtr handle)
		{
			return this.Find(path, handle, true);
		}

		public JMH[] QB(string path, IntPtr handle)
		{
			return this.Find(path, handle, false);
		}

		public MMK Z(string path, VYJ target, BKK callback, object state)
		{
			RLK task = new RLK(delegate(RLK self, object argument)
			{
				using (Stream stream = target.QB(FileOptions.None))
				{
					return this.Read(path, stream, self);
				}
			}, null, callback, state);
			task.FB();
			return task;
		}

		public MMK I(string path, ZYJ source, BKK callback, object state)
		{
			RLK task = new RLK(delegate(RLK self, object argument)
			{
				using (Stream stream = source.PB(FileOptions.None))
				{
					return this.Write(path, stream, self);
				}
			}, null, callback, state);
			task.FB();
			return task;
		}

		/// <summary>The phone's files are opened to be read: the file is read whole.</summary>
		public Stream DB(string path, PUK mode, FileOptions options)
		{
			if (mode != PUK.Read)
			{
				throw new NotSupportedException();
			}
			MemoryStream stream = new MemoryStream();
			if (!this.Read(path, stream, null))
			{
				throw new FileNotFoundException(null, path);
			}
			stream.Position = 0;
			return stream;
		}

		/// <summary>A folder the API cannot search is an error, so that a scan over it fails.</summary>
		private JMH[] Find(string path, IntPtr handle, bool folders)
		{
			IntPtr find = IntPtr.Zero;
			if (HCK.I(handle, FindOptions, ref find, path) < 0)
			{
				throw new DirectoryNotFoundException(path);
			}
			List<JMH> entries = new List<JMH>();
			IntPtr info = Marshal.AllocCoTaskMem(Marshal.SizeOf(Type.GetTypeFromHandle(XBKTypeHandle.Get())));
			try
			{
				while ((folders ? HCK.Z(find, info) : HCK.NextFile(find, info)) >= 0)
				{
					entries.Add(new JMH((XBK)Marshal.PtrToStructure(info, Type.GetTypeFromHandle(XBKTypeHandle.Get())), folders));
					HCK.GB(info);
				}
			}
			finally
			{
				Marshal.FreeCoTaskMem(info);
				HCK.BB(find);
			}
			return entries.ToArray();
		}

		/// <summary>Copies a file of the phone into the stream, block by block; a stop asked of the task ends it.</summary>
		private bool Read(string path, Stream stream, TLK task)
		{
			byte[] block = null;
			FileDataCallback write = delegate(int function, ref int last, int size, ref int length, IntPtr data)
			{
				if (block == null || block.Length < length)
				{
					block = new byte[length];
				}
				Marshal.Copy(data, block, 0, length);
				stream.Write(block, 0, length);
				return task != null && task.QB ? 1 : 0;
			};
			IntPtr handle = this.VB();
			try
			{
				return HCK.ReadFile(handle, path, write) >= 0;
			}
			finally
			{
				this.VB(handle);
			}
		}

		/// <summary>Copies the stream into a file of the phone, block by block; a stop asked of the task ends it.</summary>
		private bool Write(string path, Stream stream, TLK task)
		{
			byte[] block = null;
			FileDataCallback read = delegate(int function, ref int last, int size, ref int length, IntPtr data)
			{
				if (block == null)
				{
					block = new byte[size];
				}
				length = stream.Read(block, 0, size);
				Marshal.Copy(block, 0, data, length);
				return task != null && task.QB ? 1 : 0;
			};
			IntPtr handle = this.VB();
			try
			{
				return HCK.WriteFile(handle, path, read) >= 0;
			}
			finally
			{
				this.VB(handle);
			}
		}
	}
}
