using System;

namespace A
{
	/// <summary>A file's title GC, size SC, media type AD and dates PC (added) and BD (changed).</summary>
	public interface WIH
	{
		string GC { get; }

		long SC { get; }

		ZALRELIN.Device.MediaType AD { get; }

		DateTime PC { get; }

		DateTime BD { get; }
	}
}
