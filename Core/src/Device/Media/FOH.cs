using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The photos of a folder (DOH.IT): UD finds one by id (006_A's FindMatchItem).</summary>
	public interface FOH : IEnumerable
	{
		BOH UD(object id);

		void Clear();

		bool UL(BOH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		BOH this[int index] { get; }
	}
}
