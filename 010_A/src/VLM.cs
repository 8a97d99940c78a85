using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// First base interface of an output stream (HDM). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface VLM
	{
	}
}
