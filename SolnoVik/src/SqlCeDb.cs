/*
 * Wraps a single SQL Server Compact connection to a database file. The file is named through
 * DigiDbName or OpenDb, and the connection object is built from that name on first access to
 * Connection. GetAdapter and GetCommand hand out adapters and commands bound to that shared
 * connection.
 */
using System;
using System.Data.SqlServerCe;
using BelteVio;
using System.Windows.Forms;

namespace SolnoVik
{
    class SqlCeDb
    {

        private string mDigiDBName;

        public string DigiDbName
        {
            get { return mDigiDBName; }
            // OpenDb assigns the name itself and throws on a database error, so this assignment
            // only repeats it after a successful open.
            set { if (OpenDb(value)) mDigiDBName = value; }
        }


        public bool OpenDb(string DbName)
        {
            bool success = false;

            // The Connection getter builds a connection only when none exists, so a changed name
            // reaches the connection only after setConnection runs.
            mDigiDBName = DbName;


            try
            {
                Connection.Open();
                success = true;
            }
            catch (SqlCeException sqlex)
            {
                StatusLog.addToStatusLog(sqlex);
                
                // After logging, the exception goes on to the caller, so OpenDb returns true or
                // throws on a database error.
                throw sqlex;
            }

            return success;
        }

        public void CloseDb()
        {
            if (Connection != null && Connection.State != System.Data.ConnectionState.Closed)
                Connection.Close();
        }

        internal void setConnection()
        {
            // Any previous connection is closed before it is replaced.
            if (mConnection != null)
                mConnection.Close();
            string ConnectionString = "Data Source=" + mDigiDBName + ";Persist Security Info=False;";
            mConnection = new SqlCeConnection(ConnectionString);
        }

        private SqlCeConnection mConnection;

        public SqlCeConnection Connection
        {
            get
            {
                if (mConnection == null && mDigiDBName != null)
                    setConnection();
                return mConnection;
            }
        }

        internal SqlCeDataAdapter GetAdapter(string query)
        {
            SqlCeDataAdapter adapter = null;
            try
            {

                // The connection is opened on demand; the command builder derives insert, update
                // and delete commands from the select query, with key information loaded through
                // AddWithKey.
                if (Connection.State == System.Data.ConnectionState.Closed)
                    Connection.Open();
                adapter = new SqlCeDataAdapter(query, Connection);
                adapter.MissingSchemaAction = System.Data.MissingSchemaAction.AddWithKey;
                SqlCeCommandBuilder cb = new SqlCeCommandBuilder(adapter);
                adapter.UpdateCommand = cb.GetUpdateCommand();
                adapter.DeleteCommand = cb.GetDeleteCommand();
                adapter.InsertCommand = cb.GetInsertCommand();
            }
            catch (Exception ex)
            {
                // On any error the adapter stays null after logging, so callers must check the
                // result.
                StatusLog.addToStatusLog("Error in SqlCeDb.GetAdapter(), query = \"" + query + "\" The error is:", StatusLog.LogLevel.Error);
                StatusLog.addToStatusLog(ex);
            }

            return adapter;
        }

        public SqlCeCommand GetCommand(string strSQL)
        {
            // The command shares the connection, which is not opened here.
            return new SqlCeCommand(strSQL, Connection);
        }

        public override string ToString()
        {
            return "SqlCeDatabase: " + mDigiDBName;
        }
    }
}
