using System;
using System.Data;
using System.Data.SQLite;

namespace DBHelper
{
    /// <summary>
    /// One SQLite database file of a phone backup, opened read-only. A file that is missing or
    /// cannot be opened leaves the helper not valid: its queries give null. A query that SQLite
    /// refuses throws.
    /// </summary>
    internal class DBHelper : IDisposable
    {
        private SQLiteConnection m_Connection;

        public DBHelper(string path)
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + path + ";FailIfMissing=True;Read Only=True");
            try
            {
                connection.Open();
                m_Connection = connection;
            }
            catch (Exception)
            {
                connection.Dispose();
            }
        }

        public bool IsValid
        {
            get { return m_Connection != null; }
        }

        /// <summary>Whether the database has a table of this name.</summary>
        public bool CheckHaveTable(string table)
        {
            SQLiteParameter[] parameters = new SQLiteParameter[] { new SQLiteParameter("@name", table) };
            return Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name", parameters)) > 0;
        }

        public object ExecuteScalar(string sql, SQLiteParameter[] parameters)
        {
            if (m_Connection == null)
            {
                return null;
            }

            using (SQLiteCommand command = CreateCommand(sql, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        public DataTable CreateDataSet(string sql)
        {
            return CreateDataSet(sql, null);
        }

        public DataTable CreateDataSet(string sql, SQLiteParameter[] parameters)
        {
            if (m_Connection == null)
            {
                return null;
            }

            DataTable table = new DataTable();
            using (SQLiteCommand command = CreateCommand(sql, parameters))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(command))
            {
                adapter.Fill(table);
            }

            return table;
        }

        public void Dispose()
        {
            if (m_Connection != null)
            {
                m_Connection.Dispose();
                m_Connection = null;
            }
        }

        private SQLiteCommand CreateCommand(string sql, SQLiteParameter[] parameters)
        {
            SQLiteCommand command = new SQLiteCommand(sql, m_Connection);
            if (parameters != null)
            {
                command.Parameters.AddRange(parameters);
            }

            return command;
        }
    }
}
