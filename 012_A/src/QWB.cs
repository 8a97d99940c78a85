namespace A
{
	/// <summary>
	/// Handler signature receiving an archive, one entry and a message text.
	/// </summary>
	public delegate void QWB(RWB archive, TWB entry, string message);
}
