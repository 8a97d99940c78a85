namespace A
{
	/// <summary>A workplace of a contact: its parts EH, GC, DH, FH, GH, HH and IH.</summary>
	public interface BMH
	{
		YVD BU { get; }

		string EH { get; }

		string GC { get; set; }

		string DH { get; set; }

		string FH { get; set; }

		string GH { get; set; }

		string HH { get; set; }

		string IH { get; set; }

		void RT();

		void TT();
	}
}
