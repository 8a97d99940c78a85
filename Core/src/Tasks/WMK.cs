namespace A
{
	/// <summary>A running task that can run another task as its sub-task.</summary>
	public interface WMK
	{
		bool KE(RLK task);
	}
}
