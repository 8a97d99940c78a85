using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>Albums or collections (QNH.PS): JT the main one, UD finds one by name, JB makes one.</summary>
	public interface UNH : IEnumerable
	{
		SNH JT { get; }

		SNH UD(string name);

		SNH JB(string name, QJH category);

		void Clear();

		bool UL(SNH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		SNH this[int index] { get; }
	}
}
