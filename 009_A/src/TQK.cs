using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The main window controller's second delegate (UQK.CollectDelegate): account events for the
	/// usage data, and the display modes, phone (Z) and computer (AB).
	/// </summary>
	public abstract class TQK : NSObject
	{
		public abstract void I(string jsonName, string account, HRK accountType);

		public abstract IRK Z();

		public abstract IRK AB();
	}
}
