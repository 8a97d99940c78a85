using System.Runtime.InteropServices;

namespace A
{
	/// <summary>
	/// Slots bind in declared order. On this IUnknown interface each string crosses COM as a BSTR
	/// by default, so every getter and setter allocates and frees one.
	/// </summary>
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("07615CCD-F2D6-40af-8501-52B6C345EDE0")]
	public interface QDM
	{
		//////////////////////////////////////////////////
		// artist name tag from input stream is written as is
		string Artist { get; set; }

		//////////////////////////////////////////////////
		// song title tag from input stream is written as is
		string Title { get; set; }

		//////////////////////////////////////////////////
		// track number tag from input stream is written as is
		string TrackNumber { get; set; }

		//////////////////////////////////////////////////
		// album name tag from input stream is written as is
		string Album { get; set; }

		//////////////////////////////////////////////////
		// year tag from input stream is written as is
		string Year { get; set; }

		//////////////////////////////////////////////////
		// genre tag from input stream is written as is
		string Genre { get; set; }

		//////////////////////////////////////////////////
		// publisher tag from input stream is written as is
		string Publisher { get; set; }
	}
}
