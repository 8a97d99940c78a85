using System.Collections;

namespace A
{
	/// <summary>A contact's list of web addresses: JB adds one with a label key and a text.</summary>
	public interface LLH : IEnumerable
	{
		YLH JB(string label, string text);
	}
}
