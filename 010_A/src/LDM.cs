using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Dual, so also callable via IDispatch. Z returns its HRESULT as int.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual), Guid("A965E859-77E7-4878-AB1F-CBC8A51A1D02")]
	public interface LDM
	{
		[PreserveSig]
		int Z(QLM rolestep, int progress, int totalProgress);
	}
}
