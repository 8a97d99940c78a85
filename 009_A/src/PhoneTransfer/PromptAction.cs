namespace PhoneTransfer
{
	/// <summary>How a prompt or guide was closed (PromptClosedEventArgs).</summary>
	public enum PromptAction
	{
		Retry,
		Abort,
	}
}
