using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Each property takes a getter slot then a setter slot, in declared order. Add members only at
	/// the end, or callers reach the wrong slot.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("8BD0DA4D-1435-4e5b-BAE8-89E864BEE92B")]
	public interface FDM
	{
		/// <summary>
		/// Returns or sets alignment for subtitles on video frame.
		/// </summary>
		SQM Align { get; set; }

		/// <summary>
		/// Returns or sets subtitle image.
		/// </summary>
		THM Image { get; set; }

		/// <summary>
		/// Returns or sets coordinates and size for subtitle on frame.
		/// </summary>
		VNM Bounds { get; set; }

		/// <summary>
		/// Returns or sets subtitle opacity.
		/// </summary>
		int Opacity { get; set; }

		/// <summary>
		/// Returns or sets time for a subtitle to start draw on thesource stream.
		/// </summary>
		long StartTime { get; set; }

		/// <summary>
		/// Returns or sets time of a subtitle duration on thesource steam.
		/// </summary>
		long Duration { get; set; }
	}
}
