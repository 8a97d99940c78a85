using System;
using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// COM binds these members by vtable slot in declared order. KDM's members are reached through
	/// a separate KDM interface, not through this vtable. Reordering members breaks callers.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("B1C1AA46-ECD6-4B1E-85A6-F2A0031EA470")]
	public interface DDM : KDM
	{
		/// <summary>Returns/sets path for destination converted file.</summary>
		string SB { get; set; }

		/// <summary>Returns item to set video encoding parameters. </summary>
		NDM TB { get; }

		/// <summary>Returns/sets item to set audio encoding parameters</summary>
		IDM UB { get; set; }

		/// <summary>Returns item to access to input streams.</summary>
		JDM VB { get; }

		/// <summary>Returns item to access output streams.</summary>
		GDM WB { get; }

		LDM XB { get; set; }

		/// <summary>Returns object to subtitles stream "burning" access.</summary>
		FDM YB { get; }

		EDM ZB { get; }

		EPC AC { get; set; }
	}
}
