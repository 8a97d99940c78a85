using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Slots bind in declared order. AB is read-only, so it takes a single getter slot.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("42BEA95B-8A88-4b34-A88D-9975A0F372B4")]
	public interface NDM
	{
		/// <summary>Returns or sets video codec <see cref="https://msdn.microsoft.com/en-us/library/ms867195.aspx">4CC</see> id.</summary>
		uint I { get; set; }

		bool Z { get; set; }

		long AB { get; }

		bool BB { get; set; }

		bool CB { get; set; }
		
		ODM DB { get; }

		PDM EB { get; }

		QDM FB { get; }
	}
}
