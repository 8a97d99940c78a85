namespace ZALRELIN.Device
{
	/// <summary>The state of a phone's driver install (DGE.YU); 009_A's JTI puts 2 back to 1.</summary>
	public enum DeviceDriverInstallState
	{
		None = 0,
		Installed = 1,
		Installing = 2,
	}
}
