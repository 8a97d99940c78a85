using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>Folders (AOH.PS): JT the main one, UD finds one by name, JB makes one.</summary>
	public interface EOH : IEnumerable
	{
		DOH JT { get; }

		DOH UD(string name);

		DOH JB(string name, QJH category);

		void Clear();

		bool UL(DOH folder);

		void RemoveAt(int index);

		[IndexerName("VL")]
		DOH this[int index] { get; }
	}
}
