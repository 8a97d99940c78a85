using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace A
{
	[ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("45FEA0D7-D96A-4F05-BF6E-C7298DCA262D")]
	public interface GDM
	{
		/// <summary>
		/// Appends new stream with specified parameters to a list.
		/// </summary>
		/// <param name="FileName">path to a thumbnail picture</param>
		HDM I(string FileName, MNM fc, double Period);

		/// <summary>
		/// Appends new stream with specified parameters to a list.
		/// </summary>
		/// <param name="FileName">path to a thumbnail picture</param>
		HDM I(string FileName, BPC ErrorMode, MNM fc, double Period);

		/// <summary>Deletes stream at specified index.</summary>
		/// <param name="n">Index of the stream to be deleted.</param>
		void Z(int n);

		/// <summary>
		///  Deletes all streams in a list.
		/// </summary>
		void AB();

		/// <summary>
		/// Returns total number of streams in a list.
		/// </summary>
		int BB { get; }

		/// <summary>
		/// Returns stream at specified index.
		/// </summary>
		[IndexerName("CB")]
		HDM this [int Index] { get; }
	}
}
