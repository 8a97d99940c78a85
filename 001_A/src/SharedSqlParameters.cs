using System.Data.SQLite;

namespace A
{
    /// <summary>
    /// The array and its parameters are shared, so an edit by one user affects all.
    /// </summary>
    internal sealed class SharedSqlParameters
    {
        internal static SQLiteParameter[] Value;
    }
}
