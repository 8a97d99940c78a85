namespace A
{
	/// <summary>A phone's call log: LE lists the calls.</summary>
	public interface NKH
	{
		PKH LE { get; }
	}
}
