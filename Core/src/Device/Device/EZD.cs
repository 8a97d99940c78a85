namespace A
{
	/// <summary>Tells that a connection asks before it goes on (VYD.QD); the handler may cancel.</summary>
	public delegate void EZD(object sender, FZD e);
}
