using System;

namespace A
{
	/// <summary>
	/// Message threads by their numbers (008_A's JIC, 011_A's QFK): I tells whether two sets of
	/// numbers are the same, in any order.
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
				if (Array.IndexOf(second, number) < 0)
				{
					return false;
				}
			}
			return true;
		}
	}
}
