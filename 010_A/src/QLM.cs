namespace A
{
	/// <summary>
	/// Step of a conversion that a progress report is about (LDM.Z, MDM).
	/// </summary>
	public enum QLM
	{
	}
}
