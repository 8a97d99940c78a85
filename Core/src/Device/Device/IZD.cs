using System;

namespace A
{
	/// <summary>A connection's new state (I).</summary>
	public class IZD : EventArgs
	{
		public IZD(ZYD state)
		{
			this.I = state;
		}

		public ZYD I { get; }
	}
}
