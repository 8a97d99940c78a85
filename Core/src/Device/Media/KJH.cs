using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The items of a media library's category (001_A): UD finds one by id, TL removes one from the phone.</summary>
	public interface KJH : IEnumerable
	{
		ZIH UD(object id);

		bool TL(ZIH item);

		void Clear();

		bool UL(ZIH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		ZIH this[int index] { get; }
	}
}
