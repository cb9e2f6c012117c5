/*
 * Stores and reads inclinometer installations, their surveys and depth readings, boring logs, soil
 * types, and reports with plots, zones, annotations and survey selections in a SQL Server Compact
 * database. Constructing the class names the file and runs CheckDb, which reads the newest DBInfo
 * row, refuses schemas newer than 1.12 and upgrades older 1.x schemas in place one step at a time.
 * Reads fill DataTables through adapters from the shared SqlCeDb and often turn rows into domain
 * objects with DigiDbExtensions. Writes add or delete rows in such tables, push them with adapter
 * Update, and then read the generated key with SELECT @@Identity. Every method shares MyDb's
 * single connection, and several open it when closed and close it on exit, so nested calls change
 * the open state their callers see. Most failures are logged to StatusLog and come back as null,
 * an empty result, false or -1 rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BelteVio;
using System.IO;
using System.Data.SqlServerCe;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace SolnoVik
{
    /// <summary>
    /// Thin data-access object around one database file; every instance owns its own SqlCeDb and
    /// therefore its own connection.
    /// </summary>
    public class SolnoVikbase
    {
        /// <summary>
        /// Schema major version read from DBInfo by CheckDb at construction; it is not updated
        /// after an upgrade, so it keeps the version the file had when opened.
        /// </summary>
        private int major;
        /// <summary>
        /// Schema minor version read with major; since it stays at the starting value, each upgrade
        /// step records "Updated from" this starting version.
        /// </summary>
        private int minor;
        /// <summary>
        /// Highest schema major version this code handles; CheckDb rejects any database whose major
        /// is above 1.
        /// </summary>
        public const int VersionMajor = 1;
        /// <summary>
        /// Highest schema minor version this code handles and the version the last upgrade step
        /// writes to DBInfo; a database with a larger minor is refused.
        /// </summary>
        public const int VersionMinor = 12;

        /// <summary>
        /// Writes the empty database bundled as the manifest resource SolnoVik.DigiDBCE.sdf to
        /// DBName. Returns true only when the copy completes; any error is thrown on to the caller.
        /// </summary>
        public static bool CreateNewDB(string DBName)
        {
            System.IO.Stream DBStream = null;
            System.IO.FileStream DBFile = null;
            bool rs = false;
            try
            {
                DBStream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("SolnoVik.DigiDBCE.sdf");
                // The whole resource is read into one buffer in a single Read call, so its length
                // must fit in an int.
                byte[] DBBytes = new byte[DBStream.Length];
                DBStream.Read(DBBytes, 0, (int)DBStream.Length);
                // FileMode.Create truncates and overwrites any existing file at DBName.
                DBFile = new System.IO.FileStream(DBName, System.IO.FileMode.Create);
                DBFile.Write(DBBytes, 0, (int)DBStream.Length);
                DBFile.Close();
                rs = true;
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Runs on both success and failure; after a successful copy the file was already
                // closed above, and closing a FileStream twice has no further effect.
                if (DBFile != null)
                {
                    DBFile.Close();
                    DBFile = null;
                }
                if (DBStream != null)
                {
                    DBStream = null;
                }
            }
            return rs;
        }

        /// <summary>
        /// File name given to the constructor and held by MyDb.
        /// </summary>
        public string GetDataBaseName => MyDb.DigiDbName;

        /// <summary>
        /// The one connection MyDb owns; every query and command in this class runs on it, so its
        /// open or closed state is shared across all methods.
        /// </summary>
        public DbConnection Connection => MyDb.Connection;

        /// <summary>
        /// False when no connection exists; otherwise true only in the Open state, so Closed,
        /// Connecting or Broken all read as not open.
        /// </summary>
        public bool isOpen
        {
            get
            {
                if (Connection == null)
                    return false;
                else
                    return Connection.State == System.Data.ConnectionState.Open;
            }
        }

        /// <summary>
        /// Owns the file name, the connection and the factory for adapters and commands used by
        /// every method here.
        /// </summary>
        private SqlCeDb MyDb = new SqlCeDb();

        /// <summary>
        /// The name must be set before CheckDb because CheckDb queries the file; a DataException
        /// from the version check or an upgrade escapes the constructor.
        /// </summary>
        public SolnoVikbase(string DBName)
        {
            MyDb.DigiDbName = DBName;
            CheckDb();
        }

        /// <summary>
        /// Puts a backslash before every CR, LF, backslash, %, &amp; and double quote, and
        /// doubles a single quote. $0 is the whole match. For example, it's 5% becomes it''s 5\%.
        /// </summary>
        public static string escapeReservedChars(string data) => 
            System.Text.RegularExpressions.Regex.Replace(data, "[\\r\\n\\\\%&\"]", @"\$0").Replace("'", "''");

        /// <summary>
        /// Returns the first DBInfo row as raw values, with Major sorted ascending and Minor
        /// descending; for rows 1.3 and 1.12 the first row is 1.12. Returns null when the table is
        /// empty or the query throws, and the error is logged.
        /// </summary>
        public object[] GetDbVersion()
        {
            object[] rs = null;
            try
            {
                DataTable vtable = new DataTable();
                string strSQL = "SELECT * FROM DBInfo ORDER BY Major, Minor DESC";
                DbDataAdapter da = MyDb.GetAdapter(strSQL);
                da.Fill(vtable);
                if (vtable.Rows.Count > 0)
                {
                    rs = vtable.Rows[0].ItemArray;
                }
            }
            catch (Exception err)
            {
                StatusLog.addToStatusLog(err);
            }

            return rs;
        }

        /// <summary>
        /// Runs the licence check, reads the schema version, rejects versions newer than 1.12 and
        /// upgrades older 1.x schemas. The result is the licence check result, which the
        /// constructor ignores.
        /// </summary>
        bool CheckDb()
        {
            // When this check returns false, the method returns at once and neither reads the
            // version nor changes the schema.
            bool rs = DGSILicense.CopyrightCheck(false);
            if (!rs)
                return rs;

            // DBInfo must hold at least one row whose first two columns are int Major and Minor; a
            // null result or another column type makes the indexing or casts throw out of the
            // constructor.
            object[] vers = GetDbVersion();
            major = (int)vers[0];
            minor = (int)vers[1];
            StatusLog.addToStatusLog("SolnoVikbase.CheckDb() found database " + MyDb.DigiDbName +
                                     " Version " + major.ToString() + "." + minor.ToString(), StatusLog.LogLevel.DEBUGGING);
            // Any major version above 1 is refused, whatever the minor, and the exception ends
            // construction.
            if (major > 1)
            {
                string msg = "SolnoVikbase.CheckDB(): Database v" + major.ToString() + "." + minor.ToString() +
                    " is newer than supported.\nCheck for a software update.";
                StatusLog.addToStatusLog(msg, StatusLog.LogLevel.INFO);
                throw new DataException(msg);
            }

            // This test ignores the major version, so a minor above 12 is refused even when the
            // major is 0.
            if (minor > VersionMinor)
            {
                string msg = "SolnoVikbase.CheckDB(): Database v" + major.ToString() + "." + minor.ToString() +
                    " is newer than supported.";
                StatusLog.addToStatusLog(msg, StatusLog.LogLevel.INFO);
                throw new DataException(msg);
            }

            // Only major version 1 is upgraded; a major of 0 or below passes through unchanged.
            if (major == 1)
            {
                try
                {
                    DbCommand cmd;

                    // Each step below tests minor on its own, so the steps run in order from the
                    // first one the file lacks to the last. A 1.3 database runs the steps for 4
                    // through 12 and adds nine DBInfo rows, each reading "Updated from V1.3".
                    if (minor < 1)
                    {
                        // Step to 1.1 replaces the single legend location column with a default
                        // flag, X and Y positions defaulting to -1, an orientation and a
                        // ShowInitial flag.
                        cmd = MyDb.GetCommand("ALTER TABLE Plots DROP COLUMN LegendLocation;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD LegendDefaultLocation tinyint DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD LegendLocationX int DEFAULT -1;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD LegendLocationY int DEFAULT -1;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD LegendOrientation tinyint DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD ShowInitial bit DEFAULT 1;";
                        cmd.ExecuteNonQuery();

                        // DBInfo columns are filled by position: major, minor, then a note that
                        // names the version the file had when opened.
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 1.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 2)
                    {
                        // Step to 1.2 makes Reports.InstID nullable.
                        cmd = MyDb.GetCommand("ALTER TABLE Reports ALTER COLUMN InstID int NULL;");
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 2.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 3)
                    {
                        // Step to 1.3 adds uncertainty display settings with their defaults; the
                        // last command object is reused to write the DBInfo row.
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN ShowUncertainty BIT DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN RandomUncertainty REAL DEFAULT 0.00032;");
                        cmd.ExecuteNonQuery();
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN SystematicUncertainty REAL DEFAULT 0.00022;");
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 3.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();

                    }

                    if (minor < 4)
                    {
                        // Step to 1.4 adds a display units code to each installation, defaulting
                        // to 0.
                        cmd = MyDb.GetCommand("ALTER TABLE Installations ADD COLUMN DisplayUnits TinyInt DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 4.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();

                    }

                    if (minor < 5)
                    {
                        // Step to 1.5 gives plot and report annotations an alignment code and a
                        // visibility flag, both defaulted so existing rows get values.
                        cmd = MyDb.GetCommand("ALTER TABLE PlotAnnotations ADD COLUMN Alignment TinyInt DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE PlotAnnotations ADD COLUMN Visible BIT DEFAULT 1;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Alignment TinyInt DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Visible bit DEFAULT 1;";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 5.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 6)
                    {
                        // Step to 1.6 adds a ShowBorders flag to reports, defaulting to 1.
                        cmd = MyDb.GetCommand("ALTER TABLE Reports ADD COLUMN ShowBorders bit DEFAULT 1;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 6.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 7)
                    {
                        // NOT NULL columns carry a DEFAULT so existing survey rows get 0 when the
                        // columns are added.
                        cmd = MyDb.GetCommand("ALTER TABLE Surveys ADD COLUMN CutAtBottom bit NOT NULL DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Surveys ADD COLUMN WaterLevel real NOT NULL DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 7.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if(minor < 8)
                    {
                        // Moves Offset_A and Offset_B into new Bias_A and Bias_B columns by add,
                        // copy, then drop; the copies must run before the drops or the values are
                        // lost.
                        cmd = MyDb.GetCommand("ALTER TABLE Surveys ADD COLUMN Bias_A float NOT NULL DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Surveys ADD COLUMN Bias_B float NOT NULL DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Surveys SET Bias_A = Offset_A;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Surveys SET Bias_B = Offset_B;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Surveys DROP COLUMN Offset_A;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Surveys DROP COLUMN Offset_B;";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 8.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 9)
                    {
                        // Changes the Text column to nVarChar(512) while keeping its name: copy
                        // into TextLong, drop Text, re-add Text, copy back, then drop TextLong.
                        cmd = MyDb.GetCommand("ALTER TABLE ReportAnnotations ADD COLUMN TextLong nVarChar(512);");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE ReportAnnotations SET TextLong = Text;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE ReportAnnotations DROP COLUMN Text;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Text nVarChar(512);";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE ReportAnnotations SET Text = TextLong;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE ReportAnnotations DROP COLUMN TextLong;";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 9.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                    if (minor < 10)
                    {
                        // Data Type conversions
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN TempFloat float NOT NULL DEFAULT 0;");
                        // Each of the eight scale and unit columns is rebuilt as float NOT NULL by
                        // the same round trip: copy into TempFloat, drop, re-add with a default,
                        // copy back. TempFloat is shared, so each column must be copied back
                        // before the next column is written into it.
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DataScaleMin;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataScaleMin;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataScaleMin float NOT NULL DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DataScaleMin = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DataScaleMax;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataScaleMax;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataScaleMax float NOT NULL DEFAULT 10;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DataScaleMax = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DataUnitMajor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataUnitMajor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataUnitMajor float NOT NULL DEFAULT 5;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DataUnitMajor = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DataUnitMinor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataUnitMinor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataUnitMinor float NOT NULL DEFAULT 1;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DataUnitMinor = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DepthScaleMin;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthScaleMin;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthScaleMin float NOT NULL DEFAULT 0;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DepthScaleMin = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DepthScaleMax;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthScaleMax;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthScaleMax float NOT NULL DEFAULT 30;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DepthScaleMax = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DepthUnitMajor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthUnitMajor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthUnitMajor float NOT NULL DEFAULT 10;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DepthUnitMajor = TempFloat;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET TempFloat = DepthUnitMinor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthUnitMinor;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthUnitMinor float NOT NULL DEFAULT 5;";
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "UPDATE Plots SET DepthUnitMinor = TempFloat;";
                        cmd.ExecuteNonQuery();

                        // The scratch column is dropped only after the last column has been copied
                        // back.
                        cmd.CommandText = "ALTER TABLE Plots DROP COLUMN TempFloat;";
                        cmd.ExecuteNonQuery();

                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 10.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }
                    if (minor < 11)
                    {
                        // Step to 1.11 adds a plot view type code, defaulting to 0.
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN ViewType tinyint NOT NULL DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + 1.ToString() + ", " + 11.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }
                    // The last step is keyed to VersionMinor and writes the VersionMajor and
                    // VersionMinor pair, so a new schema step needs its own literal step like the
                    // ones above and a raised VersionMinor.
                    if (minor < VersionMinor)
                    {
                        cmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN PreferredUnits tinyint NOT NULL DEFAULT 0;");
                        cmd.ExecuteNonQuery();
                        cmd.CommandText = "INSERT INTO DBInfo VALUES(" + VersionMajor.ToString() + ", " + VersionMinor.ToString() +
                            ", 'Updated from V" + major.ToString() + "." + minor.ToString() + "');";
                        cmd.ExecuteNonQuery();
                    }

                }
                catch (Exception err)
                {
                    // Any failed statement stops the chain here. The code opens no transaction, so
                    // the steps that finished keep their DBInfo rows, and the next open starts
                    // after the last recorded step.
                    throw new DataException("SolnoVikbase.CheckDb(): Error updating database", err);
                }
            }
            // Only the licence check result is returned; passing the version checks and upgrades
            // is shown by the absence of an exception.
            return rs;
        }

        public void CloseDb()
        {
            // Delegates to SqlCeDb, which owns the connection.
            MyDb.CloseDb();
        }

        public override string ToString()
        {
            // The text comes from SqlCeDb.
            return MyDb.ToString();
        }

        public DbCommand GetCommand(string strSQL)
        {
            // Returns a command for the given SQL on the shared connection; callers run it
            // themselves.
            return MyDb.GetCommand(strSQL);
        }

        // SQL queries for database access
        public SqlCeDataAdapter GetInclinometerAdapter()
        {
            // The default query lists every installation, ordered by Site and then Installation.
            string nquery = "SELECT * FROM Installations ORDER BY Site, Installation";
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(nquery);
            // MyDb.GetAdapter can return null; the null is passed back to the caller, and
            // otherwise the default result table name "Table" is mapped to "Installations".
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "Installations");
            }
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetInclinometerAdapter(string query)
        {
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(query);
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "Installations");
            }
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetSurveyAdapter()
        {
            // The default query lists all surveys grouped by installation and in date order.
            string query = "SELECT * FROM Surveys ORDER BY InstID, SurveyDateTime";
            SqlCeDataAdapter vDataAdapter = GetSurveyAdapter(query);
            vDataAdapter.TableMappings[0].ToString();
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetSurveyAdapter(string query)
        {
            // Same null check and mapping as the installation adapter, with the result named
            // "Surveys".
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(query);
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "Surveys");
            }
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetSurveyDataAdapter()
        {
            // The default query lists every reading, grouped by survey and in depth order.
            string query = "SELECT * FROM SurveyData ORDER BY SurveyID, Depth";
            return GetSurveyDataAdapter(query);
        }

        public SqlCeDataAdapter GetSurveyDataAdapter(string query)
        {
            // The result is mapped to "SurveyData"; a null adapter is returned as it is.
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(query);
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "SurveyData");
            }
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetReportsAdapter(string query)
        {
            // The result is mapped to "Reports"; a null adapter is returned as it is.
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(query);
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "Reports");
            }
            return vDataAdapter;
        }

        public SqlCeDataAdapter GetReportsAdapter(long instID)
        {
            // Returns both reports and templates stored under this instID, with isTemplate 0 rows
            // first because the sort is ascending.
            string query = "SELECT * FROM Reports Where instID = " + instID.ToString() + " ORDER BY isTemplate";
            return GetReportsAdapter(query);
        }

        public SqlCeDataAdapter GetPlotsAdapter(string query)
        {
            // The result is mapped to "Plots"; a null adapter is returned as it is.
            SqlCeDataAdapter vDataAdapter = MyDb.GetAdapter(query);
            if (vDataAdapter != null)
            {
                vDataAdapter.TableMappings.Add("Table", "Plots");
            }
            return vDataAdapter;
        }

        // Methods for returning the entire database as a dataset.  Should only
        // be used for fairly small databases.
        public DataSet GetDataSet(bool IncludeSurveyData = true)
        {
            // Builds an in-memory copy with a relation named Surveys from Installations to Surveys
            // by InstID and, when asked, a relation named SurveyData from Surveys to SurveyData by
            // SurveyID. Opening the connection first lets the fills share one open connection
            // instead of each adapter opening and closing it.
            DataSet res = new DataSet();
            if (!isOpen)
            {
               Connection.Open();
            }
            try
            {
                // The tables carry the names Installations and Surveys from their constructors,
                // and the lookups by name below rely on that.
                DataTable tableInst = GetInclinometerTable();
                DataTable tableRdgs = GetSurveyTable();
                res.Tables.Add(tableInst);
                res.Tables.Add(tableRdgs);
                DataColumn primkey = res.Tables["Installations"].Columns["InstID"];
                DataColumn foreignkey = res.Tables["Surveys"].Columns["InstID"];
                DataRelation relRdgInst = new DataRelation("Surveys", primkey, foreignkey);
                res.Relations.Add(relRdgInst);

                if (IncludeSurveyData)
                {
                    DataTable tableRecords = GetSurveyDataTable();
                    res.Tables.Add(tableRecords);
                    DataColumn rdgkey = res.Tables["Surveys"].Columns["SurveyID"];
                    DataColumn recordkey = res.Tables["SurveyData"].Columns["SurveyID"];
                    DataRelation relRecordRdg = new DataRelation("SurveyData", rdgkey, recordkey);
                    res.Relations.Add(relRecordRdg);
                }

            }
            catch (DbException err)
            {
                // Only DbException is caught here; other exceptions propagate, and the connection
                // is then left as it was.
                StatusLog.addToStatusLog(err);
            }
            // The connection is closed whenever it is open, so a caller that opened it beforehand
            // finds it closed on return.
            if (isOpen)
                Connection.Close();

            return res;
        }
        public DataTable GetInclinometerTable()
        {
            // The table is named so GetDataSet can find it by name; a failed fill is logged and an
            // empty or partial table is returned.
            DataTable rs = new DataTable("Installations");
            try
            {
                SqlCeDataAdapter da = GetInclinometerAdapter();
                da.Fill(rs);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        public Inclinometer GetInclinometer(long InstID)
        {
            // Returns null when no installation has this InstID or the query throws a DbException,
            // which is logged.
            Inclinometer rs = null;
            string strSQL = "SELECT * FROM Installations WHERE InstID= " + InstID.ToString();
            DataTable tableInst = new DataTable("Installations");
            try
            {
                SqlCeDataAdapter da = GetInclinometerAdapter(strSQL);
                da.Fill(tableInst);
                if (tableInst.Rows.Count > 0)
                {
                    rs = new Inclinometer();
                    // Only the first matching row is used; the object returned by ParseDataRow
                    // replaces the new instance.
                    rs = DigiDbExtensions.ParseDataRow(rs, tableInst.Rows[0]);
                }
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }

            return rs;

        }
        public Inclinometer GetInclinometer(string Site, string IncName)
        {
            // Exact-match lookup by Site and Installation through parameters; a null argument is
            // sent as an empty string, so it matches only rows holding an empty value.
            Inclinometer rs = null;
            DataTable tableInst = new DataTable("Installations");
            try
            {
                string strSQL = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
                SqlCeDataAdapter da = GetInclinometerAdapter(strSQL);
                da.SelectCommand.Parameters.AddWithValue("@Site", Site ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("@Installation", IncName ?? string.Empty);
                da.Fill(tableInst);
                if (tableInst.Rows.Count > 0)
                {
                    rs = new Inclinometer();
                    rs = DigiDbExtensions.ParseDataRow(rs, tableInst.Rows[0]);
                }
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }

            return rs;
        }

        public Inclinometer GetInclinometerWithData(long instID)
        {
            // Opens the connection once so the per-survey queries below reuse it; it is closed at
            // the end whatever its state was on entry.
            if (!isOpen)
                Connection.Open();
            Inclinometer Inclinometer = GetInclinometer(instID);
            if (Inclinometer != null)
            {
                Survey Rdg = null;
                try
                {
                    // Each survey row leads to a full GetSurvey call, so loading n surveys runs
                    // about two queries per survey.
                    DataTable surveys = GetSurveyTable(instID);
                    foreach (DataRow r in surveys.Rows)
                    {
                        // SurveyID must be an int column; the value widens to long for GetSurvey.
                        Rdg = GetSurvey(r.Field<int>("SurveyID"));
                        Inclinometer.Surveys.Add(Rdg);
                    }
                    Inclinometer.BoringLog = GetBoringLog(Inclinometer.InstID);
                }
                catch (Exception err)
                {
                    // An error while loading surveys or the boring log is logged, and the
                    // inclinometer is returned with whatever was loaded up to that point.
                    StatusLog.addToStatusLog(err);
                }
            }
            Connection.Close();
            return Inclinometer;
        }

        public DataTable GetSurveyTable()
        {
            // Named Surveys for GetDataSet; errors leave an empty or partial table.
            DataTable rs = new DataTable("Surveys");
            try
            {
                SqlCeDataAdapter da = GetSurveyAdapter();
                da.Fill(rs);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }
        public Survey GetSurvey(long SurveyID)
        {
            // Returns null when no survey has this SurveyID; otherwise one reading record per
            // SurveyData row, in depth order.
            Survey rs = null;

            DataSet SurveyData = GetSurveyDataSet(SurveyID);
            // Tables["Surveys"] exists because the adapter maps "Table" to "Surveys" while filling
            // the DataSet.
            DataTable tableRdg = SurveyData.Tables["Surveys"];
            if (tableRdg.Rows.Count > 0)
            {
                rs = new Survey();
                rs = DigiDbExtensions.parseDataRow(rs, tableRdg.Rows[0]);
                foreach (DataRow r in SurveyData.Tables["SurveyData"].Rows)
                {
                    // Field<T> needs exact column types: Depth is read as a float (single) and the
                    // four readings as int, and a DBNull in any of them throws.
                    float Depth = r.Field<float>("Depth");
                    int A_0 = r.Field<int>("A_0");
                    int A_180 = r.Field<int>("A_180");
                    int B_0 = r.Field<int>("B_0");
                    int B_180 = r.Field<int>("B_180");
                    rs.SurveyData.Add(new SurveyDataRecord(Depth, A_0, A_180, B_0, B_180));
                }

            }

            return rs;
        }
        public DataSet GetSurveyDataSet(long SurveyID)
        {
            // Fills the Surveys table through the "Surveys" mapping, then adds a SurveyData table
            // with this survey's readings and relates the two by SurveyID under the name
            // SurveyData.
            SqlCeDataAdapter da = GetSurveyAdapter("SELECT * FROM Surveys WHERE SurveyID=" + SurveyID.ToString());
            DataSet rs = new DataSet();
            try
            {
                da.Fill(rs);
                rs.Tables.Add(GetSurveyDataTable(SurveyID));

                DataColumn primkey = rs.Tables["Surveys"].Columns["SurveyID"];
                DataColumn foreignkey = rs.Tables["SurveyData"].Columns["SurveyID"];
                DataRelation relRecordRdg = new DataRelation("SurveyData", primkey, foreignkey);
                rs.Relations.Add(relRecordRdg);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        public DataTable GetSurveyTable(long InclinometerID)
        {
            // Returns one installation's surveys in date order in an unnamed table; a failed fill
            // is logged and an empty or partial table is returned.
            SqlCeDataAdapter da = GetSurveyAdapter("SELECT * FROM Surveys WHERE InstID=" + InclinometerID.ToString() +
                                                   " ORDER BY SurveyDateTime");
            DataTable rs = new DataTable();
            try
            {
                da.Fill(rs);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        public DataTable GetBoringLogTable(long InclinometerID)
        {
            // The rows come back ordered by DepthTop then DepthBottom, the order in which
            // WriteBoringLog overwrites them by position.
            SqlCeDataAdapter da = MyDb.GetAdapter("SELECT * FROM BoringLog WHERE InstID=" + InclinometerID.ToString()
                                                                                     + " ORDER BY DepthTop, DepthBottom");
            if (da != null)
            {
                da.TableMappings.Add("Table", "BoringLog");
            }
            DataTable res = new DataTable();
            try
            {
                // All exceptions are caught here, not only DbException, so any fill failure
                // results in an empty or partial table.
                da.Fill(res);
            }
            catch (Exception err)
            {
                StatusLog.addToStatusLog(err);
            }
            return res;
        }

        public List<BoringRecord> GetBoringLog(long InclinometerID)
        {
            // Returns the boring records for the installation ordered by DepthTop; on a
            // DbException the list holds the records read so far.
            List<BoringRecord> res = new List<BoringRecord>();

            SqlCeDataAdapter da = MyDb.GetAdapter("SELECT * FROM BoringLog WHERE InstID=" + InclinometerID.ToString()
                                                                                     + " ORDER BY DepthTop");
            if (da != null)
            {
                da.TableMappings.Add("Table", "BoringLog");
            }
            DataTable dTable = new DataTable();
            try
            {
                da.Fill(dTable);
                foreach(DataRow row in dTable.Rows)
                {
                    BoringRecord record = new BoringRecord();
                    // The record instance is filled by DigiDbExtensions.parseDataRow and added;
                    // the method's return value is not used.
                    DigiDbExtensions.parseDataRow(record, row);
                    res.Add(record);
                }
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return res;
        }

        public List<SoilType> GetSoilTypes()
        {
            // Returns every soil type ordered by SoilTypeCode; a DbException leaves the list
            // partial or empty.
            List<SoilType> res = new List<SoilType>();

            SqlCeDataAdapter da = MyDb.GetAdapter("SELECT * FROM SoilTypes ORDER BY SoilTypeCode");
            if (da != null)
            {
                da.TableMappings.Add("Table", "SoilTypes");
            }
            DataTable dTable = new DataTable();
            try
            {
                da.Fill(dTable);
                foreach (DataRow row in dTable.Rows)
                {
                    SoilType record = new SoilType();
                    DigiDbExtensions.parseDataRow(record, row);
                    res.Add(record);
                }
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return res;
        }

        // Returns a Table with all of the SoilTypes.  Use the GetSoilTypes instead.
        public DataTable GetSoilTypeTable()
        {
            // Same query as GetSoilTypes but returns the raw table.
            SqlCeDataAdapter da = MyDb.GetAdapter("SELECT * FROM SoilTypes ORDER BY SoilTypeCode");
            if (da != null)
            {
                da.TableMappings.Add("Table", "SoilTypes");
            }
            DataTable res = new DataTable();
            try
            {
                da.Fill(res);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return res;
        }

        // Returns the Max of the Survey Rdg_Sets for the Inclinometer + 1 for a new Survey
        public int GetNextSurveySetNum(long InclinometerID)
        {
            // MAX returns DBNull when the installation has no surveys, so rs stays 0 and the
            // result is 1; with a highest Rdg_Set of 4 the result is 5. Any error is logged and
            // the result is then 1.
            int rs = 0;
            string strSQL = "SELECT MAX(Rdg_Set) FROM Surveys WHERE InstID=" + InclinometerID.ToString();
            try
            {
                object tempSet = GetCommand(strSQL).ExecuteScalar();
                string typestring = tempSet.GetType().ToString();
                if (tempSet != null && tempSet.GetType() != typeof(System.DBNull))
                {
                    // Rdg_Set must be an int column for this unboxing cast.
                    rs = (int)tempSet;
                }
            }
            catch (Exception err)
            {
                StatusLog.addToStatusLog(err);
            }
            return ++rs;
        }

        public DataTable GetSurveyDataTable()
        {
            // Every reading in the database, ordered by survey and then depth, in a table named
            // SurveyData so GetDataSet can relate it.
            SqlCeDataAdapter da = GetSurveyDataAdapter("SELECT * FROM SurveyData ORDER BY SurveyID, Depth");
            DataTable rs = new DataTable("SurveyData");
            try
            {
                da.Fill(rs);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }
        public DataTable GetSurveyDataTable(long SurveyID)
        {
            // One survey's readings in depth order, in a table named SurveyData so
            // GetSurveyDataSet can find it.
            SqlCeDataAdapter da = GetSurveyDataAdapter("SELECT * FROM SurveyData WHERE SurveyID=" + SurveyID.ToString() + " ORDER BY Depth");
            DataTable rs = new DataTable("SurveyData");
            try
            {
                da.Fill(rs);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        public bool MoveSurvey(long SurveyID, long InclinometerID)
        {
            // Reassigns a survey to another installation; returns true only when exactly one row
            // matched and the adapter update did not throw.
            bool rs = false;

            string strSQL = "SELECT * FROM Surveys WHERE SurveyID=" + SurveyID.ToString();
            // The using block disposes the adapter after the update.
            using (SqlCeDataAdapter da = GetSurveyAdapter(strSQL))
            {
                DataTable tableRdg = new DataTable();
                try
                {
                    da.Fill(tableRdg);
                    if (tableRdg.Rows.Count == 1)
                    {
                        tableRdg.Rows[0]["InstID"] = InclinometerID;
                        da.Update(tableRdg);
                        rs = true;
                    }
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }


            return rs;

        }

        // Will return true if survey is added and only adds one survey. It will create a new Inclinometer if the Inclinometer info is not already in the database.
        // Resets survey set number if overwrite is true and survey exists.
        public bool AddSurvey(Survey surv, Inclinometer inst, bool Overwrite = true)
        {
            // The result of this lookup is not used below; the adapter query repeats the same
            // exact match.
            Inclinometer testInst = GetInclinometer(inst.Site, inst.InclinometerName);

            bool rs = false;
            string strSQL = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
            // Opened once for the installation lookup, survey insert and readings insert; closed
            // at the end.
            if (!isOpen)
                Connection.Open();
            using (SqlCeDataAdapter dai = GetInclinometerAdapter(strSQL))
            {
                DataTable tableInst = new DataTable();
                try
                {
                    dai.SelectCommand.Parameters.AddWithValue("@Site", inst.Site ?? string.Empty);
                    dai.SelectCommand.Parameters.AddWithValue("@Installation", inst.InclinometerName ?? string.Empty);
                    dai.Fill(tableInst);

                    // Exactly one match reuses its InstID; zero matches, or more than one, insert
                    // the installation as a new row and take its generated key.
                    if (tableInst.Rows.Count == 1)
                    {
                        inst.InstID = tableInst.Rows[0].Field<int>("InstID");
                        surv.InstID = inst.InstID;
                    }
                    else
                    {
                        DataRow instRow = tableInst.NewRow();
                        DigiDbExtensions.fillDataRow(inst, instRow);
                        tableInst.Rows.Add(instRow);
                        dai.Update(tableInst);
                        // The identity must be read right after the insert, before any other
                        // insert on this connection changes @@Identity.
                        inst.InstID = GetLastID();
                        surv.InstID = inst.InstID;
                    }
                }
                catch (Exception err)
                {
                    // A failure here is only logged, so the survey step continues with whatever
                    // InstID the objects already hold.
                    StatusLog.addToStatusLog(err);
                }
            }


            // Selects this installation's surveys whose stored SurveyDateTime lies within 0.1 of
            // the survey's toSqlCeDate value on either side; invariant formatting keeps a period
            // as the decimal separator in the SQL.
            strSQL = "SELECT * FROM Surveys WHERE InstID = " + inst.InstID + " AND SurveyDateTime > " +
                (surv.SurveyDateTime.toSqlCeDate() - 0.1).ToString(CultureInfo.InvariantCulture) + " AND SurveyDateTime < " + 
                 (surv.SurveyDateTime.toSqlCeDate() + 0.1).ToString(CultureInfo.InvariantCulture) + ";";
            using (SqlCeDataAdapter da = GetSurveyAdapter(strSQL))
            {
                DataTable tableRdg = new DataTable();
                try
                {
                    da.Fill(tableRdg);
                    if (tableRdg.Rows.Count >= 1)
                    {
                        //
                        // Change Set Number and Delete if Overwrite option is AFFIRMATIVE
                        //
                        foreach (DataRow surveyRow in tableRdg.Rows)
                        {
                            // Only an exact DateTime match counts as the same survey; the time
                            // window above merely narrows the candidates.
                            if(surv.SurveyDateTime == surveyRow.Field<DateTime>("SurveyDateTime"))
                            {
                                // With Overwrite, the first exact match is deleted and committed
                                // before the insert; without it, the method returns false and adds
                                // nothing.
                                if (Overwrite)
                                {
                                    surveyRow.Delete();
                                    da.Update(tableRdg);
                                    break;
                                }
                                else
                                {
                                    return false;
                                }
                            }
                        }
                    }
                    // Computed after any delete. With sets 1 to 3 stored, overwriting set 3 gives
                    // 3 again, while overwriting set 2 gives 4.
                    surv.Rdg_Set = GetNextSurveySetNum(inst.InstID);
                    // Open new Survey
                    DataRow Rdg = tableRdg.NewRow();
                    DigiDbExtensions.fillDataRow(surv, Rdg);
                    tableRdg.Rows.Add(Rdg);
                    da.Update(tableRdg);
                    // The new survey's key comes from @@Identity and is needed before any readings
                    // can reference it.
                    surv.SurveyID = GetLastID();

                    // Add Survey Data                    
                    tableRdg = new DataTable();
                    // The query for the brand-new SurveyID returns no rows and gives the table its
                    // column schema for NewRow.
                    SqlCeDataAdapter dar = GetSurveyDataAdapter("SELECT * FROM SurveyData WHERE SurveyID= " + surv.SurveyID.ToString() + " ORDER BY Depth;");
                    dar.Fill(tableRdg);
                    foreach (SurveyDataRecord rec in surv.SurveyData)
                    {
                        Rdg = tableRdg.NewRow();
                        Rdg["SurveyID"] = surv.SurveyID;
                        Rdg["Depth"] = rec.Depth;
                        Rdg["A_0"] = rec.A_0;
                        Rdg["A_180"] = rec.A_180;
                        Rdg["B_0"] = rec.B_0;
                        Rdg["B_180"] = rec.B_180;
                        tableRdg.Rows.Add(Rdg);
                    }
                    // One Update call inserts every reading of the survey.
                    dar.Update(tableRdg);

                    rs = true;

                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                    // After logging, the error is rethrown to the caller; AddInclinometerWithData
                    // catches it per survey.
                    throw err;
                }
            }
            // Closed here even when the caller had the connection open.
            Connection.Close();
            return rs;
        }

        public bool WriteBoringLog(List<BoringRecord> log, int instID)
        {
            // Overwrites the stored rows by position in DepthTop, DepthBottom order. With 3
            // records and 5 stored rows, rows 0 to 2 are overwritten and 3 and 4 deleted; with 5
            // records and 3 rows, 3 are overwritten and 2 added.
            bool rs = false;
            try
            {
                DataTable boringTable = GetBoringLogTable(instID);
                int rows = boringTable.Rows.Count;
                int ii = 0;
                foreach (BoringRecord rec in log)
                {
                    if (ii < rows)
                    {
                        DataRow row = boringTable.Rows[ii];
                        // Each record gets instID set on the object itself before its values go
                        // into the row.
                        rec.InstID = instID;
                        DigiDbExtensions.fillDataRow(rec, row);
                    }
                    else
                    {
                        DataRow row = boringTable.NewRow();
                        rec.InstID = instID;
                        DigiDbExtensions.fillDataRow(rec, row);
                        boringTable.Rows.Add(row);
                    }
                    ++ii;
                }
                // Any stored rows beyond the new log length are marked deleted so the one update
                // removes them.
                for (; ii < rows; ++ii)
                    boringTable.Rows[ii].Delete();
                // Inserts, changes and deletes are sent together; the result is UpdateTable's
                // success flag, and any other error logs and returns false.
                rs = UpdateTable(boringTable);
            }
            catch (Exception err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        public bool UpdateSurveyRecord(Survey surv)
        {
            // Writes the survey's fields over its stored row, found by SurveyID; the readings are
            // not touched. Returns false when no row matches or an error is logged.
            bool rs = false;
            string strSQL = "SELECT * FROM Surveys WHERE SurveyID = " + surv.SurveyID + ";";
            if (!isOpen)
                Connection.Open();
            using (SqlCeDataAdapter da = GetSurveyAdapter(strSQL))
            {
                DataTable dTable = new DataTable();
                try
                {
                    da.Fill(dTable);
                    if (dTable.Rows.Count > 0)
                    {
                        DataRow row = dTable.Rows[0];
                        DigiDbExtensions.fillDataRow(surv, row);
                        da.Update(dTable);
                        rs = true;
                    }
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }

            // Closed whatever its state was on entry.
            Connection.Close();
            return rs;
        }

        // Returns last ID auto-generated by database - Returns -1 if fails
        private int GetLastID()
        {
            // Reads @@Identity, the last identity value generated on this connection, through its
            // text form.
            int rs = -1;
            string strSQL = "SELECT @@Identity";
            try
            {
                using (DbCommand da = GetCommand(strSQL))
                {
                    da.CommandType = System.Data.CommandType.Text;
                    // TryParse sets rs to 0 when the text does not parse, so -1 remains only when
                    // a DataException is raised before this point.
                    int.TryParse(da.ExecuteScalar().ToString(), out rs);
                }
            }
            catch (DataException err)
            {
                StatusLog.addToStatusLog(err);
            }
            return rs;
        }

        // This will only add one new inclinometer.  If inclinometer already exists in the database then it will add surveys where needed.
        public int AddInclinometerWithData(Inclinometer inst)
        {
            // Finds or creates the installation, adds each survey without overwriting, and writes
            // the boring log. Returns the number of surveys added, or -1 when the lookup, insert
            // or boring log step throws.
            int rs = 0;
            // The result of this lookup is not used below.
            Inclinometer testInst = GetInclinometer(inst.Site, inst.InclinometerName);

            string strSQL = "SELECT * FROM Installations WHERE Installation LIKE @Installation AND Site LIKE @Site";
            // Trimmed prefix patterns, so for the name "IN-1" both "IN-1" and "IN-10" match.
            string installationPattern = inst.InclinometerName.Trim() + "%";
            string sitePattern = inst.Site.Trim() + "%";
            if (!isOpen)
                Connection.Open();
            using (SqlCeDataAdapter da = GetInclinometerAdapter(strSQL))
            {
                DataTable dTable = new DataTable();
                try
                {
                    da.SelectCommand.Parameters.AddWithValue("@Installation", installationPattern);
                    da.SelectCommand.Parameters.AddWithValue("@Site", sitePattern);
                    da.Fill(dTable);

                    if (dTable.Rows.Count >= 1)
                    {
                        // Starts with the first matching row and then prefers a row whose trimmed
                        // Installation and Site equal the input. If only "IN-10" matched "IN-1",
                        // then IN-10's InstID is used.
                        inst.InstID = dTable.Rows[0].Field<int>("InstID");
                        for (int ii = 0; ii < dTable.Rows.Count; ii++)
                        {
                            if (dTable.Rows[ii].Field<string>("Installation").Trim() == inst.InclinometerName.Trim() &&
                                dTable.Rows[ii].Field<string>("Site").Trim() == inst.Site.Trim())
                            {
                                inst.InstID = dTable.Rows[ii].Field<int>("InstID");
                                break;
                            }
                        }
                    }
                    else
                    {
                        // No matching Inclinometer found - Create new one
                        DataRow row = dTable.NewRow();
                        DigiDbExtensions.fillDataRow(inst, row);
                        dTable.Rows.Add(row);
                        da.Update(dTable);
                        inst.InstID = GetLastID();
                    }
                    // AddSurvey repeats its own exact Site and Installation lookup and sets
                    // inst.InstID again from it. It also closes the connection each time, and the
                    // next call reopens it.
                    foreach (Survey surv in inst.Surveys)
                    {
                        try
                        {
                            // Overwrite is false, so a survey whose time already exists returns
                            // false and is not counted.
                            if (AddSurvey(surv, inst, false))
                                rs++;
                        }
                        catch (Exception err)
                        {
                            // A failed survey is logged with its text and skipped, and the loop
                            // goes on to the next survey.
                            StatusLog.addToStatusLog(err);
                            StatusLog.addToStatusLog("SolnoVikbase.AddInclinometerWithData() failed adding Survey " + surv.ToString(), StatusLog.LogLevel.INFO);
                            continue;
                        }
                    }
                    // An empty log is not written, so the stored boring records are left
                    // unchanged.
                    if (inst.BoringLog.Count > 0)
                        WriteBoringLog(inst.BoringLog, inst.InstID);
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                    return -1;
                }
            }
            Connection.Close();
            return rs;
        }

        public int DeleteInclinometer(int InstID)
        {
            // Returns the number of rows deleted, 0 or 1, or 0 after a logged DataException.
            int rs = 0;
            string strSQL = "DELETE FROM Installations WHERE InstID = " + InstID.ToString();
            try
            {
                // Opened without checking its state, so the connection must be closed on entry;
                // only DataException is caught, so other errors propagate.
                Connection.Open();
                using (DbCommand da = GetCommand(strSQL))
                {
                    da.CommandType = System.Data.CommandType.Text;
                    rs = da.ExecuteNonQuery();
                }
            }
            catch (DataException err)
            {
                StatusLog.addToStatusLog(err);
            }
            Connection.Close();
            return rs;
        }

        public int DeleteSurvey(int SurveyID)
        {
            // Same pattern as DeleteInclinometer, applied to one survey by SurveyID.
            int rs = 0;
            string strSQL = "DELETE FROM Surveys WHERE SurveyID = " + SurveyID.ToString();
            try
            {
                // Same precondition as DeleteInclinometer: the connection must be closed before
                // this call.
                Connection.Open();
                using (DbCommand da = GetCommand(strSQL))
                {
                    da.CommandType = System.Data.CommandType.Text;
                    rs = da.ExecuteNonQuery();
                }
            }
            catch (DataException err)
            {
                StatusLog.addToStatusLog(err);
            }
            Connection.Close();
            return rs;
        }

        // Reports
        public DataSet GetReportsDataSet(int InstID)
        {
            // Puts the installation's non-template reports and the plots joined to them in one
            // DataSet, related by ReportID under the relation name Plots.
            DataSet res = new DataSet();
            if (!isOpen)
                Connection.Open();
            try
            {
                DataTable tRept = GetReportsTable(InstID);
                DataTable tPlot = new DataTable();
                // The join and the IsTemplate filter keep only plots that belong to this
                // installation's non-template reports.
                GetPlotsAdapter("SELECT Plots.* FROM Plots INNER JOIN Reports ON Plots.ReportID = Reports.ReportID WHERE Reports.InstID=" +
                                InstID.ToString() + " AND Reports.IsTemplate= 0").Fill(tPlot);
                res.Tables.Add(tRept);
                res.Tables.Add(tPlot);
                DataColumn primkey = res.Tables["Reports"].Columns["ReportID"];
                DataColumn foreignkey = res.Tables["Plots"].Columns["ReportID"];
                DataRelation relRept = new DataRelation("Plots", primkey, foreignkey);
                res.Relations.Add(relRept);
            }
            catch (DbException err)
            {
                StatusLog.addToStatusLog(err);
            }
            // Closed whenever open, including when the caller opened it.
            if (isOpen)
                Connection.Close();
            return res;
        }

        public List<Report> GetReportTemplates()
        {
            // Each template is loaded with its annotations and its plots; each plot in turn loads
            // its zones, annotations and survey selections.
            List<Report> templates = new List<Report>();

            DataTable templateTable = GetTempatesTable();
            foreach( DataRow row in templateTable.Rows)
            {
                Report template = new Report();
                DigiDbExtensions.ParseDataRow(template, row);
                template.Annotations = GetReportAnnotations(template.ReportID);
                template.Plots = GetPlots(template.ReportID);
                templates.Add(template);
            }

            return templates;
        }

        public DataTable GetTempatesTable()
        {
            // Returns all template reports, whatever their InstID; returns an empty table when no
            // adapter is available or the fill fails.
            DataTable tTemp = new DataTable();
            string strSQL = "SELECT * FROM Reports WHERE IsTemplate= 1";
            SqlCeDataAdapter daRept = MyDb.GetAdapter(strSQL);
            if (daRept != null)
            {
                daRept.TableMappings.Add("Table", "Templates");
                try
                {
                    daRept.Fill(tTemp);
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return tTemp;
        }


        /*
        Add a report  to the Database.  If the inclinometer already exists then it will just load the InstID into the Report.
        The Inclinometer passed to the method does not have to be complete - The description, Site and InclinometerName
        are needed to find a match.  The InstID for any existing inclinometer will be updated with the database value.
        */
        public int AddReport(Report rept, Inclinometer inst, bool Overwrite = true)
        {
            // The result of this lookup is not used below.
            Inclinometer testInst = GetInclinometer(inst.Site, inst.InclinometerName);
            // Holds the matched or new InstID until the report is saved, then the new ReportID; it
            // stays -1 when the installation step throws.
            int rs = -1;

            string strSQL = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
            if (!isOpen)
                Connection.Open();
            using (SqlCeDataAdapter dai = GetInclinometerAdapter(strSQL))
            {
                DataTable tableInst = new DataTable();
                try
                {
                    dai.SelectCommand.Parameters.AddWithValue("@Site", inst.Site ?? string.Empty);
                    dai.SelectCommand.Parameters.AddWithValue("@Installation", inst.InclinometerName ?? string.Empty);
                    dai.Fill(tableInst);

                    // Exactly one exact match reuses its InstID; any other count inserts a new
                    // installation row and takes its identity.
                    if (tableInst.Rows.Count == 1)
                    {
                        inst.InstID = tableInst.Rows[0].Field<int>("InstID");
                        rept.InstID = inst.InstID;
                    }
                    else
                    {
                        DataRow instRow = tableInst.NewRow();
                        DigiDbExtensions.fillDataRow(inst, instRow);
                        tableInst.Rows.Add(instRow);
                        dai.Update(tableInst);
                        inst.InstID = GetLastID();
                        rept.InstID = inst.InstID;
                    }
                    rs = rept.InstID;
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }

            if (rs != -1)
            {
                // Saves the report now that it carries an InstID and returns the new ReportID or
                // -1.
                rs = AddReport(rept, Overwrite);
            }

            return rs;
        }
        /*
        Add a report to the database. The report must have a valid InstID - If there is no InstID in the Report then it will return -1.
        */
        public int AddReport(Report rept, bool Overwrite = true)
        {
            // Saves the report, its plots and its annotations. Returns the new ReportID, or -1
            // after any logged error, including a plot failure that occurs after the report row
            // was already inserted.
            int rs = -1;

            // Looks for the report by its current ReportID, so a report with a key already stored
            // is treated as existing.
            string strSQL = "SELECT * FROM Reports WHERE ReportID = " + rept.ReportID.ToString() + ";";

            using (SqlCeDataAdapter da = GetReportsAdapter(strSQL))
            {
                DataTable tReps = new DataTable();
                try
                {
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();
                    da.Fill(tReps);
                    if (tReps.Rows.Count >= 1)
                    {
                        //
                        // Overwrite with new report if answer is Yes
                        //
                        foreach (DataRow reptRow in tReps.Rows)
                        {
                            // With Overwrite, the stored row is deleted and the report is inserted
                            // again, so it gets a new identity rather than its old ReportID;
                            // without Overwrite, the thrown exception is caught below and -1 is
                            // returned.
                            if (Overwrite)
                            {
                                reptRow.Delete();
                                da.Update(tReps);
                                break;
                            }
                            else
                            {
                                throw new DataException("Report already exists");
                            }
                        }
                    }
                    // Create new report
                    DataRow Rept = tReps.NewRow();
                    DigiDbExtensions.fillDataRow(rept, Rept);
                    tReps.Rows.Add(Rept);
                    da.Update(tReps);
                    // Plots and annotations take the new key, so it must be read before they are
                    // saved.
                    rept.ReportID = GetLastID();
                    // Add All of the Plots
                    tReps = new DataTable();
                    foreach (Plot plot in rept.Plots)
                    {
                        plot.ReportID = rept.ReportID;
                        // AddPlot throws a DataException on failure, which the catch below logs,
                        // so the remaining plots and annotations are skipped.
                        plot.PlotID = AddPlot(plot, Overwrite);
                    }
                    foreach (Annotation annot in rept.Annotations)
                    {
                        annot.ParentID = rept.ReportID;
                        // AddReportAnnotation closes the shared connection on exit, so the
                        // connection is closed after the first annotation.
                        annot.AnnotationID = AddReportAnnotation(annot);
                    }

                    // Done with main routine.  Return rs as ReportID
                    rs = rept.ReportID;
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            // Closed after every call, whatever its state was on entry.
            Connection.Close();

            return rs;
        }

        // Returns a report with all the plots from the database.  InstID is loaded but not the Inclinometer
        public Report GetReport(int reportID)
        {
            // Returns null when no report has this ID; template reports are returned without an
            // inclinometer.
            Report rept = null;

            DataTable tReports = new DataTable();
            string strSQL = "SELECT * FROM Reports WHERE ReportID=" + reportID.ToString();
            SqlCeDataAdapter daReports = MyDb.GetAdapter(strSQL);
            if (daReports != null)
            {
                daReports.TableMappings.Add("Table", "Reports");
                try
                {
                    daReports.Fill(tReports);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            if (tReports.Rows.Count > 0)
            {
                rept = new Report();
                DigiDbExtensions.ParseDataRow(rept, tReports.Rows[0]);
                rept.Annotations = GetReportAnnotations(rept.ReportID);
                rept.Plots = GetPlots(rept.ReportID);
                if (!rept.isTemplate)
                    rept.setInclinometer(GetInclinometer((long)rept.InstID));
            }

            return rept;
        }

         // Returns all of the reports associated with this inclinometer ID.
        public List<Report> GetReports(int InclinometerID, bool IncludeTemplates = false)
        {
            // With IncludeTemplates, the templates from every installation are returned too, and
            // only the templates receive this installation through setInclinometer.
            Inclinometer incInfo = null;
            List<Report> rs = new List<Report>();
            // The query builder decides which rows come back; without templates, no template rows
            // appear, so incInfo stays unused.
            DataTable tReports = GetReportsTable(InclinometerID, IncludeTemplates);
            if(IncludeTemplates)
            {
                incInfo = GetInclinometer(InclinometerID);
            }

            foreach (DataRow r in tReports.Rows)
            {
                Report rept = new Report();
                DigiDbExtensions.ParseDataRow(rept, r);

                // Each report runs separate queries for its annotations and its plots.
                rept.Annotations = GetReportAnnotations((int)rept.ReportID);

                rept.Plots = GetPlots((int)rept.ReportID);

                // Set DesignationText for Templates
                if (rept.isTemplate)
                    rept.setInclinometer(incInfo);

                rs.Add(rept);
            }

            return rs;
        }

        // Returns a datatable with the reports for a selected inclinometer ID from the database
        public DataTable GetReportsTable(int InclinometerID, bool IncludeTemplates = false)
        {
            DataTable tReports = new DataTable();
            // For InclinometerID 5 with templates this reads WHERE InstID=5 OR IsTemplate= 1, and
            // without templates WHERE InstID=5 AND IsTemplate= 0; both sort by ReportName.
            string strSQL = "SELECT * FROM Reports WHERE InstID=" + InclinometerID.ToString()
                + ((IncludeTemplates) ?  " OR IsTemplate= 1" : " AND IsTemplate= 0") +
                " ORDER BY ReportName";
            SqlCeDataAdapter daReports = MyDb.GetAdapter(strSQL);
            if (daReports != null)
            {
                daReports.TableMappings.Add("Table", "Reports");
                try
                {
                    daReports.Fill(tReports);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return tReports;
        }

        // Reports Annotations
        public int AddReportAnnotation(Annotation anno, bool Overwrite = true)
        {
            // Matches by the annotation's current AnnotationID; with Overwrite, every match is
            // deleted and the annotation is inserted with a new identity, and without it the throw
            // is caught and -1 is returned.
            int rs = -1;
            string strSQL = "SELECT * FROM ReportAnnotations WHERE AnnotationID = " + anno.AnnotationID.ToString() + ";";
            using (SqlCeDataAdapter da = MyDb.GetAdapter(strSQL))
            {
                DataTable tReps = new DataTable();
                try
                {
                    da.Fill(tReps);
                    if (tReps.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow o in tReps.Rows)
                            {
                                o.Delete();
                            }
                            da.Update(tReps);
                        }
                        else
                        {
                            throw new DataException("Annotation already exists");
                        }
                    }
                    // Create new annotation
                    DataRow Anno = tReps.NewRow();
                    DigiDbExtensions.fillDataRow(anno, Anno);
                    tReps.Rows.Add(Anno);
                    da.Update(tReps);
                    // The generated key is written back to the object and also returned.
                    anno.AnnotationID = GetLastID();
                    rs = anno.AnnotationID;
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            // Unlike the plot annotation method, this one closes the shared connection on exit.
            Connection.Close();
            return rs;
        }

        public List<Annotation> GetReportAnnotations(int ReportID)
        {
            // Turns each row from GetReportAnnotationTable into an Annotation; returns an empty
            // list when there are no rows.
            List<Annotation> rs = new List<Annotation>();
            DataTable tAnnos = GetReportAnnotationTable(ReportID);
            if (tAnnos.Rows.Count > 0)
            {
                foreach (DataRow r in tAnnos.Rows)
                {
                    Annotation anno = new Annotation();
                    DigiDbExtensions.parseDataRow(anno, r);
                    rs.Add(anno);
                }
            }
            return rs;
        }

        // Return TextAnnotations from the database for the given Report ID
        public DataTable GetReportAnnotationTable(int ReportID)
        {
            DataTable tAnnos = new DataTable();
            // In ReportAnnotations, ParentID holds the ReportID.
            string strSQL = "SELECT * FROM ReportAnnotations WHERE ParentID=" + ReportID.ToString();
            SqlCeDataAdapter daAnno = MyDb.GetAdapter(strSQL);
            if (daAnno != null)
            {
                daAnno.TableMappings.Add("Table", "ReportAnnotations");
                try
                {
                    daAnno.Fill(tAnnos);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return tAnnos;
        }

        // Add a Plot to Report.
        public int AddPlot(Plot plot, bool Overwrite = true)
        {
            // Matches on both PlotID and ReportID, replaces or refuses an existing row, inserts
            // the plot and then saves its annotations, zones and survey selections under the new
            // PlotID.
            int rs = -1;

            string strSQL = "SELECT * FROM Plots WHERE PlotID = " + plot.PlotID.ToString() + " AND ReportID = " + plot.ReportID.ToString() + ";";

            using (SqlCeDataAdapter da = GetPlotsAdapter(strSQL))
            {
                DataTable tReps = new DataTable();
                try
                {
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();
                    da.Fill(tReps);
                    if (tReps.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow o in tReps.Rows)
                            {
                                o.Delete();
                            }
                            da.Update(tReps);
                        }
                        else
                        {
                            throw new DataException("Plot already exists");
                        }
                    }
                    // Create new Plot
                    DataRow Rept = tReps.NewRow();
                    DigiDbExtensions.fillDataRow(plot, Rept);
                    tReps.Rows.Add(Rept);
                    da.Update(tReps);
                    // The new PlotID must be read before the child records that reference it are
                    // saved.
                    plot.PlotID = GetLastID();

                    // Add Zones
                    foreach (Annotation annot in plot.Annotations)
                    {
                        annot.ParentID = plot.PlotID;
                        annot.AnnotationID = AddPlotAnnotation(annot);
                    }
                    foreach (Zone zone in plot.Zones)
                    {
                        zone.PlotID = plot.PlotID;
                        zone.ZoneID = AddPlotZone(zone);
                    }
                    // Replaces this plot's survey selections; the success flag is not checked
                    // here.
                    AddPlotSurveySelections(plot);
                    rs = plot.PlotID;
                }
                catch (Exception err)
                {
                    // Unlike the other Add methods, this one wraps every failure, including its
                    // own "already exists" exception, and throws it to the caller.
                    throw new DataException("SolnoVikbase.AddPlot(): Error saving Plot to database.", err);
                }

            }
            return rs;
        }
        // Returns Plot objects from the database for a report - Doesn't lazy load any survey data.
        public List<Plot> GetPlots(int ReportID)
        {
            // Each plot costs three further queries, for zones, annotations and survey selections.
            List<Plot> rs = new List<Plot>();
            DataTable tPlots = GetPlotsTable(ReportID);
            if (tPlots.Rows.Count > 0)
            {
                Plot plot;
                for (int ii = 0; ii < tPlots.Rows.Count; ii++)
                {
                    DataRow r = tPlots.Rows[ii];
                    plot = new Plot();
                    DigiDbExtensions.parseDataRow(plot, r);
                    plot.Zones = GetPlotZones(plot.PlotID);
                    plot.Annotations = GetPlotAnnotations(plot.PlotID);
                    // Fills the plot's AlwaysInclude and AlwaysExclude lists in place.
                    GetPlotSurveySelections(plot);
                    rs.Add(plot);
                }
            }

            return rs;
        }

        public DataTable GetPlotsTable(int ReportID)
        {
            DataTable tPlots = new DataTable();
            // Returns one report's plots in an unnamed table; an empty table comes back when no
            // adapter is available or the fill fails.
            string strSQL = "SELECT * FROM Plots WHERE ReportID=" + ReportID.ToString();
            SqlCeDataAdapter daReports = MyDb.GetAdapter(strSQL);
            if (daReports != null)
            {
                daReports.TableMappings.Add("Table", "Plots");
                try
                {
                    daReports.Fill(tPlots);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return tPlots;
        }

        public int AddPlotZone(Zone zone, bool Overwrite = true)
        {
            // Same replace-or-refuse and insert pattern as the annotation methods, keyed by
            // ZoneID; returns the new ZoneID or -1 after a logged error.
            int rs = -1;
            string strSQL = "SELECT * FROM PlotZones WHERE ZoneID = " + zone.ZoneID.ToString() + ";";
            using (SqlCeDataAdapter da = MyDb.GetAdapter(strSQL))
            {
                DataTable tReps = new DataTable();
                try
                {
                    da.Fill(tReps);
                    if (tReps.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow o in tReps.Rows)
                            {
                                o.Delete();
                            }
                            da.Update(tReps);
                        }
                        else
                        {
                            throw new DataException("Zone already exists");
                        }
                    }
                    // Create new Zone
                    DataRow Zone = tReps.NewRow();
                    DigiDbExtensions.fillDataRow(zone, Zone);
                    tReps.Rows.Add(Zone);
                    da.Update(tReps);
                    zone.ZoneID = GetLastID();
                    rs = zone.ZoneID;
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return rs;
        }

        //Returns the Zones stored in the database for a specified Plot
        public List<Zone> GetPlotZones(int PlotID)
        {
            // Converts each zone row into a Zone object, in the order given by the Zone column.
            List<Zone> rs = new List<Zone>();
            DataTable tZones = GetPlotZoneTable(PlotID);
            if (tZones.Rows.Count > 0)
            {
                foreach (DataRow r in tZones.Rows)
                {
                    Zone zone = new Zone();
                    DigiDbExtensions.parseDataRow(zone, r);
                    rs.Add(zone);
                }
            }
            return rs;
        }

        // Returns a datatable of plot zones
        public DataTable GetPlotZoneTable(int PlotID)
        {
            DataTable ZoneTable = new DataTable();
            // Zones come back sorted by the Zone column.
            string strSQL = "SELECT * FROM PlotZones WHERE PlotID=" + PlotID.ToString() + " ORDER BY Zone";
            SqlCeDataAdapter daZone = MyDb.GetAdapter(strSQL);
            if (daZone != null)
            {
                daZone.TableMappings.Add("Table", "PlotZones");
                try
                {
                    daZone.Fill(ZoneTable);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return ZoneTable;
        }


        // Plot Anotations
        public int AddPlotAnnotation(Annotation anno, bool Overwrite = true)
        {
            // Same pattern as AddReportAnnotation but stored in PlotAnnotations, and this method
            // leaves the connection state as it is.
            int rs = -1;
            string strSQL = "SELECT * FROM PlotAnnotations WHERE AnnotationID = " + anno.AnnotationID.ToString() + ";";
            using (SqlCeDataAdapter da = MyDb.GetAdapter(strSQL))
            {
                DataTable tReps = new DataTable();
                try
                {
                    da.Fill(tReps);
                    if (tReps.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow o in tReps.Rows)
                            {
                                o.Delete();
                            }
                            da.Update(tReps);
                        }
                        else
                        {
                            throw new DataException("Plot Annotation already exists");
                        }
                    }
                    // Create new annotation
                    DataRow Anno = tReps.NewRow();
                    DigiDbExtensions.fillDataRow(anno, Anno);
                    tReps.Rows.Add(Anno);
                    da.Update(tReps);
                    anno.AnnotationID = GetLastID();
                    rs = anno.AnnotationID;
                }
                catch (Exception err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return rs;
        }
        public List<Annotation> GetPlotAnnotations(int PlotID)
        {
            // Converts each row for this plot into an Annotation; returns an empty list when there
            // are none.
            List<Annotation> rs = new List<Annotation>();
            DataTable tAnnos = GetPlotAnnotationTable(PlotID);
            if (tAnnos.Rows.Count > 0)
            {
                foreach (DataRow r in tAnnos.Rows)
                {
                    Annotation anno = new Annotation();
                    DigiDbExtensions.parseDataRow(anno, r);
                    rs.Add(anno);
                }
            }
            return rs;
        }
        public DataTable GetPlotAnnotationTable(int PlotID)
        {
            DataTable tAnnos = new DataTable();
            // In PlotAnnotations, ParentID holds the PlotID.
            string strSQL = "SELECT * FROM PlotAnnotations WHERE ParentID=" + PlotID.ToString();
            SqlCeDataAdapter daAnno = MyDb.GetAdapter(strSQL);
            if (daAnno != null)
            {
                daAnno.TableMappings.Add("Table", "PlotAnnotations");
                try
                {
                    daAnno.Fill(tAnnos);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return tAnnos;
        }

        // Plot Survey Selections
        public bool AddPlotSurveySelections(Plot plot)
        {
            // Replaces every selection row for the plot. With two stored rows, AlwaysInclude [3,5]
            // and AlwaysExclude [4], one update sends two deletes and three inserts; a survey
            // listed in both lists gets two rows.
            bool rs = false;
            DataTable tSelections = new DataTable();
            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + plot.PlotID.ToString();
            SqlCeDataAdapter da = MyDb.GetAdapter(strSQL);
            if (da != null)
            {
                da.TableMappings.Add("Table", "PlotSurveySelections");
                try
                {
                    da.Fill(tSelections);
                    // Rows are only marked deleted here, and the deletes are sent together with
                    // the inserts by UpdateTable.
                    foreach (DataRow tSelection in tSelections.Rows)
                        tSelection.Delete();
                    foreach (int surveyID in plot.AlwaysInclude)
                    {
                        DataRow tSelect = tSelections.NewRow();
                        tSelect["PlotID"] = plot.PlotID;
                        tSelect["SurveyID"] = surveyID;
                        tSelect["Included"] = true;
                        tSelections.Rows.Add(tSelect);
                    }
                    foreach (int surveyID in plot.AlwaysExclude)
                    {
                        DataRow tSelect = tSelections.NewRow();
                        tSelect["PlotID"] = plot.PlotID;
                        tSelect["SurveyID"] = surveyID;
                        tSelect["Included"] = false;
                        tSelections.Rows.Add(tSelect);
                    }
                    rs = UpdateTable(tSelections);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return rs;
        }
        public bool GetPlotSurveySelections(Plot plot)
        {
            // Rebuilds the plot's include and exclude lists from the stored rows; returns false,
            // leaving the lists unchanged, when no adapter is available, and false after a logged
            // DbException.
            bool rs = false;
            DataTable tSelections = new DataTable();
            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + plot.PlotID.ToString();
            SqlCeDataAdapter da = MyDb.GetAdapter(strSQL);
            if (da != null)
            {
                da.TableMappings.Add("Table", "PlotSurveySelections");
                // The lists are replaced before reading so no earlier entries remain; a failed
                // fill leaves them partly filled.
                plot.AlwaysExclude = new List<int>();
                plot.AlwaysInclude = new List<int>();
                try
                {
                    da.Fill(tSelections);
                    foreach (DataRow row in tSelections.Rows)
                    {
                        // The Included flag decides the list: true goes to AlwaysInclude and false
                        // to AlwaysExclude.
                        if (row.Field<bool>("Included"))
                            plot.AlwaysInclude.Add(row.Field<int>("SurveyID"));
                        else
                            plot.AlwaysExclude.Add(row.Field<int>("SurveyID"));
                    }
                    rs = true;
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return rs;
        }

        // Return a DataTable with the records from the database having the given PlotID
        public DataTable GetPlotSurveySelectionTable(int PlotID)
        {
            DataTable ZoneTable = new DataTable();
            // The raw selection rows for one plot, unsorted.
            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + PlotID.ToString();
            SqlCeDataAdapter da = MyDb.GetAdapter(strSQL);
            if (da != null)
            {
                da.TableMappings.Add("Table", "PlotSurveySelections");
                try
                {
                    da.Fill(ZoneTable);
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return ZoneTable;
        }

        // Returns a datatable from the database
        public DataTable GetTable(string query)
        {
            // Runs any query and returns its first result table only when it has rows; a query
            // with no rows returns a new table without columns.
            DataTable rstable = new DataTable();
            DataSet stable = new DataSet();

            DataAdapter da = MyDb.GetAdapter(query);
            if (da != null)
            {
                try
                {
                    da.Fill(stable);
                    if (stable.Tables[0].Rows.Count > 0)
                        rstable = stable.Tables[0];
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            return rstable;


        }
        public bool UpdateTable(DataTable dTable)
        {
            // Sends the table's pending inserts, updates and deletes to the database table whose
            // name equals dTable.TableName; returns false when no adapter is available or a
            // DbException is logged.
            bool rs = false;
            string query = "SELECT * FROM " + dTable.TableName;
            DataSet stable = new DataSet();
            // Update works on a DataSet here, so the table is added to a temporary one; a
            // DataTable can belong to only one DataSet, so a table already in another set makes
            // Add throw.
            stable.Tables.Add(dTable);
            DataAdapter da = MyDb.GetAdapter(query);
            if (da != null)
            {
                // Maps the adapter's default name "Table" to the table's own name so Update finds
                // dTable in the set.
                da.TableMappings.Add("Table", dTable.TableName);
                try
                {
                    da.Update(stable);
                    rs = true;
                }
                catch (DbException err)
                {
                    StatusLog.addToStatusLog(err);
                }
            }
            // Removes the table again so the caller can go on using it or add it to another
            // DataSet.
            stable.Tables.Remove(dTable);
            return rs;
        }


    }


}
