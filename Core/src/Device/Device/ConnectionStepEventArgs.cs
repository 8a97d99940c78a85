using System;

namespace A
{
	/// <summary>The step a connect has come to (Step).</summary>
	public class ConnectionStepEventArgs : EventArgs
	{
		public ConnectionStepEventArgs(ConnectionStep step)
		{
			this.Step = step;
		}

		public ConnectionStep Step { get; }
	}
}
