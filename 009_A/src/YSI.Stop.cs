using System;

namespace A
{
	/// <summary>
	/// The other half of YSI: the stop of a run whose phone is gone (AB(), before the alert that
	/// tells so), and what a run lets go of when it is disposed.
	/// </summary>
	public partial class YSI
	{
		/// <summary>Stops the run: the task that runs is stopped and the run counts as given up.</summary>
		public void AB()
		{
			this.CancelWipe();
		}

		/// <summary>
		/// Disposing (I()) stops the task still running and stops listening to the phone's
		/// disconnect; the finalizer has nothing of its own to free.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.AsyncTaskA != null)
				{
					this.AsyncTaskA.AB();
					this.AsyncTaskA = null;
				}
				if (this.device != null)
				{
					((VYD)this.device.AC).PD -= new EventHandler(this.OnDeviceDisconnected);
				}
			}
			base.Dispose(disposing);
		}
	}
}
