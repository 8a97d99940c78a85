namespace A
{
	/// <summary>How a column of the transfer table shows its cells (UQK.RC).</summary>
	public enum ARK
	{
		Text = 0,
		Image = 1,
		ImageText = 2,
		CheckBox = 3,
		Custom = 4,
		SelectFavorites = 5,
	}
}
