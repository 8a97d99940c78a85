namespace A
{
	/// <summary>The state of a side's device button in the connect window (UQK.JB).</summary>
	public enum ZQK
	{
		None = 0,
		Normal = 1,
		Highlighted = 2,
		Pressed = 3,
		Disabled = 4,
		Waiting = 5,
	}
}
