namespace A
{
	/// <summary>One storage volume: total I, used Z, free AB, kind BB, name CB, unit DB.</summary>
	public interface FPH
	{
		long I { get; }

		long Z { get; }

		long AB { get; }

		CJH BB { get; }

		string CB { get; }

		GPH DB { get; }
	}
}
