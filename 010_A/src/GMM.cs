using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Result stream of an output stream (HDM.DB). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface GMM
	{
	}
}
