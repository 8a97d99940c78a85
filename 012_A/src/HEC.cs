using System.Data.SQLite;

namespace A
{
	internal sealed class HEC
	{
		/// <summary>
		/// Negative length throws OverflowException. Every slot starts null.
		/// </summary>
		internal static SQLiteParameter[] I(int length)
		{
			return new SQLiteParameter[length];
		}
	}
}
