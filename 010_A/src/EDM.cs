using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Bound by vtable slot; keep the member and parameter order unchanged.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("BF3137F9-F0FA-48ee-9D81-E7C281F593FC")]
	public interface EDM
	{
		THM I(int Width, int Height);
	}
}
