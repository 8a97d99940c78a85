namespace A
{
	/// <summary>
	/// The categories chosen for a copy (JSI.HB), one flag per task JTI builds: I contacts (1),
	/// AB music (2), BB photos (4), CB apps (8), DB 16, EB 32, FB 64, Z messages (128); GB is the
	/// "apps and documents" option of the destination, which QSI sets.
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
