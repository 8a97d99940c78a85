namespace A
{
	/// <summary>A text field of a contact (phone, e-mail, messenger): its text SG, TG its primary mark (an int in the records); RT and TT bracket an edit.</summary>
	public interface XLH
	{
		YVD BU { get; }

		string SG { get; }

		int TG { get; set; }

		void RT();

		void TT();
	}
}
