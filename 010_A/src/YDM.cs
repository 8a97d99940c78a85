using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Object an engine call hands back (AFM casts to it). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface YDM
	{
	}
}
