using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// A contact of the phone over its record, as the PC-connectivity API hands it over
	/// (ContactRecord, read as RecordContact reads it). GZ saves the contact to the phone: a new or
	/// changed one is written, a deleted one removed.
	/// </summary>
	internal class ODK : RecordContact, FLH, YJK
	{
		private XDK device;

		public ODK(XDK device)
			: base(device, null)
		{
			this.device = device;
		}

		/// <summary>The save of the contact, not started: YDK's batch runs it.</summary>
		internal RLK GZ(DKK callback, object state)
		{
			FKK kind = this.BU == YVD.Added ? FKK.I : (this.BU == YVD.Deleted ? FKK.J : FKK.K);
			RLK task = new RLK(new DLK(this.Save), null, null, state);
			if (callback != null)
			{
				task.AF += (sender, e) => callback(this, new EKK(state, this, e.IB, 100, task.CB, kind));
			}
			return task;
		}

		/// <summary>
		/// The save runs at once, on the caller's thread, as the phone takes it into the batch its
		/// device may have begun (XDK.AN): the contact's handler has its result before the batch ends.
		/// </summary>
		public override MMK LB(DKK callback, object state)
		{
			RLK task = this.GZ(callback, state);
			task.GE();
			return task;
		}

		private bool Save(RLK task, object state)
		{
			DEK session = this.device.Session;
			bool saved = this.BU == YVD.Deleted ? session.Delete(this) : session.Save(this);
			if (saved)
			{
				this.YQ();
			}
			return saved;
		}
	}
}
