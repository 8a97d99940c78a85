using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The playlists of a media library (FJH.SI): UD finds one by id, JB makes one, TL removes one from the phone.</summary>
	public interface LNH : IEnumerable
	{
		MNH UD(object id);

		MNH JB(string name);

		bool TL(MNH playlist);

		void Clear();

		bool UL(MNH playlist);

		void RemoveAt(int index);

		[IndexerName("VL")]
		MNH this[int index] { get; }
	}
}
