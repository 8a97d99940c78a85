using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The accounts of an address book (VKH.WQ): JB makes one, UD finds one by name.</summary>
	public interface DLH : IEnumerable
	{
		RLH JB();

		RLH JB(string name);

		RLH UD(string name);

		void RemoveAt(int index);

		[IndexerName("VL")]
		RLH this[int index] { get; }
	}
}
