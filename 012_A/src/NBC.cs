namespace A
{
	/// <summary>The attachments of a message of a backup (LBC.GT).</summary>
	internal class NBC : ZALRELIN.Device.DataItemList<MBC, TOH>, UOH
	{
		private readonly LBC message;

		public NBC(LBC message)
		{
			this.message = message;
		}

		public RJK SyncState { get; set; }

		public TOH JB(string title, string fileName, string contentType, ZALRELIN.Device.MediaType type)
		{
			MBC attachment = new MBC(this.message, title, fileName, contentType, type);
			this.Add(attachment);
			return attachment;
		}

		public bool UL(TOH item)
		{
			return this.Remove(item);
		}
	}
}
