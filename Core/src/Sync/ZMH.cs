namespace A
{
	/// <summary>
	/// A request to a data set (YMH.BB, YMH.CB; 006_A's twin: SyncRequest Skip, Load, Commit).
	/// 009_A passes (ZMH)1 for a normal copy and (ZMH)3 when the target is to be cleared first,
	/// and the sets answer: 0 at once, 1 and 2 with a load when not loaded, 3 anew through their AB.
	/// ETI's three requests are the three that the contact sets answer (I, J, K): C and D are 1 and
	/// 3, as 009_A's casts are, so B, the trial's, is 0.
	/// - 0: I, FromLocal, B (009 ETI).
	/// - 1: J, Load, MFailedReads, Backup, FromRemote, AB (001), C (009 ETI), Media, Quick.
	/// - 2: Reload, MFailedWrites, BackupItem, BB (001).
	/// - 3: K, Save, MSearch, CommonAppStorage, FromGlobal, CB (001 LBG) and DB (001 SCG), D (009 ETI),
	///   All, Full.
	/// - 4: Check (009 DUI's clean check), which no set tells apart.
	/// </summary>
	public enum ZMH
	{
		I = 0,
		J = 1,
		Reload = 2,
		K = 3,
		Check = 4,

		FromLocal = I,
		Load = J,
		MFailedReads = J,
		Backup = J,
		FromRemote = J,
		AB = J,
		C = J,
		Media = J,
		Quick = J,
		MFailedWrites = Reload,
		BackupItem = Reload,
		BB = Reload,
		B = I,
		Save = K,
		MSearch = K,
		CommonAppStorage = K,
		FromGlobal = K,
		CB = K,
		DB = K,
		D = K,
		All = K,
		Full = K,
	}
}
