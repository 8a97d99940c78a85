using System.Collections;

namespace A
{
	/// <summary>A phone's installed apps (RJH.AP): JB finds one by its file name.</summary>
	public interface TJH : IEnumerable
	{
		UJH JB(string name);

		UJH this[int index] { get; }
	}
}
