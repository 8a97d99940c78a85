namespace A
{
	/// <summary>A text field of a contact (phone, e-mail, messenger): its text SG, TG whether it is the first of its kind; RT and TT bracket an edit.</summary>
	public interface XLH
	{
		YVD BU { get; }

		string SG { get; }

		bool TG { get; set; }

		void RT();

		void TT();
	}
}
