namespace A
{
	/// <summary>A postal address of a contact: its parts VG, WG, XG, YG, ZG, AH, BH and CH.</summary>
	public interface AMH
	{
		YVD BU { get; }

		string VG { get; set; }

		string WG { get; set; }

		string XG { get; set; }

		string YG { get; set; }

		string ZG { get; set; }

		string AH { get; set; }

		string BH { get; set; }

		string CH { get; set; }

		void RT();

		void TT();
	}
}
