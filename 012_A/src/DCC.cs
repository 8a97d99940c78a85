using ZALRELIN.Device.BlackBerry.Serialization;

namespace A
{
	/// <summary>
	/// The load of a backup's message store (JBC.KB): the threads of its messages.xml, each with its
	/// messages, into the thread list, and every message into the store's own list too. A thread's
	/// messages are then loaded (a reader goes on without loading them again, which their list,
	/// KBC.KB, does not do); the two lists are marked Syncing, as LBC marks its attachments once
	/// read: IBC.TM counts by it.
	/// </summary>
	internal class DCC : RLK
	{
		private readonly IBC owner;

		public DCC(IBC owner, BKK callback, object state)
			: base(callback, state)
		{
			this.owner = owner;
		}

		protected override bool I(object argument)
		{
			this.owner.threads.ListClear();
			this.owner.messages.ListClear();
			foreach (MsgThreadRecord record in this.owner.Device.QC.XB<MsgThreadRecord>() ?? new MsgThreadRecord[0])
			{
				OBC thread = new OBC(this.owner, record);
				this.owner.threads.ListAdd(thread);
				foreach (MsgItemRecord item in record.Items ?? new MsgItemRecord[0])
				{
					// A message takes an attachment list, empty when the record has none.
					item.Attachments = item.Attachments ?? new SmsAttachmentRecord[0];
					LBC message = new LBC(thread, item);
					thread.IT.ListAdd(message);
					this.owner.messages.ListAdd(message);
				}
				thread.YQ();
				thread.IT.SyncState = RJK.Completed;
			}
			this.owner.messages.AcceptChanges();
			this.owner.threads.SyncState = RJK.Syncing;
			this.owner.messages.SyncState = RJK.Syncing;
			return true;
		}
	}
}
