using ZALRELIN.Device.BlackBerry.Serialization;
using ZALRELIN.WindowsPhone.SyncServices;

namespace A
{
	/// <summary>
	/// The load of a backup's address book (AYB.KB): its accounts, groups and contacts (accounts.xml,
	/// groups.xml, contacts.xml) into the address book's lists, emptied first. The lists and the
	/// address book are then loaded; a backup that was not read loads nothing and fails.
	/// </summary>
	internal class QZB : RLK
	{
		private readonly AYB owner;
		private readonly JWB backup;
		private readonly bool valid;

		public QZB(AYB owner, JWB backup, bool valid, BKK callback, object state)
			: base(callback, state)
		{
			this.owner = owner;
			this.backup = backup;
			this.valid = valid;
		}

		protected override bool I(object argument)
		{
			this.owner.pl();
			if (!this.valid)
			{
				this.owner.SyncState = RJK.zC;
				return false;
			}
			foreach (ContactAccountRecord record in this.backup.XB<ContactAccountRecord>() ?? new ContactAccountRecord[0])
			{
				// An account is found by its type (GE), which contacts and groups name as theirs.
				this.owner.WQ.Add(new Account(record.Type, record.Name, record.Kind, record.CanAdd));
			}
			foreach (ContactGroupRecord record in this.backup.XB<ContactGroupRecord>() ?? new ContactGroupRecord[0])
			{
				YYB group = new YYB(this.owner, record);
				this.owner.ZF.ListAdd(group);
				group.YQ();
			}
			foreach (ContactRecord record in this.backup.XB<ContactRecord>() ?? new ContactRecord[0])
			{
				XYB contact = new XYB(this.owner, record);
				this.owner.PO.ListAdd(contact);
				contact.YQ();
			}
			this.owner.WQ.SyncState = RJK.JB;
			this.owner.ZF.SyncState = RJK.JB;
			this.owner.PO.SyncState = RJK.JB;
			this.owner.SyncState = RJK.JB;
			return true;
		}
	}
}
