using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// COM binds these properties by vtable slot in declared order, one getter and one setter each.
	/// A new property belongs at the end, because moving one shifts every later slot. A FourCC
	/// packs four ASCII characters with the first in the low byte, e.g. 'A','B','C','D' gives
	/// 0x44434241. Per its summary, MaxBitrate applies only while UseVBR is true.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("17600BAD-2996-41c1-B9AC-A9CF406460CE")]
	public interface ODM
	{
		/// <summary>
		/// Returns or sets video codec <a href="http://msdn.microsoft.com/library/en-us/wceddraw5/html/wce50lrfourcc.asp">4CC</a> id.
		/// </summary>
		uint FourCC { get; set; }

		/// <summary>
		/// Returns or sets video frame width for the output stream.
		/// </summary>
		int Width { get; set; }

		/// <summary>
		/// Returns or sets video frame height for output stream.
		/// </summary>
		int Height { get; set; }

		/// <summary>
		/// Returns or sets video frame rate for the output stream.
		/// </summary>
		double FrameRate { get; set; }

		/// <summary>
		/// Returns or sets bitrate encoding for video stream.
		/// </summary>
		int Bitrate { get; set; }

		/// <summary>
		/// Returns or sets maximum bitrate encoding for video stream when
		/// <see cref="UseVBR">VBR</see> encoding activated.
		/// </summary>
		int MaxBitrate { get; set; }

		/// <summary>
		/// Returns or sets <see cref="https://en.wikipedia.org/wiki/Variable_bitrate">VBR</see> encoding mode for video.
		/// </summary>
		bool UseVBR { get; set; }

		/// <summary>
		/// Returns or sets mode to scale frame to target resolution. See more details about ZoomMode in
		/// <see cref="WsMultimedia.Pinpoint.Core/frequentlyused.html">Frequentlyusedtypes</see>.
		/// </summary>
		ONM ZoomMode { get; set; }

		/// <summary>
		/// Returns or sets mode to interpolating frames of video. See more details about InterpolationMode in
		/// <see cref="WsMultimedia.Pinpoint.Core/frequentlyused.html">Frequentlyusedtypes</see>.
		/// </summary>
		PNM InterpolationMode { get; set; }
		
		///////////////////////////////////////////////
		// Returns or sets video streams parameters (used for internal purposes)
		uint Compression { get; set; }
		
		///////////////////////////////////////////////
		// Returns or sets video streams parameters
		int BitsDepth { get; set; }
		
		///////////////////////////////////////////////
		// Returns or sets Mpeg format
		RNM MpegFormat { get; set; }
		
		/////////////////////////////////////////////////
		// Returns or sets norm
		SNM Norm { get; set; }

		/////////////////////////////////////////////////
		// Returns or sets aspect
		TNM Aspect { get; set; }

		///////////////////////////////////////////////
		// Returns or sets field encoding
		bool FieldEnc { get; set; }
	}
}
