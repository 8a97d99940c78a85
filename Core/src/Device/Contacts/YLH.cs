namespace A
{
	/// <summary>An address field of a contact: its text SG and UG.</summary>
	public interface YLH
	{
		YVD BU { get; }

		string SG { get; }

		string UG { get; set; }

		void RT();

		void TT();
	}
}
