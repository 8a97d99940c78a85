using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Media information of a stream (HDM.FB). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface YLM
	{
	}
}
