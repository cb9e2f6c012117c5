// Stand-in for System.Data.OleDb.OleDbConnection (Jet OLE DB provider): a connection to the
// database file named by "Data Source" in the connection string, here a SQLite file opened through
// Mono.Data.Sqlite. The provider, user and password parts are not read.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection
    {
        private readonly string dataSource;
        private SqliteConnection engine;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            object source;
            dataSource = builder.TryGetValue("Data Source", out source) ? source.ToString() : "";
        }

        /// <summary>
        /// Opens the file and reads its table list, so a missing file or one that is not a database
        /// fails here.
        /// </summary>
        public void Open()
        {
            if (engine != null)
                throw new InvalidOperationException("The connection is already open.");
            engine = OpenEngine(dataSource);
        }

        public void Close()
        {
            if (engine != null)
            {
                engine.Dispose();
                engine = null;
            }
        }

        internal static SqliteConnection OpenEngine(string file)
        {
            if (!File.Exists(file))
                throw new OleDbException("Could not find file '" + file + "'.");
            var engine = new SqliteConnection("Data Source=" + file + ";FailIfMissing=True");
            try
            {
                engine.Open();
                using (SqliteCommand check = engine.CreateCommand())
                {
                    check.CommandText = "SELECT COUNT(*) FROM sqlite_master";
                    check.ExecuteScalar();
                }
            }
            catch (SqliteException e)
            {
                engine.Dispose();
                throw new OleDbException("'" + file + "' is not a database in a format this provider reads.", e);
            }
            return engine;
        }

        internal static string DataSourceOf(string connectionString)
        {
            return new OleDbConnection(connectionString).dataSource;
        }
    }
}
