using System;
using System.Data;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Data.Common;

using BelteVio;
using System.Data.Odbc;


namespace SolnoVik
{
    /// <summary>
    /// Base class for database connections in DigiTerre.
    /// Serves as a container for a connection to a SqlCe database.
    /// </summary>
    /// <remarks>
    /// No longer assumes that the database exists already (has been loaded).  
    /// This way we can create/load it when needed.
    /// 
    /// I moved the database OpenDB routine up here from the form so it will be available in the methods.
    /// </remarks>
    class SqlCeDb
    {
        #region "Properties"
        // database file name
        private string mDigiDBName;

        // Connection to UserDB or Database
        private SqlCeConnection mConnection;

        /// <summary>
        /// Get the database name, setting a new value will try to open the database
        /// </summary>
        /// <value>String containing the database file name</value>
        public string DigiDbName
        {
            // Returns the name last passed to OpenDb, even when that open threw, because OpenDb
            // stores the name before trying.
            get { return mDigiDBName; }   
            set 
            {                
                // The name is stored here only when OpenDb returns true; OpenDb has already
                // stored it before trying.
                if (OpenDb(value))
                {
                    mDigiDBName = value;
                }
            }
        }

        /// <summary>
        /// Open a specific database for the user
        /// </summary>
        /// <param name="DbName">The .sdf file which holds the database</param>
        /// <exception cref="SqlCeException">
        /// Throw the exception after an error message.
        /// Caller will have to decide what to do.
        /// </exception>
        public bool OpenDb(string DbName)
        {
            bool success = false;
            bool nameChanged = DbName != mDigiDBName;
            // The name must be set before Connection is read, because the Connection getter builds
            // its connection string from this field.
            mDigiDBName = DbName;
            if (nameChanged && mConnection != null)
            {
                setConnection();
            }
            try
            {
                // If a connection was already built for an earlier name, it is rebuilt above
                // with this name.
                Connection.Open();
                success = true;
            }
            catch (SqlCeException ex)
            {
                // The error is logged first, then passed on to the caller, who decides what to do.
                StatusLog.addToStatusLog(ex);
                
                throw ex;
            }
            // Set to true once the open succeeds.
            return success;
        }

        /// <summary>
        /// Ensure the database is closed
        /// </summary>
        public void CloseDb()
        {
            // Closing is done only when a connection exists and is not already closed, so calling
            // this twice or before any open does nothing.
            if (Connection != null && Connection.State != System.Data.ConnectionState.Closed)
            {
                Connection.Close();
            }
        }

        /// <summary>
        /// Set up the SqlCeConnection to the database file
        /// </summary>
        internal void setConnection()
        {
            // An existing connection is closed before the field is overwritten, so the old one is
            // not left open.
            if (mConnection != null)
            {
                mConnection.Close();
            }

            // The file name is pasted straight into the connection string, so a name holding a
            // semicolon would add further connection settings.
            String connectionString = "Data Source=" + mDigiDBName + ";Persist Security Info=False;";
            mConnection = new SqlCeConnection(connectionString);
        }

        /// <summary>
        /// Get the wrapped SqlCeConnection object
        /// </summary>
        public SqlCeConnection Connection
        {
            get
            {
                // The connection is built lazily on first read and stays null while no database
                // name has been given.
                if (mConnection == null && mDigiDBName != null)
                {
                    setConnection();
                }
                return mConnection;
            }
        }
        #endregion 
        /// <summary>
        /// Opens the connection if it is closed, then builds an adapter with generated insert,
        /// update and delete commands. Returns null if anything fails, after logging the query and
        /// the error.
        /// </summary>
        internal SqlCeDataAdapter GetAdapter(string query)
        {
            SqlCeDataAdapter retValue = null;
            try
            {
                // Throws a NullReferenceException, caught below, when no database name has been
                // set.
                if  (Connection.State == ConnectionState.Closed)
                {
                   Connection.Open();
                }
                retValue  = new SqlCeDataAdapter(query, Connection);
                // AddWithKey brings the primary key into the filled table, which the command
                // builder needs to generate update and delete commands.
                retValue.MissingSchemaAction = MissingSchemaAction.AddWithKey;
                SqlCeCommandBuilder cb = new SqlCeCommandBuilder(retValue);
                retValue.UpdateCommand = cb.GetUpdateCommand();
                retValue.DeleteCommand = cb.GetDeleteCommand();
                retValue.InsertCommand = cb.GetInsertCommand();
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog("Error in SqlCeDb.GetAdapter(), query = \"" +
                     query + "\" The error is:", StatusLog.LogLevel.DEBUG);
                StatusLog.addToStatusLog(ex);
            }
            return retValue;
        }

        /// <summary>
        /// return a SqlCeCommand for this database and passed SQL text.
        /// </summary>
        /// <remarks>
        /// This is being used by the new connectivity menu choices.
        /// </remarks>
        public SqlCeCommand GetCommand(string strSQL)
        {
            // The connection is not opened here; the caller must open it before executing the
            // command.
            SqlCeCommand command = new SqlCeCommand(strSQL, Connection);
            return command;
        }


        public override string ToString()
        {
            return "SqlCeDatabase: " + mDigiDBName;
        }
    }
}
