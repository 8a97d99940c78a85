namespace A
{
	/// <summary>A field label: number WC, key GE, shown name SH, category TH, kind NH.</summary>
	public interface YKH
	{
		int WC { get; }

		string GE { get; }

		string SH { get; }

		ALH TH { get; }

		ZKH NH { get; }
	}
}
