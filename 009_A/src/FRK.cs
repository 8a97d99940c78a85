namespace A
{
	/// <summary>The platform of the phone in a slot, as QSI tells the main window (SQK.HB).</summary>
	public enum FRK
	{
		None = 0,
		iOS = 1,
		Android = 2,
	}
}
