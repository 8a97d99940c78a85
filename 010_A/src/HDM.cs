using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// COM sees only the members declared here, in declared order. VLM, TLM and ULM members are
	/// reached through their own interfaces, not through this vtable. Moving a property shifts
	/// every later slot.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("7989E375-2877-4f59-A52E-4287C122B8CD")]
	public interface HDM : VLM, TLM, ULM
	{
		/// <summary>
		/// Path to a thumbnail picture.
		/// </summary>
		string FileName { get; }
		
		/// <summary>
		/// Returns or sets encoding mode for representative frame.
		/// </summary>
		MNM Z { get; set; }

		RDM AB { get; }

		/// <summary>
		/// Returns item to set whether stream should be copied without re-encoding or not.
		/// </summary>
		SDM BB { get; }

		/// <summary>
		/// Returns or sets video encoding time for a specified frame in seconds.
		/// If video encoding mode has been set to eFrameLastFrame then TimeStart property
		/// returns total duration time for encoding 
		/// If video encoding mode is eFrameNull then TimeStart has no effect.
		/// Default value is 0.
		/// </summary>
		double TimeStart { get; set; }

		/// <summary>
		/// Returns or sets encoding time for the last encoded frame in seconds.
		/// </summary>
		double CB { get; set; }

		/// <summary>
		/// Returns pointer to the resulting stream.
		/// </summary>
		GMM DB { get; }

		/// <summary>
		/// Returns type of stream.
		/// </summary>
		HMM EB { get; }

		/// <summary>
		/// Returns smart pointer to <a href="MediaInfo.html">MediaInfo</a> class instance.
		/// </summary>
		YLM FB { get; }
	}
}
