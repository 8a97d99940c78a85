using System.Collections;
using System.Runtime.CompilerServices;

namespace A
{
	/// <summary>A contact's list of text fields (phones, other numbers, e-mails, messengers): JB adds one with a label key and a text.</summary>
	public interface KLH : IEnumerable
	{
		int Count { get; }

		XLH JB(string label, string text);

		[IndexerName("VL")]
		XLH this[int index] { get; }
	}
}
