using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Shares its first three members with SDM and adds SubStreamID. The two are separate
	/// interfaces with separate GUIDs, so neither can stand in for the other.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A83A0987-295E-476d-ABCE-CEA4294A1A78")]
	public interface RDM
	{
		/// <summary>
		/// Program ID within Transport or Program <see href="https://en.wikipedia.org/wiki/MPEG_transport_stream">stream</see>.
		/// </summary>
		int ProgramID { get; set; }

		/// <summary>
		/// Stream ID within appropriate program.
		/// </summary>
		int StreamID { get; set; }

		/// <summary>
		/// Set this property to true to copy input stream to output without re-encoding (fast mode).
		/// </summary>
		bool DirectCopy { get; set; }

		/// <summary>
		/// Sub stream ID for output stream.
		/// </summary>
		int SubStreamID { get; set; }
	}
}
