using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Engine object kept in a process-wide slot (the helpers' static fields). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface UHM
	{
	}
}
