namespace A
{
	/// <summary>How an app is installed (UJH.WB): 009_A's ATI installs with Normal.</summary>
	public enum AKH
	{
		Normal = 0,
	}
}
