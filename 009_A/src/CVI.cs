using System;
using MonoMac.Foundation;
using MonoMac.AppKit;
using MonoMac.ObjCRuntime;

namespace A {
	/// <summary>
	/// Forwards user-interface callbacks to the QSI passed in, on the calling thread.
	/// </summary>
	public class CVI : SQK
	{
		QSI _myClass;
		CBJ _timer;

		/// <summary>
		/// Only some overrides check _class for null; the rest dereference it directly and throw if
		/// it is null.
		/// </summary>
		public CVI(QSI _class)
		{
			this._myClass = _class;
		}

		public override void I (bool isSel)
		{

			if(_myClass!= null)
				_myClass.SB (isSel);
		}

		public override void Z ()
		{
			this._myClass.FC ();
		}

		public override void AB ()
		{
			this._myClass.AC (null,EventArgs.Empty);
		}

		public override void BB ()
		{
			FVI appDelegate= QAJ.I(NSApplication.SharedApplication.Delegate);
			appDelegate.Z("resources/slider_noiphone.png");
		}
		public override void CB ()
		{
			FVI appDelegate= QAJ.I(NSApplication.SharedApplication.Delegate);
			// Set before ZB runs so the handler already sees the copy click.
			appDelegate.IsCopyBtnClicked = true;
			this._myClass.ZB (this, EventArgs.Empty);
		}
		public override void DB ()
		{
			this._myClass.WB (this, EventArgs.Empty);
		}
		public override void EB (YQK type, bool isSel)
		{
			if(_myClass!=null)
				_myClass.PB (type, isSel);
		}
		public override void FB (XQK type)
		{
			// Any value other than XQK.I maps to MQI.Z.
			if(type == XQK.I)
				this._myClass.PB (MQI.I);
			else
				this._myClass.PB (MQI.Z);
		}
		public override void GB (XQK type)
		{
			// The default is reversed here: any value other than XQK.Z maps to MQI.I.
			if(type == XQK.Z)
				this._myClass.QB (MQI.Z);
			else
				this._myClass.QB (MQI.I);
		}
		public override FRK HB(XQK type)
		{
			return this._myClass.PB (type);
		}
		public override void IB ()
		{
			FVI appDelegate= QAJ.I(NSApplication.SharedApplication.Delegate);
			appDelegate.AB ();
		}
		public override void JB()
		{
			FVI appDelegate= QAJ.I(NSApplication.SharedApplication.Delegate);
			appDelegate.UB ();
		}
		public override void KB(JRK viewType, KRK repeatingType)
		{
			// JRK.None ignores repeatingType; otherwise op must run before PB.
			if (viewType!= JRK.None) {
				this._myClass.op (repeatingType);
				this._myClass.PB (viewType);
			}
			else
				this._myClass.YB ();
		}
		public override void LB()
		{
			this._myClass.YB ();
		}
		public override void MB(KRK data)
		{
			this._myClass.QB(data);
		}
		public override NSArray NB()
		{
			return this._myClass.ol ();
		}
		public override void OB(NSDictionary info, XQK type)
		{
			this._myClass.PB (info, type);
		}
		public override void PB(NSDictionary info)
		{
			this._myClass.PB (info);
		}
		public override void QB(NSString value)
		{
			this._myClass.QB (value);
		}
		public override void RB(NSDictionary info)
		{
			this._myClass.VB (info);
		}
		public override void SB(NSArray items)
		{
			this._myClass.PB (items);
		}
		public override void TB(int index)
		{
			this._myClass.PB (this, EventArgs.Empty, index);
		}
		public override void UB()
		{
			this._myClass.XB (this, EventArgs.Empty);
		}
		public override void VB()
		{
			this._myClass.YB (this, EventArgs.Empty);
		}
		/// <summary>
		/// Write-only; WB reads it.
		/// </summary>
		public CBJ myTimer
		{
			set{ this._timer = value; }
		}
		/// <summary>
		/// myTimer, under the name FVI sets.
		/// </summary>
		public CBJ TC
		{
			set { this.myTimer = value; }
		}
		public override int WB()
		{
			// Returns 0 when no timer has been set.
			if (this._timer != null) {
				if(this._timer.AB ())
					return 1;
				else
					return 0;
			}
			return 0;
		}
		public override int XB()
		{
			return this._myClass.om ();
		}
		public override void YB(NSString Url)
		{
			if (this._myClass!= null)
				this._myClass.PB (Url);
		}
		public override void ZB()
		{
			this._myClass.XB ();
		}
		public override void AC(string title, string infoStr, string tipStr)
		{
			this._myClass.PB (title, infoStr, tipStr);
		}
		public override void CC()
		{
			this._myClass.VB ();
		}
		public override void EC()
		{
			this._myClass.WB ();
		}
		public override void FC()
		{
			this._myClass.EC ();
		}
		public override void GC(NSString updatVerSion, NSString UpdateUrl)
		{
			if(this._myClass != null)
				this._myClass.SB (updatVerSion,UpdateUrl);
		}
		public override void HC()
		{
			if(this._myClass!= null)
				this._myClass.TB ();
		}
		public override void IC(NSDictionary VersionInfo)
		{
			if(this._myClass!= null)
				this._myClass.QB (VersionInfo);
		}
		public override void JC(NSDictionary deviceInfo)
		{
			if(this._myClass!= null)
				this._myClass.RB (deviceInfo);
		}
		public override void LC(NSDictionary deviceInfo)
		{
			if(this._myClass!= null)
				this._myClass.TB (deviceInfo);
		}
		public override void MC(NSDictionary deviceInfo)
		{
			if(this._myClass != null)
				this._myClass.SB (deviceInfo);
		}
		public override void NC(NSDictionary deviceInfo)
		{
			if(this._myClass != null)
				this._myClass.UB (deviceInfo);
		}
		public override NSArray OC()
		{
			// Returns null when no QSI was supplied.
			if (this._myClass!= null)
				return this._myClass.oh ();
			return null;
		}
		public override bool PC()
		{
			// Returns false when no QSI was supplied.
			if (this._myClass!= null)
				return this._myClass.oi ();
			return false;
		}
		public override void QC()
		{
			if (this._myClass != null)
				this._myClass.UB ();
		}
		public override NSString RC()
		{
			// Returns null when no QSI was supplied.
			if (this._myClass != null)
				return this._myClass.oj ();
			return null;
		}
	}
}
