using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Slots follow declared order, and the indexer reaches COM under the name BB. Per its summary,
	/// index 0 is the video stream.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("E5968106-FC26-4709-A73A-7A56218A3555")]
	public interface JDM
	{
		/// <summary>
		/// Sets input file name.
		/// </summary>
		LOM I { get; set; }

		/// <summary>
		/// Sets signature for input media file.
		/// </summary>
		uint Z { get; set; }

		/// <summary>
		/// Returns a number of input streams.
		/// </summary>
		int AB { get; }
		
		/// <summary>
		/// Returns a name for input stream at an appropriate index. 
		/// Index 0 returns the name of video stream.
		/// </summary>
		[IndexerName("BB")]
		string this[int Index] { get; }
	}
}
