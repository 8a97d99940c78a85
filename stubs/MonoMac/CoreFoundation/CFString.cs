// Stands in for MonoMac.CoreFoundation.CFString. Its Handle, handed to the native stand-ins, points
// at its text as a NUL-terminated UTF-8 string; a CFString made from a handle reads that text.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace MonoMac.CoreFoundation
{
	public class CFString : IDisposable
	{
		readonly string text;
		bool owned;

		public CFString(string str)
		{
			if (str == null)
				throw new ArgumentNullException("str");
			text = str;
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			Handle = Marshal.AllocHGlobal(bytes.Length + 1);
			Marshal.Copy(bytes, 0, Handle, bytes.Length);
			Marshal.WriteByte(Handle, bytes.Length, 0);
			owned = true;
		}

		public CFString(IntPtr handle)
		{
			Handle = handle;
			int length = 0;
			if (handle != IntPtr.Zero)
				while (Marshal.ReadByte(handle, length) != 0)
					length++;
			var bytes = new byte[length];
			if (length > 0)
				Marshal.Copy(handle, bytes, 0, length);
			text = Encoding.UTF8.GetString(bytes);
		}

		public IntPtr Handle { get; private set; }

		public int Length {
			get { return text.Length; }
		}

		public override string ToString()
		{
			return text;
		}

		public void Dispose()
		{
			if (owned)
				Marshal.FreeHGlobal(Handle);
			owned = false;
			Handle = IntPtr.Zero;
		}
	}
}
