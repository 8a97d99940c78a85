using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Picture or thumbnail made by the engine (EDM.I, FDM.Image). Declared by the converter engine, which is not in this repository; no member is called
	/// here.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface THM
	{
	}
}
