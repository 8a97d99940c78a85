namespace A
{
	/// <summary>What a data set holds (IJH.IB). Each plug-in gives its own.</summary>
	public enum JJH
	{
		Storage = 0,
		Application = 1,
		CircleRecord = 2,
		UbfVmg = 3,
		Partition = 4,
		NFE = 5,
		CB = 6,
	}
}
