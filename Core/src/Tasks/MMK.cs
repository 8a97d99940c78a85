using System;

namespace A
{
	/// <summary>
	/// A running or finished task as its starter sees it. Every task (RLK and its subclasses) is also
	/// an NMK and a ZALRELIN.Device.IAsyncTaskEvents, which is how callers cast it.
	/// </summary>
	public interface MMK : IDisposable
	{
		/// <summary>Waits until the task has finished and tells whether it succeeded.</summary>
		bool FE();

		/// <summary>As FE(), but gives up after the milliseconds given (-1 waits without end).</summary>
		bool FE(int milliseconds);

		/// <summary>The same wait as FE(), under the name 009_A's Notify.cs calls.</summary>
		bool Finish();

		/// <summary>Asks the task to stop; the work sees it through TLK.QB.</summary>
		void AB();
	}
}
