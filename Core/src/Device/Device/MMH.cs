namespace A
{
	/// <summary>
	/// What an iOS device (a device whose platform is 1) does around a copy: 009_A's JTI calls I()
	/// before the tasks run and Z() after them, on the source and on the destination.
	/// </summary>
	public interface MMH
	{
		void I();

		void Z();
	}
}
