using System.Collections;

namespace A
{
	/// <summary>A contact's list of workplaces: JB adds one with a label key and two of its parts (EH, GC).</summary>
	public interface NLH : IEnumerable
	{
		BMH JB(string label, string first, string second);
	}
}
