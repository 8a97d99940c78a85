using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Slots bind in declared order, one getter and one setter per property. FourCC uses the same
	/// packing as the video settings, first character in the low byte. Per its summary, MaxBitrate
	/// applies only while UseVBR is true.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("87EE9D6B-AAE5-43bd-A285-AA42DB66BA6F")]
	public interface PDM
	{
		/// <summary>
		/// Returns or sets codec <see href="https://msdn.microsoft.com/ru-ru/library/dd741066.aspx">4CC</see>signature. (use with caution)
		/// </summary>
		uint FourCC { get; set; }

		/// <summary>
		/// Returns or sets sampling rate.
		///</summary>
		int SampleRate { get; set; }

		/// <summary>
		/// Returns or sets total amount of audio channels or tracks.
		/// </summary>
		int Channels { get; set; }

		/// <summary>
		/// Returns or sets bitrate encoding for audio stream.
		/// </summary>
		int Bitrate { get; set; }

		/// <summary>
		/// Returns or sets <see cref="https://en.wikipedia.org/wiki/Variable_bitrate">VBR</see> encoding mode.
		/// </summary>
		bool UseVBR { get; set; }

		/// <summary>
		/// Returns or sets maximum bitrate for <see cref="https://en.wikipedia.org/wiki/Variable_bitrate">VBR</see> mode.
		/// </summary>
		int MaxBitrate { get; set; }

		/// <summary>
		/// Returns or sets a bit depth used for each sample snaping.
		/// </summary>
		int BitsPerSample { get; set; }
	}
}
