namespace A
{
	/// <summary>A phone's data exchange (012_A's BackupExchangeManager): RD its groups (Applications), QD its items (UpdateMethods).</summary>
	public interface CKH
	{
		FKH RD { get; }

		GKH QD { get; }
	}
}
