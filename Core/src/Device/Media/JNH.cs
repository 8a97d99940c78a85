using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The items of an album (GNH.IT): JB adds the item of two ids, TJ finds one, UJ asks for one, TL removes one.</summary>
	public interface JNH : IEnumerable
	{
		KNH JB(object first, object second);

		KNH TJ(object id);

		bool UJ(object id);

		bool TL(KNH item);

		void Clear();

		bool UL(KNH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		KNH this[int index] { get; }
	}
}
