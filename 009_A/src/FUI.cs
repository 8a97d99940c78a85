using MonoMac.AppKit;

namespace A
{
	/// <summary>
	/// Does nothing, so every message passed here is discarded; PopupAlert shows its text in an
	/// alert on the main thread.
	/// </summary>
	public static class FUI
	{
		public static void I(string I)
		{
		}

		public static void PopupAlert(string text)
		{
			NSApplication.SharedApplication.InvokeOnMainThread(() => NSAlert.WithMessage(text, null, null, null, string.Empty).RunModal());
		}
	}
}
