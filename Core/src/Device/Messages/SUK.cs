namespace A
{
	/// <summary>
	/// Whether two message threads are with the same people (008_A's and 011_A's thread lists, UD):
	/// the same count of numbers, each of one matching a number of the other as AUK compares them.
	/// </summary>
	public static class SUK
	{
		public static bool I(string[] first, string[] second)
		{
			if (first == null || second == null || first.Length != second.Length)
			{
				return false;
			}
			foreach (string number in first)
			{
				bool found = false;
				foreach (string other in second)
				{
					if (AUK.CB(number, other, false))
					{
						found = true;
						break;
					}
				}
				if (!found)
				{
					return false;
				}
			}
			return true;
		}
	}
}
