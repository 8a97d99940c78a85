using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>The field labels of an address book (VKH.XQ): JB adds one, UD finds one by number or key in a category, QH lists a category.</summary>
	public interface XKH : IEnumerable
	{
		YKH JB(int id, string key, string name, ALH category, ZKH kind);

		YKH UD(int id, ALH category);

		YKH UD(string key, ALH category);

		YKH[] QH(ALH category);

		[IndexerName("VL")]
		YKH this[int index] { get; }
	}
}
