namespace A
{
	/// <summary>
	/// How a task ended (CKK.IB). Success is 1: 009_A's CTI compares with (AKK)1. Notify.cs switches
	/// over Success, Stopped, Failed and Error, so those four differ; Error is the end of a work that
	/// threw. The parts name the same values differently: I, Complete (008), Done (011), Update
	/// (002 UAL/XAL), AB (001 SCG/XCG/BDG), D (009 ETI), Succeeded (006) and Completed (001's player database, whose OperationStatus it is) are
	/// Success; Cancelled (the same) is Stopped; C and GZ are Failed; G
	/// (009 ETI) is Stopped; BB (001 LBG's failed load) is Error.
	/// D is settled this way: 009 ETI reads D as success; 002 JXK/LXK wrote D for a cancelled run,
	/// and now write Stopped (the twin in 006_A calls it Cancelled).
	/// High and Medium are 005_A's (UMC.LevelType, ANC.DataType): a level, not an end. No task gives
	/// them and nothing compares them with an end, so they have values of their own.
	/// </summary>
	public enum AKK
	{
		Success = 1,
		Failed = 2,
		Stopped = 3,
		Error = 4,
		High = 5,
		Medium = 6,

		I = Success,
		Complete = Success,
		Done = Success,
		Update = Success,
		AB = Success,
		D = Success,
		Succeeded = Success,
		Completed = Success,
		Cancelled = Stopped,
		C = Failed,
		GZ = Failed,
		G = Stopped,
		BB = Error,
	}
}
