namespace A
{
	/// <summary>An installed app: its id HC, name IC, version QC, ZC whether it stays.</summary>
	public interface UJH
	{
		string HC { get; }

		string IC { get; }

		string QC { get; }

		bool ZC { get; }
	}
}
