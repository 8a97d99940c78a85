// Stand-in for System.Data.SQLite, whose native part has no Linux build. Compiled into the
// program: its namespace, whose classes are Mono.Data.Sqlite's (libsqlite3 from Debian) under the
// System.Data.SQLite names the parts use, given as aliases in PhoneTransfer.csproj.
namespace System.Data.SQLite
{
}
