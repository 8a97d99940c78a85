using System.Collections;

namespace A
{
	/// <summary>A contact's group memberships (FLH.ZF): JB adds the contact to a group by number, Contains asks whether it is in it.</summary>
	public interface TLH : IEnumerable
	{
		int Count { get; }

		bool Contains(int group);

		WLH JB(int group);
	}
}
