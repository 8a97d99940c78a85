using System;
using System.Runtime.InteropServices;

namespace A
{
	[ComVisible(true), Guid("F6A1ED72-4062-4308-8657-3D23CAEFF60F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface KDM
	{
		/// <summary>
		/// PreserveSig returns the HRESULT as int instead of throwing.
		/// </summary>
		[PreserveSig]
		int CC();

		[PreserveSig]
		int EC();

		[PreserveSig]
		int FC();

		[PreserveSig]
		int GC();
	}
}
