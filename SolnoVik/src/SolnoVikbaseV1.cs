extern alias Jet;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Jet::System.Data.OleDb;
using System.Data.SqlServerCe;
using BelteVio;

namespace SolnoVik
{
    /// <summary>
    /// Reads the Access tables through Jet OLE DB. Each Get method builds its own adapter from a
    /// connection string, so queries do not use the shared connection field. That field is only
    /// opened by OpenDb and closed by CloseDb.
    /// </summary>
    class SolnoVikbaseV1
    {
        //some variables
        internal OleDbConnection connection;
        private string mDigiDBName;  //holds database name
        public string DigiDbName
        {
            get { return mDigiDBName; }
            // OpenDb stores the name in mDigiDBName itself before connecting, so the name is set
            // whether or not this check passes. A failed open throws out of the setter.
            set { if (OpenDb(value)) mDigiDBName = value; }
        }

        public OleDbDataAdapter InclinometerAdapter;
        public OleDbDataAdapter SurveyAdapter;
        public OleDbDataAdapter SurveyDataAdapter;
        private string mOleDBProvider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        //constructor
        public SolnoVikbaseV1(string DBName)
        {
            // Opening happens here, so a database that cannot be opened makes construction throw.
            // The connection then stays open until CloseDb.
            DigiDbName = DBName;
        }

        //database access functions

