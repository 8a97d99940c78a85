using System.Data.SQLite;

namespace A
{
	internal sealed class GFC
	{
		/// <summary>
		/// Static and shared by all callers. Null until assigned.
		/// </summary>
		internal static SQLiteParameter[] I;
	}
}
