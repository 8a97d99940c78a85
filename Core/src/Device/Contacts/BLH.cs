using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The contacts of an address book (VKH.PO): JB makes one (empty, or from its names), UD finds one by number, XE by phone number.</summary>
	public interface BLH : IEnumerable
	{
		int Count { get; }

		FLH JB();

		FLH JB(string first, string middle, string last);

		FLH UD(int id);

		FLH XE(string number);

		void RemoveAt(int index);

		[IndexerName("VL")]
		FLH this[int index] { get; }
	}
}
