// Stand-in for SQL Server Compact (System.Data.SqlServerCe), a Windows-only native engine that
// can't be had here. Every call is handed on to SQLite through Mono.Data.Sqlite; only the members
// that TorbeVia calls are present. The ".sdf" files it opens are SQLite databases.
using System;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public enum ResultSetOptions
    {
        None = 0,
        Updatable = 1,
        Scrollable = 2,
        Sensitive = 4,
        Insensitive = 8
    }

    /// <summary>Error of the database engine, with the engine's own message.</summary>
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, Exception inner) : base(message, inner) { }
    }

    public sealed class SqlCeConnection : IDisposable
    {
        internal readonly SqliteConnection inner;

        /// <summary>"Data Source=&lt;file&gt;;" as for SQL CE; a missing file is an error, not a new database.</summary>
        public SqlCeConnection(string connectionString)
        {
            inner = new SqliteConnection(connectionString.TrimEnd().TrimEnd(';') + ";FailIfMissing=True;");
        }

        public void Open()
        {
            try { inner.Open(); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        public void Close() { inner.Close(); }

        public SqlCeCommand CreateCommand() { return new SqlCeCommand(inner.CreateCommand()); }

        public void Dispose() { inner.Dispose(); }
    }

    public sealed class SqlCeParameterCollection
    {
        private readonly SqliteCommand cmd;
        internal SqlCeParameterCollection(SqliteCommand cmd) { this.cmd = cmd; }

        public void AddWithValue(string parameterName, object value)
        {
            cmd.Parameters.AddWithValue(parameterName, value);
        }
    }

    public sealed class SqlCeCommand : IDisposable
    {
        private readonly SqliteCommand inner;

        internal SqlCeCommand(SqliteCommand inner)
        {
            this.inner = inner;
            Parameters = new SqlCeParameterCollection(inner);
        }

        public string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public CommandType CommandType { get; set; } = CommandType.Text;
        public SqlCeParameterCollection Parameters { get; private set; }

        public SqlCeDataReader ExecuteReader()
        {
            try { return new SqlCeDataReader(inner.ExecuteReader()); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            try { return new SqlCeResultSet(inner.ExecuteReader()); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        public int ExecuteNonQuery()
        {
            try { return inner.ExecuteNonQuery(); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        public void Dispose() { inner.Dispose(); }
    }

    public class SqlCeDataReader : IDisposable
    {
        private readonly SqliteDataReader inner;

        internal SqlCeDataReader(SqliteDataReader inner) { this.inner = inner; }

        public bool HasRows { get { return inner.HasRows; } }

        public bool Read()
        {
            try { return inner.Read(); }
            catch (SqliteException ex) { throw new SqlCeException(ex.Message, ex); }
        }

        /// <summary>Every column as text, whatever SQLite stored.</summary>
        public string GetString(int ordinal) { return Convert.ToString(inner.GetValue(ordinal)); }

        /// <summary>Also takes SQLite's 64-bit integers, e.g. count(*).</summary>
        public int GetInt32(int ordinal) { return Convert.ToInt32(inner.GetValue(ordinal)); }

        public void Close() { inner.Close(); }

        public void Dispose() { inner.Dispose(); }
    }

    public class SqlCeResultSet : SqlCeDataReader
    {
        internal SqlCeResultSet(SqliteDataReader inner) : base(inner) { }
    }
}
