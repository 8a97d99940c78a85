namespace A
{
	/// <summary>
	/// The filter of a VMH load. The parts only pass it on; none makes or calls one, so it has no
	/// members.
	/// </summary>
	public interface WMH
	{
	}
}
