namespace A
{
	/// <summary>
	/// The prompt the program shows for a connection (RYD.Phase): 009_A's DeviceController sets it
	/// while a prompt of that kind is up, so that a step repeated meanwhile does not open a second.
	/// </summary>
	public enum PromptPhase
	{
		None,
		UsbDebugging,
		Authorization,
		Installation,
		Reconnect,
		Unlock,
		Permission,
		Guide,
	}
}
