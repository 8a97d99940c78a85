namespace A
{
	/// <summary>Tells that the messages changed (JOH.YM).</summary>
	public delegate void KOH(object sender, LOH e);
}
