namespace A
{
	/// <summary>An address of a message thread (OOH.IO): Z its number.</summary>
	public struct VOH
	{
		public VOH(string number)
		{
			this.Z = number;
		}

		public string Z { get; }
	}
}
