using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Same first three members as RDM, but a separate interface with its own GUID. Slots bind in
	/// declared order.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("A7F44E11-BC90-41cc-BA5C-FD8BBBBB0A7A")]
	public interface SDM
	{
		/// <summary>
		/// Program ID inside Transport or Program <see href="https://en.wikipedia.org/wiki/MPEG_transport_stream">stream</see>.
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
	}
}
