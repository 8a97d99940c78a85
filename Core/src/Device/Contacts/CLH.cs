using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The groups of an address book (VKH.ZF): JB makes one by name, UD finds one by name or number.</summary>
	public interface CLH : IEnumerable
	{
		QLH JB(string name);

		QLH UD(string name);

		QLH UD(int id);

		void RemoveAt(int index);

		[IndexerName("VL")]
		QLH this[int index] { get; }
	}
}
