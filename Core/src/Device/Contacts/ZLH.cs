namespace A
{
	/// <summary>A note or memo of a contact: its text SG.</summary>
	public interface ZLH
	{
		YVD BU { get; }

		string SG { get; set; }

		void RT();

		void TT();
	}
}