        public bool OpenDb(string DbName)
        {
            bool rc = false;

            mDigiDBName = DbName;
            // Unlike getConnectionString, this string adds the admin user with an empty password.
            string connString = mOleDBProvider + DbName + ";User Id=admin;Password=;";
            connection = new OleDbConnection(connString);
            try
            {
                connection.Open();
            }
            catch (InvalidOperationException e)
            {
                // Open throws InvalidOperationException when the Jet provider is not registered,
                // which is why only this case shows the install hint. Jet 4.0 exists only for
                // 32-bit processes.
                StatusLog.addToStatusLog(e);
                MessageBox.Show("Error opening Access Database.\nYou may need to download and install the Microsoft Access Database Engine.",
                        "SolnoVikBaseV1.OPenDB Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Rethrown after logging so callers, including the constructor, see the failure.
                throw new InvalidOperationException("SolnoVikBaseV1.OPenDB(): Error opening " + DbName, e);
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
                throw new Exception("SolnoVikBaseV1.OPenDB(): Error opening " + DbName, e);
            }
            return rc;
        }

        public void CloseDb()
        {
            if (connection != null) connection.Close();
        }

        public virtual DataTable GetInclinometerTable()
        {
            string connString, query;
            DataTable dataTable = new DataTable();

            connString = getConnectionString(mDigiDBName);
            query = "SELECT * FROM tblInstallation ORDER BY Site, Inst";
            try
            {
                // The adapter is replaced on every call, so InclinometerAdapter belongs to the
                // latest table returned. Updates must go through that same adapter.
                InclinometerAdapter = new OleDbDataAdapter(query, connString);
                OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(InclinometerAdapter);
                // Building the insert command reads the table schema, so a missing table fails
                // here and Fill is skipped.
                InclinometerAdapter.InsertCommand = commandBuilder.GetInsertCommand();
                // Populate a new data table
                InclinometerAdapter.Fill(dataTable);
            }
            catch (Exception e) {
                // Failures are only logged, so the caller gets an empty or partly filled table.
                // The other Get methods let exceptions through.
                StatusLog.addToStatusLog(e);
            }
            return dataTable;
        }

        public DataTable GetSurveyTable()
        {
            string connString, query;
            DataTable dataTable = new DataTable();

            connString = getConnectionString(mDigiDBName);
            query = "SELECT * FROM tblSurvey ORDER BY Pointer, Date_Read, Time_Read";

            SurveyAdapter = new OleDbDataAdapter(query, connString);
            // The builder attaches itself to the adapter and generates insert, update and delete
            // commands when Update is called, so no reference to it is kept.
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(SurveyAdapter);
            // Populate a new data table
            SurveyAdapter.Fill(dataTable);
            return dataTable;
        }
        /// <summary>
        /// Get survey data for a certain inclinometer
        /// </summary>
        /// <param name="InclinometerID">ID of inclinometer to get survey for</param>
        /// <returns>and ADO.NET datatable with survey data</returns>
        public DataTable GetSurveyTable(long InclinometerID)
        {
            string connString, query;
            DataTable dataTable = new DataTable();

            connString = getConnectionString(mDigiDBName);
            // In tblSurvey, Pointer holds the installation ID. Both overloads share SurveyAdapter,
            // so the later call replaces the earlier one.
            query = "SELECT * FROM tblSurvey WHERE Pointer=" + InclinometerID.ToString() + " ORDER BY Date_Read, Time_Read";

            SurveyAdapter = new OleDbDataAdapter(query, connString);
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(SurveyAdapter);
            // Populate a new data table
            SurveyAdapter.Fill(dataTable);
            return dataTable;
        }//GetSurveyTable
        /// <summary>
        /// gets syvirixlog1 survey data from a .mdb database
        /// </summary>
        /// <param name="SurveyID">The survey pointer</param>
        /// <param name="ReadingSet"></param>
        /// <returns>DataTable containing the survey</returns>
        public DataTable GetSyviRixSurveyTable(long SurveyID, int ReadingSet)
        {
            string connString;
            // Here Pointer holds the survey ID, and only rows of one reading set with GraphCode -1
            // are returned.
            string query = "SELECT * FROM tblSurveyData WHERE Pointer=" + SurveyID.ToString() + " AND Rdg_Set=" + ReadingSet.ToString() + " AND GraphCode= -1";
            connString = getConnectionString(mDigiDBName);
            // A local adapter, so tables from this method are not kept in any public adapter
            // field.
            OleDbDataAdapter dataAdapater = new OleDbDataAdapter(query, connString);
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(dataAdapater);
            // Populate a new data table and return it
            DataTable dataTable = new DataTable();
            dataAdapater.Fill(dataTable);
            return dataTable;
        }//GetSyviRixSurveyTable(long SurveyID, int ReadingSet)

        /// <summary>
        /// gets syvirixlog1 inst settings from a .mdb database
        /// </summary>
        /// <param name="InstID">The inst id</param>
        /// <returns>DataTable containing the settings</returns>
        public DataTable GetSyviRixInstallationTable(long InstID)
        {
            string connString;
            string query = "SELECT * FROM tblInstallationData WHERE InstallationCode=" + InstID.ToString();
            connString = getConnectionString(mDigiDBName);
            OleDbDataAdapter dataAdapater = new OleDbDataAdapter(query, connString);
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(dataAdapater);
            // Populate a new data table and return it
            DataTable dataTable = new DataTable();
            dataAdapater.Fill(dataTable);
            return dataTable;
        }//GetSyviRixInstallationTable(long InstID)

        /// <summary>
        /// gets the Data table for an survey
        /// </summary>
        /// <param name="SurveyID">The survey pointer</param>
        /// <param name="ReadingSet"></param>
        /// <returns>DataTable containing the survey</returns>
        public DataTable GetSurveyDataTable(long SurveyID, int ReadingSet)
        {
            string connString, query;
            connString = getConnectionString(mDigiDBName);
            // Rows come back in ascending depth.
            query = "SELECT * FROM Data WHERE Pointer=" + SurveyID.ToString() + " AND Rdg_Set=" + ReadingSet.ToString() + " ORDER BY Depth";
            SurveyDataAdapter = new OleDbDataAdapter(query, connString);
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(SurveyDataAdapter);
            // Populate a new data table
            DataTable dataTable = new DataTable();
            SurveyDataAdapter.Fill(dataTable);
            return dataTable;
        }//GetSurveyDataTable
        /// <summary>
        /// get the datatable that results from the passed query
        /// </summary>
        /// <param name="query">must be a fully formated . generates ADO.NET datatable</param>
        /// <returns></returns>
        public DataTable GetDataTable(string query)
        {
            string connString;
            DataTable dataTable = new DataTable();
            connString = getConnectionString(mDigiDBName);
            // The query runs exactly as passed, so any values in it must already be quoted and
            // formatted for Jet SQL.
            OleDbDataAdapter dataAdapter = new OleDbDataAdapter(query, connString);
            OleDbCommandBuilder commandBuilder = new OleDbCommandBuilder(dataAdapter);
            //Populate a new data table 
            dataAdapter.Fill(dataTable);
            return dataTable;
        }
        //private functions
        private string getConnectionString(string dbName)
        {
            // Adapters open and close their own connection from this string during Fill.
            return mOleDBProvider + dbName;
        }
    }
}
