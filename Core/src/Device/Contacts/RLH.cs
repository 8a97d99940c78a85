namespace A
{
	/// <summary>An account: type GE, name MH, kind NH, OH whether it is on.</summary>
	public interface RLH
	{
		string GE { get; }

		string MH { get; }

		SLH NH { get; }

		bool OH { get; }
	}
}
