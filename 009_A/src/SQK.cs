using MonoMac.Foundation;

namespace A
{
	/// <summary>
	/// The main window controller's delegate (UQK.Delegate): what the user does in the connect,
	/// transfer and wipe views, and what the views ask. CVI forwards each to QSI or FVI.
	/// </summary>
	public abstract class SQK : NSObject
	{
		/// <summary>The "apps and documents" option of the destination.</summary>
		public abstract void I(bool isSel);

		/// <summary>Cancel in the transfer window.</summary>
		public abstract void Z();

		/// <summary>The number of phones changed.</summary>
		public abstract void AB();

		/// <summary>The link of the "no phone" slide.</summary>
		public abstract void BB();

		/// <summary>The copy button.</summary>
		public abstract void CB();

		/// <summary>The flip button between the two slots.</summary>
		public abstract void DB();

		/// <summary>A category's check box.</summary>
		public abstract void EB(YQK type, bool isSel);

		public abstract void FB(XQK type);

		public abstract void GB(XQK type);

		/// <summary>The platform of the phone on a side.</summary>
		public abstract FRK HB(XQK type);

		/// <summary>Register, in the connect window.</summary>
		public abstract void IB();

		/// <summary>The registration window, from the connect window.</summary>
		public abstract void JB();

		/// <summary>A transfer mode chosen, with the platform of its package.</summary>
		public abstract void KB(JRK viewType, KRK repeatingType);

		/// <summary>The mode left.</summary>
		public abstract void LB();

		public abstract void MB(KRK data);

		/// <summary>The phones the user can pick for a slot, as Text/Value dictionaries.</summary>
		public abstract NSArray NB();

		/// <summary>A phone picked (its Value) for a side.</summary>
		public abstract void OB(NSDictionary info, XQK type);

		public abstract void PB(NSDictionary info);

		public abstract void QB(NSString value);

		public abstract void RB(NSDictionary info);

		public abstract void SB(NSArray items);

		/// <summary>The wipe view opened, with its scan type.</summary>
		public abstract void TB(int index);

		/// <summary>Start in the wipe view.</summary>
		public abstract void UB();

		/// <summary>Cancel in the wipe view.</summary>
		public abstract void VB();

		/// <summary>1 when the program is registered, else 0.</summary>
		public abstract int WB();

		/// <summary>The device-count limit check: 1 when the limit is reached.</summary>
		public abstract int XB();

		/// <summary>The password of the source's backup.</summary>
		public abstract void YB(NSString Url);

		public abstract void ZB();

		public abstract void AC(string title, string infoStr, string tipStr);

		public abstract void CC();

		/// <summary>Reconnect the phones that wait to be trusted.</summary>
		public abstract void EC();

		/// <summary>Show the source's contents again.</summary>
		public abstract void FC();

		public abstract void GC(NSString updatVerSion, NSString UpdateUrl);

		public abstract void HC();

		public abstract void IC(NSDictionary VersionInfo);

		public abstract void JC(NSDictionary deviceInfo);

		public abstract void LC(NSDictionary deviceInfo);

		public abstract void MC(NSDictionary deviceInfo);

		public abstract void NC(NSDictionary deviceInfo);

		public abstract NSArray OC();

		public abstract bool PC();

		public abstract void QC();

		public abstract NSString RC();
	}
}
