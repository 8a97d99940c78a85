using System;

namespace A
{
	/// <summary>How a phone connects (LMH.GB, flags).</summary>
	[Flags]
	public enum NMH
	{
		None = 0,
		DEVICECONNECTION_FLAG_MULTIPLE = 1,
		DEVICECONNECTION_FLAG_TRIGGERABLE = 2,
		DEVICECONNECTION_FLAG_HAS_SUBMODES = 4,
		DEVICECONNECTION_FLAG_SUPPORTS_SERIES = 8,
		BlackBerry10 = 16,
	}
}
