namespace A
{
	/// <summary>A web address of a contact (FLH.CG): its text SG, and UG.</summary>
	public interface YLH
	{
		YVD BU { get; }

		string SG { get; }

		string UG { get; set; }
	}
}
