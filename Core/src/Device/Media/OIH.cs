namespace A
{
	/// <summary>
	/// A file format that a data set takes (IJH.HB): FormatExt its extension. A reference type, not
	/// an enum: 009_A reads its FormatExt and 002_A's AAL gives null for it.
	/// </summary>
	public interface OIH
	{
		string FormatExt { get; }
	}
}
