using System.Collections;

namespace A
{
	/// <summary>A list of a media library's tag values (EJH): UD finds one by its text.</summary>
	public interface YNH : IEnumerable
	{
		ZNH UD(string text);
	}
}
