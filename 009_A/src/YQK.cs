namespace A
{
	/// <summary>
	/// A category of data and a column of the transfer table. The categories are the bits of the
	/// tasks' kinds (WTI.hm): B (contacts) 1, Music 2, photos 4, Wipe (apps) 8, then 16, 32 and 64,
	/// and messages 128; JTI and the tasks name several only by their value. The columns follow.
	/// </summary>
	public enum YQK
	{
		B = 1,
		Music = 2,
		Wipe = 8,

		Category = 512,
		Item = 513,
		Size = 514,
		Status = 515,
		CheckBox = 516,
		Progress = 517,
		Button = 518,
		Favorites = 519,
	}
}
