using System.Collections;

namespace A
{
	/// <summary>A contact's list of postal addresses: JB adds one with a label key.</summary>
	public interface PLH : IEnumerable
	{
		AMH JB(string label);
	}
}
