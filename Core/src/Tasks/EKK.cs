namespace A
{
	/// <summary>
	/// The end of the work on one item (DKK): the CKK of the task, plus the item, the task's
	/// progress and what was done to the item. The text is the task's name or message.
	/// </summary>
	public class EKK : CKK
	{
		private readonly object item;
		private readonly int progress;
		private readonly FKK kind;

		public EKK(object userState, object item, AKK result, int progress, string text, FKK kind)
			: base(result, null, userState, text, 0)
		{
			this.item = item;
			this.progress = progress;
			this.kind = kind;
		}

		public object Item
		{
			get { return this.item; }
		}

		public int Progress
		{
			get { return this.progress; }
		}

		public FKK Kind
		{
			get { return this.kind; }
		}
	}
}
