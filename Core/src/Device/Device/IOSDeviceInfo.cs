namespace A
{
	/// <summary>The info of an iOS phone (its HIH), with the build of its system (BuildVersion).</summary>
	public interface IOSDeviceInfo : HIH
	{
		string BuildVersion { get; }
	}
}
