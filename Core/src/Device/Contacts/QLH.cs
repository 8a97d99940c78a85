namespace A
{
	/// <summary>A contact group: number WC, name GE, its account's type IF and name JF.</summary>
	public interface QLH
	{
		int WC { get; }

		string GE { get; set; }

		string IF { get; set; }

		string JF { get; set; }
	}
}
