namespace A
{
	/// <summary>Handler of a list's change event (TVD.OT).</summary>
	public delegate void AWD(object sender, DWD e);
}
