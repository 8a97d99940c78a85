namespace A
{
	/// <summary>The contents the selector (JSI) keeps for one phone: its contacts row I.</summary>
	public class HSI
	{
		public HSI()
		{
			this.I = new ContentItem();
		}

		public ContentItem I { get; private set; }
	}
}
