namespace A
{
	/// <summary>Tells that a connection's state changed (VYD.RD).</summary>
	public delegate void HZD(object sender, IZD e);
}
