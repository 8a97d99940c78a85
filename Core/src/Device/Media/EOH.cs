using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>Folders (AOH.PS): JT the main one, UD finds one by name.</summary>
	public interface EOH : IEnumerable
	{
		DOH JT { get; }

		DOH UD(string name);

		void Clear();

		bool UL(DOH folder);

		void RemoveAt(int index);

		[IndexerName("VL")]
		DOH this[int index] { get; }
	}
}
