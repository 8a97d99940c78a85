namespace A
{
	/// <summary>
	/// A task that commits one item (006_A's ItemCommitTask): a task like any other, whose end also
	/// goes to the item handler, with the item and what the commit did to it (its YVD state when
	/// the commit was made: added, deleted, modified, else none). The handler hears it before the
	/// task's callback runs.
	/// </summary>
	public class HWD : RLK
	{
		private readonly DKK itemHandler;
		private readonly XVD item;
		private readonly FKK kind;

		public HWD(DLK work, object argument, BKK callback, object state, DKK itemHandler, XVD item)
			: base(work, argument, callback, state)
		{
			this.itemHandler = itemHandler;
			this.item = item;
			switch (item.BU)
			{
				case YVD.Added:
					this.kind = FKK.I;
					break;

				case YVD.Deleted:
					this.kind = FKK.J;
					break;

				case YVD.Modified:
					this.kind = FKK.K;
					break;

				default:
					this.kind = FKK.F;
					break;
			}
			this.AF += this.Report;
		}

		private void Report(object sender, CKK e)
		{
			if (this.itemHandler != null)
			{
				this.itemHandler(this, new EKK(e.UserState, this.item, e.IB, this.QC, this.CB, this.kind));
			}
		}
	}
}
