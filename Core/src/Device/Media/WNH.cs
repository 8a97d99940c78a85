using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The items of a media library (VNH.KL): UD finds one by id, JB adds one by name in a category, TL removes one from the phone.</summary>
	public interface WNH : IEnumerable
	{
		XNH UD(object id);

		XNH JB(string name, ZALRELIN.Device.MediaCategoryType category);

		bool TL(XNH item);

		void Clear();

		bool UL(XNH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		XNH this[int index] { get; }
	}
}
