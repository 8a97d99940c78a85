namespace A
{
	/// <summary>The computer platform of an Android package (QSI maps each to an LRI).</summary>
	public enum KRK
	{
		WindowsX64 = 0,
		WindowsX86 = 1,
		MacX86 = 2,
		WindowsARM = 3,
		LinuxX86 = 4,
		LinuxX64 = 5,
	}
}
