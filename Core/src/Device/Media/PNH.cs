using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The entries of a playlist (MNH.IT): JB adds the entry of a media item's id, TL removes one.</summary>
	public interface PNH : IEnumerable
	{
		NNH JB(object id);

		bool TL(NNH entry);

		void Clear();

		bool UL(NNH entry);

		void RemoveAt(int index);

		[IndexerName("VL")]
		NNH this[int index] { get; }
	}
}
