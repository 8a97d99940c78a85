using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The items of an album or collection (SNH.IT): JB adds one by name in a category.</summary>
	public interface TNH : IEnumerable
	{
		int Count { get; }

		RNH JB(string name, ZALRELIN.Device.MediaCategoryType category);

		void Clear();

		bool UL(RNH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		RNH this[int index] { get; }
	}
}
