using System.Text;

namespace A
{
	/// <summary>
	/// Phone numbers compared as a phone compares them (002_A's and 012_A's contacts, XE): only their
	/// digits count. Exactly, they are the same digits; else a number also matches one that ends in
	/// it, if it has seven digits or more (the same number with or without its country or area
	/// code). An empty number matches none.
	/// </summary>
	public static class AUK
	{
		public static bool CB(string first, string second, bool exactly)
		{
			string a = Digits(first);
			string b = Digits(second);
			if (a.Length == 0 || b.Length == 0)
			{
				return false;
			}
			if (a == b)
			{
				return true;
			}
			if (exactly)
			{
				return false;
			}
			string shorter = a.Length < b.Length ? a : b;
			string longer = a.Length < b.Length ? b : a;
			return shorter.Length >= 7 && longer.EndsWith(shorter);
		}

		private static string Digits(string number)
		{
			StringBuilder digits = new StringBuilder();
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
