namespace A
{
	/// <summary>
	/// The other half of a message folder: its addresses (IC, IO) are its numbers, read when first
	/// asked for.
	/// </summary>
	internal partial class WFK
	{
		private void LoadAddresses()
		{
			System.Collections.Generic.List<VOH> addresses = new System.Collections.Generic.List<VOH>();
			foreach (string number in AQ.lk)
			{
				if (!string.IsNullOrEmpty(number))
				{
					addresses.Add(new VOH(number));
				}
			}
			AQ.ll = addresses.ToArray();
		}
	}
}
