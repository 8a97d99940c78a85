namespace A
{
	/// <summary>
	/// A task that has already ended with the result given: its callback has run by the time the
	/// constructor returns, and FE gives the result at once. An item callback (DKK) gets an EKK
	/// with no item.
	/// </summary>
	public class GMK : RLK
	{
		public GMK(bool succeeded, BKK callback, object state) : base(callback, state)
		{
			this.UF(succeeded);
		}

		public GMK(bool succeeded, DKK callback, object state) : base(null, state)
		{
			CKK end = this.UF(succeeded);
			if (callback != null)
			{
				callback(this, new EKK(state, null, end.IB, this.QC, this.CB, FKK.F));
			}
		}
	}
}
