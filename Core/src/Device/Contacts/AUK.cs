namespace A
{
	/// <summary>
	/// Phone numbers compared by their digits (002_A's and 012_A's contact lookups by number): CB is
	/// true when both have digits and they are the same, or, unless exact, when one number's digits
	/// end the other's (a number with and without its country or area code).
	/// </summary>
	public static class AUK
	{
		public static bool CB(string first, string second, bool exact)
		{
			string a = Digits(first);
			string b = Digits(second);
			if (a.Length == 0 || b.Length == 0)
			{
				return false;
			}
			return exact ? a == b : a.EndsWith(b) || b.EndsWith(a);
		}

		private static string Digits(string number)
		{
			System.Text.StringBuilder digits = new System.Text.StringBuilder();
			foreach (char c in number ?? string.Empty)
			{
				if (char.IsDigit(c))
				{
					digits.Append(c);
				}
			}
			return digits.ToString();
		}
	}
}
