using System.Collections;

namespace A
{
	/// <summary>A contact's list of notes or memos: JB adds one.</summary>
	public interface MLH : IEnumerable
	{
		ZLH JB(string text);
	}
}
