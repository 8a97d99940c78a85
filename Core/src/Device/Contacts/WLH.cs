namespace A
{
	/// <summary>A contact's membership of a group: the group's name GE and number RG.</summary>
	public interface WLH
	{
		string GE { get; }

		int RG { get; }
	}
}
