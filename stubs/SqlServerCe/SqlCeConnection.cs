// Stand-in for System.Data.SqlServerCe.SqlCeConnection (SQL Server Compact): a connection to one
// database file, here a SQLite file opened through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString = "";
        private string dataSource = "";
        internal SqliteConnection Engine;

        public SqlCeConnection()
        {
        }

        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value ?? "";
                var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
                object source;
                // Only Data Source is read; other keys such as Password, which SQL Server Compact
                // uses to open an encrypted file, are ignored.
                dataSource = builder.TryGetValue("Data Source", out source) ? source.ToString() : "";
            }
        }

        public override string DataSource { get { return dataSource; } }

        public override string Database { get { return dataSource; } }

        /// <summary>
        /// Gives the SQLite version, not a SQL Server Compact one.
        /// </summary>
        public override string ServerVersion { get { return "SQLite " + SqliteConnection.SQLiteVersion; } }

        public override ConnectionState State
        {
            get { return Engine == null ? ConnectionState.Closed : Engine.State; }
        }

        /// <summary>
        /// Opens the file; a missing file is an error, as no database is made on open. Foreign keys
        /// are enforced, so deleting a parent row deletes its children.
        /// </summary>
        public override void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");
            if (!File.Exists(dataSource))
                throw new SqlCeException("The database file cannot be found. Check the path to the database. [ Data Source = " + dataSource + " ]");
            Engine = new SqliteConnection("Data Source=" + dataSource + ";FailIfMissing=True");
            try
            {
                Engine.Open();
                using (var pragma = Engine.CreateCommand())
                {
                    pragma.CommandText = "PRAGMA foreign_keys=ON;";
                    pragma.ExecuteNonQuery();
                }
            }
            catch (SqliteException e)
            {
                Engine.Dispose();
                Engine = null;
                throw new SqlCeException(e.Message, e);
            }
        }

        public override void Close()
        {
            if (Engine != null)
            {
                Engine.Dispose();
                Engine = null;
            }
        }

        public new SqlCeCommand CreateCommand()
        {
            return new SqlCeCommand(null, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            // Any isolation level throws, where SQL Server Compact begins a transaction.
            throw new NotSupportedException("Transactions are not part of this stand-in.");
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("A connection holds one database file.");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}
