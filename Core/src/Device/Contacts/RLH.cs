namespace A
{
	/// <summary>An account: type GE, name MH, kind NH, OH whether it is on.</summary>
	public interface RLH
	{
		string GE { get; set; }

		string MH { get; set; }

		SLH NH { get; set; }

		bool OH { get; set; }
	}
}
