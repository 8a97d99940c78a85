namespace A
{
	/// <summary>A file format that a data set takes (IJH.HB): FormatExt its extension.</summary>
	public interface OIH
	{
		string FormatExt { get; }
	}
}
