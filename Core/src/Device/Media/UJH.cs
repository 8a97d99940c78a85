namespace A
{
	/// <summary>
	/// An installed app: its id HC, name IC, version QC, ZC whether it stays, its flags YC (009_A's
	/// ATI leaves an app with 4 on the phone); WB installs it from a source with install flags and a
	/// mode.
	/// </summary>
	public interface UJH
	{
		string HC { get; }

		string IC { get; }

		string QC { get; }

		bool ZC { get; }

		ZJH YC { get; }

		MMK WB(ZYJ source, ZJH flags, AKH mode, BKK callback, object state);
	}
}
