namespace A
{
	/// <summary>
	/// Takes the same three argument types as LDM.Z, as a managed delegate.
	/// </summary>
	public delegate void MDM(QLM step, int progress, int progressMax);
}
