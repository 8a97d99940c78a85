namespace A
{
	/// <summary>
	/// The categories chosen for a copy (JSI.HB), one flag per task JTI builds: I contacts (1, ETI),
	/// AB message threads (2, DUI), BB the call log (4, DTI), CB apps (8, ATI), DB 16 (BUI), EB the
	/// media library (32, BTI), FB 64 (EUI), Z the data exchange (128, CTI); GB is the "apps and
	/// documents" option of the destination, which QSI sets.
	/// </summary>
	public class WQI
	{
		public bool I { get; set; }

		public bool Z { get; set; }

		public bool AB { get; set; }

		public bool BB { get; set; }

		public bool CB { get; set; }

		public bool DB { get; set; }

		public bool EB { get; set; }

		public bool FB { get; set; }

		public bool GB { get; set; }
	}
}
