using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The photos of a folder (DOH.IT; 006_A's FindMatchItem is UD): JB adds one.</summary>
	public interface FOH : IEnumerable
	{
		BOH UD(object id);

		BOH JB(string name);

		BOH JB(string name, ZALRELIN.Device.MediaType type, DateTime created, DateTime modified);

		void Clear();

		bool UL(BOH item);

		void RemoveAt(int index);

		[IndexerName("VL")]
		BOH this[int index] { get; }
	}
}
