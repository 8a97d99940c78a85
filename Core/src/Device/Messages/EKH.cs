namespace A
{
	/// <summary>The fields of a data-exchange group: key GC, IF and JF.</summary>
	public interface EKH
	{
		string GC { get; set; }

		string IF { get; set; }

		string JF { get; set; }
	}
}
