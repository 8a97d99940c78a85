using System;

namespace PhoneTransfer
{
	/// <summary>A prompt or guide closed, and how (Action).</summary>
	public class PromptClosedEventArgs : EventArgs
	{
		public PromptClosedEventArgs(PromptAction action)
		{
			this.Action = action;
		}

		public PromptAction Action { get; private set; }
	}
}
