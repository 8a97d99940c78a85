using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The messages of a thread (OOH.IT): UD finds one by number, JB makes one of a kind with two texts.</summary>
	public interface MOH : IEnumerable
	{
		ROH UD(int id);

		ROH JB(SOH kind, string first, string second);

		void Clear();

		bool UL(ROH message);

		void RemoveAt(int index);

		[IndexerName("VL")]
		ROH this[int index] { get; }
	}
}
