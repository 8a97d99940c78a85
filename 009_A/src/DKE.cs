using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// What the licence check (EKE.DB) answers to: the licence type and the server's message. It is
	/// called on the checking thread; EVI hops to the main thread itself.
	/// </summary>
	public abstract class DKE : NSObject
	{
		public abstract void I(FKE licenseType, string info);
	}
}
