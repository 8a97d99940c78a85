using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The photos of a folder (DOH.IT): UD finds one by id (006_A's FindMatchItem), JB adds one.</summary>
	public interface FOH : IEnumerable
	{
		BOH UD(object id);

		BOH JB(string name, ZALRELIN.Device.MediaType type, System.DateTime created, System.DateTime modified);

		void Clear();

		bool UL(BOH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		BOH this[int index] { get; }
	}
}
