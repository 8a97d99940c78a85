using MonoMac.AppKit;
using MonoMac.Foundation;
using MonoMac.ObjCRuntime;
using System;

namespace A
{
	/// <summary>
	/// Lazy singleton with double-checked locking; volatile makes the published instance visible to
	/// other threads.
	/// </summary>
	public class MUI : NSObject
	{
	    private static volatile MUI instance = null;
	       
	    private static readonly object syncRoot = new object();

		private int sheetResult;

		[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
		private NSWindow docWindow;

		private MUI()
		{
		}
     
	    public static MUI I()
	    {
            if (instance == null)
	        {
                lock (syncRoot)
	            {
                    if (instance == null)
	                {
                        instance = new MUI();
	                }
	            }
	        }

			return MUI.instance;
	    }

		public NSWindow DocWindow
		{
			get
			{
				return this.docWindow;
			}
			set
			{
				this.docWindow = value;
			}
		}

		/// <summary>
		/// Returns 0 when another modal window already has a sheet attached. InvokeOnMainThread
		/// waits for the block, so result is set before the return.
		/// </summary>
		public int I(NSWindow I)
		{
			int result = 0;
			lock (this)
			{
				InvokeOnMainThread((NSAction)delegate
				{
					NSWindow modalWindow = NSApplication.SharedApplication.ModalWindow;
					if (modalWindow == null || modalWindow.AttachedSheet == null)
					{
						result = Z(I);
					}
				});
			}
			return result;
		}

		[Export("ShowWindowSelector:")]
		public void I(NSObject I)
		{
			if (!(DocWindow == null))
			{
				NSWindow I2 = KXI.I(I);
				NSApplication.SharedApplication.BeginSheet(I2, DocWindow);
			}
		}

		public int pq(NSObject I)
		{
			NSWindow I2 = KXI.I(I);
			return NSApplication.SharedApplication.RunModalForWindow(I2);
		}

		/// <summary>
		/// Runs a modal loop on DocWindow until the end callback stops it, then returns the stored
		/// code. Returns 0 when there is no DocWindow.
		/// </summary>
		[Export("ShowWindowSheetForrespond:")]
		public int Z(NSObject I)
		{
			if (this.DocWindow == null)
			{
				return 0;
			}
			this.sheetResult = 0;
			NSWindow I2 = KXI.I(I);
			NSApplication.SharedApplication.BeginSheet(I2, this.DocWindow, this, new Selector(KVI.I(17855)), IntPtr.Zero);
			NSApplication.SharedApplication.RunModalForWindow(this.DocWindow);
			return this.sheetResult;
		}

		/// <summary>
		/// Orders the sheet out, then StopModalWithCode ends the loop started in Z.
		/// </summary>
		[Export("sheetDidEnd:returnCode:contextInfo:")]
		public void I(NSWindow I, int Z, IntPtr AB)
		{
			this.sheetResult = Z;
			I.OrderOut(this);
			NSApplication.SharedApplication.StopModalWithCode(Z);
		}

	}
}
