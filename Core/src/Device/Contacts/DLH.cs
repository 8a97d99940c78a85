using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The accounts of an address book (VKH.WQ): Count of them, JB makes one.</summary>
	public interface DLH : IEnumerable
	{
		int Count { get; }

		RLH JB();

		void RemoveAt(int index);

		[IndexerName("VL")]
		RLH this[int index] { get; }
	}
}
