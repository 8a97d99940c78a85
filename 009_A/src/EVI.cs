using System;
using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;

namespace A
{
	public class EVI : DKE
	{
		public EVI ()
		{
		}

		FKE deviceInfo;
		String _token;

		public override void I(FKE deviceInfo, string _Token)
		{
			this.deviceInfo = deviceInfo;
			// A null token becomes an empty string, so the delegate never receives null.
			if (_Token != null)
                _token = string.Copy(_Token);
			else
                _token = string.Empty;

            // Queued on the main thread without waiting; the selector text must match the Export
            // name, and the NSNumber argument is not read.
            this.PerformSelector(new Selector("_SendCheckResult:"), NSThread.MainThread, new NSNumber(1), false);
		}
        /// <summary>
        /// Sends the check result.
        /// </summary>
        /// <param name="result">The result flag.</param>
        [Export("_SendCheckResult:")]
        void SendCheckResult(NSNumber result)
		{
            Console.WriteLine(SYI.I(KVI.I(18856), deviceInfo, "***"));
			FVI appDelegate= QAJ.I(NSApplication.SharedApplication.Delegate);
            appDelegate.I(deviceInfo, _token);
		}
	}
}
