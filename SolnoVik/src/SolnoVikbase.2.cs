/*
 * Wraps one SqlCeDb instance to open an inclinometer database file, check its version row and
 * migrate its schema in place. It then reads and writes installations, surveys, survey depth
 * readings, boring logs, soil types, reports, plots, zones, annotations and per-plot survey
 * selections. Reads go through SqlCeDataAdapter objects whose "Table" mapping names the result
 * table, and rows become objects through the DigiDbExtensions parsing helpers. Writes fill a
 * table, change it and call Update; after each insert GetLastID reads the new identity, so child
 * rows such as survey data, plots, annotations and zones can point at their parent. Most methods
 * catch database errors, write them to StatusLog and return an empty table, null, -1 or false.
 * Many methods open the shared Connection when it is not open and close it before returning, so a
 * caller that expects it to stay open across calls finds it closed afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Reflection;
using BelteVio;

namespace SolnoVik
{
    /// <summary>
    /// Database class for a DiGI database, managed by SQLCeDb
    /// </summary>
    public class SolnoVikbase
    {
        /// <summary>
        /// The one SqlCeDb through which every query, command and the Connection of this class
        /// pass; its DigiDbName is set in the constructor before any query runs.
        /// </summary>
        SqlCeDb MyDb = new SqlCeDb();

        /// <summary>
        /// Instantiate the class
        /// </summary>
        public SolnoVikbase(string DBName)
        {
            // The name has to be assigned before CheckDb runs, because GetDbVersion inside CheckDb
            // queries through MyDb.
            MyDb.DigiDbName = DBName;
            CheckDb();
        }

        /// <summary>
        /// The name of the database
        /// </summary>
        public string GetDataBaseName
        {
            get { return MyDb.DigiDbName; }
        }

        /// <summary>
        /// Returns the db connection. This will be null if the 
        /// connection ws never opened, or if CloseDB has been invoked
        /// </summary>
        public DbConnection Connection
        {
            get { return MyDb.Connection; }
        }

        /// <summary>
        /// Returns a value indicating whether or not the
        /// (the SqlDbConnection is not null, and is in the Open state)
        /// </summary>
        public bool isOpen
        {
            get
            {
                // A null Connection reports false instead of throwing, so the methods below can
                // test isOpen at any time.
                if (Connection == null)
                    return false;
                else
                    return (Connection.State == ConnectionState.Open);
            }
        }

        /// <summary>
        /// Returns the Major Version Number of the database version to be created.
        /// </summary>
        public const int VersionMajor = 1;
        
        /// <summary>
        /// Returns the minor version number of the database version to be created.
        /// </summary>
        public const int VersionMinor = 12;

        /// <summary>
        /// Major version read from the first DBInfo row by CheckDb; it is set only there and is not
        /// raised as migration steps run.
        /// </summary>
        private int major;

        /// <summary>
        /// Minor version read together with major. Because it keeps the value found at open, every
        /// DBInfo row written in one migration run says "Updated from" that starting version, for
        /// example V1.3 on each of the rows for 1.4 through 1.12.
        /// </summary>
        private int minor;

        /// <summary>
        /// Creates a new database file from the template embedded in the assembly
        /// </summary>
        /// <param name="DBName">Path of the database file to create</param>
        /// <returns>true if the file was written</returns>
        static public bool CreateNewDB(string DBName)
        {
            // Holds the manifest resource stream. If no resource matches the name below,
            // GetManifestResourceStream returns null, reading Length then throws, and the catch
            // passes that exception on.
            System.IO.Stream myStream = null;
            System.IO.FileStream outStream = null;
            bool retVal = false;
            try
            {
                /* read in the datbase from the assembly into a file */
                Assembly execAssemb = Assembly.GetExecutingAssembly();
                // The name must match the embedded resource exactly, case included.
                myStream = execAssemb.GetManifestResourceStream("SolnoVik.DigiDBCE.sdf");
                // The whole template is read into one buffer sized by the stream's Length, with a
                // single Read call, before anything is written.
                byte[] bytes = new byte[myStream.Length];
                myStream.Read(bytes, 0, (int)myStream.Length);
                // FileMode.Create truncates any existing file at DBName, so pointing this at an
                // existing database replaces it with the empty template.
                outStream = new System.IO.FileStream(DBName, System.IO.FileMode.Create);
                outStream.Write(bytes, 0, (int)myStream.Length);
                // Closing here and again in finally does no harm, since closing a FileStream a
                // second time has no effect.
                outStream.Close();                
                retVal = true;
            }
            catch(Exception e)
            {
                // Any failure is rethrown, so the method either returns true or throws; the
                // initial false never reaches a caller.
                throw e;
            }
            finally
            {
                // Runs on both the success and the failure path, so the output file handle is
                // released even when the write fails.
                if (outStream != null)
                {
                    outStream.Close();
                    outStream = null;
                }
                if (myStream != null)
                {
                    myStream = null;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Performs reservedchar escaping for SqlCe queery strings
        /// </summary>
        /// <param name="data">String to post-process</param>
        static public string escapeReservedChars(string data)
        {
            // Each CR, LF, backslash, %, & or double quote gets a backslash in front of it, and a
            // single quote is doubled: a'b becomes a''b.
            return System.Text.RegularExpressions.Regex.Replace(data, @"[\r\n\\%&""]", @"\$0").Replace("'", "''");
        }

        /// <summary>
        /// Gets the version information from the opened or created database, currently stored in DBInfo
        /// If an error occurs, the value will be null, or zero in the respective poisition
        /// </summary>
        public object[] GetDbVersion()
        {
            // Stays null when the query fails or DBInfo holds no rows.
            object[] myInfo = null;
            try
            {
                DataTable versionTable = new DataTable();
                // Sorts by Major ascending, then Minor descending, and the first row is taken.
                // Among major-1 rows the highest minor wins: rows (1,0), (1,5) and (1,12) yield
                // (1,12). A row with a lower Major sorts ahead of any row with a higher one.
                var myAdapter = MyDb.GetAdapter("SELECT * FROM DBInfo ORDER BY Major, Minor DESC");
                myAdapter.Fill(versionTable);
                if (versionTable.Rows.Count > 0)
                {
                    // ItemArray holds the row's values in column order. CheckDb reads index 0 as
                    // Major and index 1 as Minor, matching the column order (major, minor, text)
                    // of the INSERT INTO DBInfo statements.
                    myInfo = versionTable.Rows[0].ItemArray;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and null returned instead of thrown.
                StatusLog.addToStatusLog(ex);
            }
            return myInfo;
        }

        /// <summary>
        /// Performs simple checks on the database, raising exceptions if its not recognized
        /// </summary>
        bool CheckDb()
        {
            bool success = DGSILicense.CopyrightCheck(false);
            if (!success)
                return success;
            // GetDbVersion gives null on a query error or an empty DBInfo; the index reads that
            // follow then throw NullReferenceException out of the constructor.
            var verInfo = GetDbVersion();

            // Enforce Database updates here.
            major = (int)verInfo[0];
            minor = (int)verInfo[1];
            // The version found is logged at DEBUG level before any check, so a refused file still
            // leaves its version in the log.
            StatusLog.addToStatusLog("SolnoVikbase.CheckDb() found database " + MyDb.DigiDbName + " Version " + major + "." + minor, StatusLog.LogLevel.DEBUG);
            // A file whose major exceeds VersionMajor, such as 2.0 against 1, is refused before
            // anything in it is changed.
            if (major > VersionMajor)
            {
                string str = "SolnoVikbase.CheckDB(): Database v" + major + "." + minor + " is newer than supported.\nCheck for a software update.";
                StatusLog.addToStatusLog(str, StatusLog.LogLevel.ERROR);
                throw new DataException(str);
            }
            // This check does not look at major, so 1.13 is refused here while 1.12 and lower go
            // on to migration.
            if (minor > VersionMinor)
            {
                string str = "SolnoVikbase.CheckDB(): Database v" + major + "." + minor + " is newer than supported.";
                StatusLog.addToStatusLog(str, StatusLog.LogLevel.ERROR);
                throw new DataException(str); // newer than supported, better to alert the user than try and process it wrongly. 
            }
            // Each block below runs when the file's minor is below that block's step, in ascending
            // order. A 1.3 file therefore runs the steps for 1.4 through 1.12 one after another,
            // and each completed step appends its own DBInfo row. That row order is what lets
            // GetDbVersion find the newest version on the next open.
            if(major == 1)
            {
                // No transaction is begun in this method. Unless the commands carry one, a step
                // that fails part way leaves the earlier steps and their DBInfo rows in place, so
                // the next open starts from the last recorded version and reruns the failed step
                // from its first statement.
                try
                {
                    if (minor < 1)
                    {
                        // Step to 1.1: the single LegendLocation column on Plots is replaced by a
                        // default-location value, X and Y positions defaulting to -1, an
                        // orientation and a ShowInitial bit defaulting to 1.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots DROP COLUMN LegendLocation;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD LegendDefaultLocation tinyint DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD LegendLocationX int DEFAULT -1;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD LegendLocationY int DEFAULT -1;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD LegendOrientation tinyint DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD ShowInitial bit DEFAULT 1;";
                        addColumnCmd.ExecuteNonQuery();
                        // The version text uses major and minor as found at open, not the version
                        // being reached.
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 1, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();

                    }
                    if (minor < 2)
                    {
                        // Step to 1.2: Reports.InstID becomes nullable, so report rows can be
                        // stored without an installation.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Reports ALTER COLUMN InstID int NULL;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 2, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 3)
                    {
                        // This step takes a fresh command from GetCommand for each statement,
                        // where the other steps reuse one command by changing CommandText; either
                        // form runs one statement per ExecuteNonQuery.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN ShowUncertainty BIT DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN RandomUncertainty REAL DEFAULT 0.00032;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN SystematicUncertainty REAL DEFAULT 0.00022;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 3, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 4)
                    {
                        // Step to 1.4: installations gain a DisplayUnits value defaulting to 0.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Installations ADD COLUMN DisplayUnits TinyInt DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 4, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 5)
                    {
                        // Step to 1.5: plot annotations and report annotations gain the same pair
                        // of columns, an Alignment defaulting to 0 and a Visible bit defaulting to
                        // 1.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE PlotAnnotations ADD COLUMN Alignment TinyInt DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE PlotAnnotations ADD COLUMN Visible BIT DEFAULT 1;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Alignment TinyInt DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Visible bit DEFAULT 1;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 5, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 6)
                    {
                        // Step to 1.6: reports gain a ShowBorders bit defaulting to 1.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Reports ADD COLUMN ShowBorders bit DEFAULT 1;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 6, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 7)
                    {
                        // Step to 1.7: both new survey columns are NOT NULL with a default, so
                        // existing survey rows take 0.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Surveys ADD COLUMN CutAtBottom bit NOT NULL DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Surveys ADD COLUMN WaterLevel real NOT NULL DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 7, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    // Step to 1.8 replaces Offset_A and Offset_B with Bias_A and Bias_B. It adds
                    // the new float columns, copies the values across and only then drops the old
                    // columns; dropping first would lose the stored offsets.
                    if (minor < 8)
                    {
                        // Add new columns for Bias_A and Bias_B
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Surveys ADD COLUMN Bias_A float NOT NULL DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Surveys ADD COLUMN Bias_B float NOT NULL DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        // Initialize the new columns to Offset in the old ones
                        addColumnCmd.CommandText = "UPDATE Surveys SET Bias_A = Offset_A;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Surveys SET Bias_B = Offset_B;";
                        addColumnCmd.ExecuteNonQuery();
                        // Delete the old columns
                        addColumnCmd.CommandText = "ALTER TABLE Surveys DROP COLUMN Offset_A;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Surveys DROP COLUMN Offset_B;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 8, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    // Step to 1.9 widens ReportAnnotations.Text to nVarChar(512) by a round trip
                    // through TextLong, so the text survives while the column is dropped and
                    // re-created at the new width.
                    if (minor < 9)
                    {
                        // store the existing text to a temp column
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE ReportAnnotations ADD COLUMN TextLong nVarChar(512);");
                        addColumnCmd.ExecuteNonQuery();
                        // This copy must run before Text is dropped; in this block each copy comes
                        // before the drop that would destroy its source.
                        addColumnCmd.CommandText = "UPDATE ReportAnnotations SET TextLong = Text;";
                        addColumnCmd.ExecuteNonQuery();
                        // Delete the old columns
                        addColumnCmd.CommandText = "ALTER TABLE ReportAnnotations DROP COLUMN Text;";
                        addColumnCmd.ExecuteNonQuery();
                        // Create a column 512 wide
                        addColumnCmd.CommandText = "ALTER TABLE ReportAnnotations ADD COLUMN Text nVarChar(512);";
                        addColumnCmd.ExecuteNonQuery();
                        // Move the data back in
                        addColumnCmd.CommandText = "UPDATE ReportAnnotations SET Text = TextLong;";
                        addColumnCmd.ExecuteNonQuery();
                        // Delete the temp.
                        addColumnCmd.CommandText = "ALTER TABLE ReportAnnotations DROP COLUMN TextLong;";
                        addColumnCmd.ExecuteNonQuery();
                        //NEw Version
                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 9, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 10)
                    {
                        // Step to 1.10 re-creates eight Plots columns as float NOT NULL. Each
                        // column goes through the same cycle on the shared TempFloat column: copy
                        // the value out, drop the column, add it back with its default, copy the
                        // value back. For example, DataScaleMax is re-added with default 10 and
                        // then overwritten with its old value from TempFloat.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN TempFloat float NOT NULL DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DataScaleMin;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataScaleMin;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataScaleMin float NOT NULL DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DataScaleMin = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        // TempFloat is reused only after DataScaleMin has been copied back from
                        // it; starting the next column before that copy would overwrite the saved
                        // value.
                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DataScaleMax;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataScaleMax;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataScaleMax float NOT NULL DEFAULT 10;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DataScaleMax = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DataUnitMajor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataUnitMajor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataUnitMajor float NOT NULL DEFAULT 5;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DataUnitMajor = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DataUnitMinor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DataUnitMinor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DataUnitMinor float NOT NULL DEFAULT 1;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DataUnitMinor = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DepthScaleMin;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthScaleMin;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthScaleMin float NOT NULL DEFAULT 0;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DepthScaleMin = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DepthScaleMax;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthScaleMax;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthScaleMax float NOT NULL DEFAULT 30;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DepthScaleMax = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DepthUnitMajor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthUnitMajor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthUnitMajor float NOT NULL DEFAULT 10;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DepthUnitMajor = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "UPDATE Plots SET TempFloat = DepthUnitMinor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN DepthUnitMinor;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "ALTER TABLE Plots ADD COLUMN DepthUnitMinor float NOT NULL DEFAULT 5;";
                        addColumnCmd.ExecuteNonQuery();
                        addColumnCmd.CommandText = "UPDATE Plots SET DepthUnitMinor = TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        // The shared temporary column is dropped only after the last copy back,
                        // for DepthUnitMinor.
                        addColumnCmd.CommandText = "ALTER TABLE Plots DROP COLUMN TempFloat;";
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 10, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 11)
                    {
                        // Step to 1.11: plots gain a ViewType, NOT NULL with default 0.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN ViewType tinyint NOT NULL DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 11, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                    if (minor < 12)
                    {
                        // Step to 1.12, matching VersionMinor, so a file opened at 1.11 or lower
                        // ends at 1.12 after this block.
                        DbCommand addColumnCmd = MyDb.GetCommand("ALTER TABLE Plots ADD COLUMN PreferredUnits tinyint NOT NULL DEFAULT 0;");
                        addColumnCmd.ExecuteNonQuery();

                        addColumnCmd.CommandText = "INSERT INTO DBInfo VALUES(1, 12, 'Updated from V" + major + "." + minor + "');";
                        addColumnCmd.ExecuteNonQuery();
                    }
                }
                catch (Exception exp)
                {
                    // A failure in any step is wrapped with the original as inner exception, so
                    // the constructor throws DataException.
                    throw new DataException("SolnoVikbase.CheckDb(): Error updating database", exp);
                }
            }
            // Returns true when the check passed and the version was accepted, and, for major 1,
            // the migration steps ran.
            return success;
        }

        /// <summary>
        /// Closes the open connection to the database
        /// </summary>
        public void CloseDb()
        {
            MyDb.CloseDb();
        }

        /// <summary>
        /// overrided string representation of the Db class
        /// </summary>
        public override string ToString()
        {
            return MyDb.ToString();
        }

        /// <summary>
        /// Returns a DbCommand object for the query string
        /// </summary>
        /// <param name="strSQL">Sql command to execute, either +ve ro -ve result</param>
        /// <returns>DbCommand for this command</returns>
        public DbCommand GetCommand(string strSQL)
        {
            // The SQL text is passed through unchanged, so values spliced into it need escaping,
            // for which escapeReservedChars is offered here; the caller executes the command.
            return MyDb.GetCommand(strSQL);
        }

        #region "Table and DataSet functions"
        /// <summary>
        /// Get a data relation for the given db table
        /// </summary>
        public SqlCeDataAdapter GetInclinometerAdapter()
        {
            // Rows come back ordered by Site, then Installation.
            string strSQL = "SELECT * FROM Installations ORDER BY Site, Installation";
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                // Mapping the default source table name "Table" to "Installations" names the table
                // when the adapter fills a DataSet; a null adapter from GetAdapter is handed back
                // unchanged.
                myAdapter.TableMappings.Add("Table", "Installations");
            }
            return myAdapter;
        }

        /// <summary>
        /// Get a data relation for the given db table
        /// </summary>
        /// <param name="query">Sql query string </param>
        public SqlCeDataAdapter GetInclinometerAdapter(string query)
        {
            // Same mapping as the overload above, but the caller supplies the whole query,
            // including any parameters added afterwards to SelectCommand.
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Installations");
            }
            return myAdapter;
        }

        /// <summary>
        /// Get a data relation for the given db table
        /// </summary>
        public SqlCeDataAdapter GetSurveyAdapter()
        {
            string strSQL = "SELECT * FROM Surveys ORDER BY InstID, SurveyDateTime";
            // The query overload supplies the Surveys mapping; surveys come grouped by
            // installation and in time order within each installation.
            SqlCeDataAdapter myAdapter = GetSurveyAdapter(strSQL);            
            string s = myAdapter.TableMappings[0].ToString();
            return myAdapter;
        }

        /// <summary>
        /// Get a data relation for the given db table
        /// </summary>
        /// <param name="query">Sql query string </param>
        public SqlCeDataAdapter GetSurveyAdapter(string query)
        {
            // Maps the result to a Surveys table; GetSurveyDataSet finds the filled table through
            // Tables["Surveys"], so this name has to stay.
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Surveys");
            }
            return myAdapter;
        }

        /// <summary>
        /// Get a data relation for the survey data table
        /// </summary>
        public SqlCeDataAdapter GetSurveyDataAdapter()
        {
            // Readings are grouped by survey and ordered by depth within each survey.
            string strSQL = "SELECT * FROM SurveyData ORDER BY SurveyID, Depth";
            return GetSurveyDataAdapter(strSQL);
        }

        /// <summary>
        /// Get a data relation for the survey data table
        /// </summary>
        /// <param name="query">Sql query string </param>
        public SqlCeDataAdapter GetSurveyDataAdapter(string query)
        {
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                // Names the result SurveyData when the adapter fills a DataSet.
                myAdapter.TableMappings.Add("Table", "SurveyData");
            }
            return myAdapter;
        }

        /// <summary>
        /// Get a data adapter fo reports
        /// </summary>
        /// <param name="query">Query to execute to retrieve data</param>
        public SqlCeDataAdapter GetReportsAdapter(string query)
        {
            // Callers pass complete queries, such as the InstID filter built below, and receive an
            // adapter mapped to Reports.
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Reports");
            }
            return myAdapter;
        }

        /// <summary>
        /// Retrieves a new SQlCeDataAdapter for the report database, for the specified Inclinometer
        /// </summary>
        /// <param name="instID">The unique ID  in the INstallations table</param>
        public SqlCeDataAdapter GetReportsAdapter(long instID)
        {
            // instID is a long, so only a number reaches the SQL text. ORDER BY isTemplate lists
            // rows holding 0 before rows holding 1, putting non-templates first.
            string strSQL = "SELECT * FROM Reports Where instID = " + instID + " ORDER BY isTemplate";
            return GetReportsAdapter(strSQL);
        }

        /// <summary>
        /// Get a data adapter for the given Report ID
        /// </summary>
        /// <param name="query">Query to execute to retrieve data</param>
        public SqlCeDataAdapter GetPlotsAdapter(string query)
        {
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Plots");
            }
            return myAdapter;
        }

        /// <summary>
        /// Builds a dataset containing tables and relations of all the tables
        /// </summary>
        /// <param name="IncludeSurveyData">Flag for the surveydata tables</param>
        public DataSet GetDataSet(bool IncludeSurveyData = true)
        {
            DataSet myDataSet = new DataSet();
            DataRelation myRelation;
            DataColumn parentColumn;
            DataColumn childColumn;

            // Opened here and, if open, closed at the end, so a connection the caller had opened
            // is closed on return.
            if(!isOpen)
                Connection.Open();
            try
            {
                // Both helpers create their tables with the names Installations and Surveys, which
                // the Tables[...] lookups below depend on.
                DataTable inst = GetInclinometerTable();
                DataTable surv = GetSurveyTable();
                
                myDataSet.Tables.Add(inst);
                myDataSet.Tables.Add(surv);

                parentColumn = myDataSet.Tables["Installations"].Columns["InstID"];
                childColumn = myDataSet.Tables["Surveys"].Columns["InstID"];
                // A DataRelation built this way also creates a unique constraint on
                // Installations.InstID and a foreign key on Surveys.InstID. Adding it throws if
                // any survey refers to an InstID missing from Installations.
                myRelation = new DataRelation("Surveys", parentColumn, childColumn);

                myDataSet.Relations.Add(myRelation);

                // With false, the SurveyData table and its relation are left out and the scan
                // readings are never read.
                if (IncludeSurveyData)
                {
                    DataTable survData = GetSurveyDataTable();
                    myDataSet.Tables.Add(survData);
                    parentColumn = myDataSet.Tables["Surveys"].Columns["SurveyID"];
                    childColumn = myDataSet.Tables["SurveyData"].Columns["SurveyID"];
                    // Same constraint rule: every SurveyData row must match a loaded SurveyID, or
                    // the Add throws.
                    myRelation = new DataRelation("SurveyData", parentColumn, childColumn);
                    myDataSet.Relations.Add(myRelation);
                }
            }
            catch (DbException e)
            {
                // Only DbException is caught here; other exception types propagate to the caller.
                StatusLog.addToStatusLog(e);
            }
            if(isOpen)
                Connection.Close();
            return myDataSet;
        }

        /// <summary>
        /// Get a table containing installations from the database
        /// </summary>
        public DataTable GetInclinometerTable()
        {
            // Naming the table Installations keeps it addressable by that name once it is added to
            // a DataSet.
            DataTable inst = new DataTable("Installations");
            try
            {
                var myAdapter = GetInclinometerAdapter();
                // Loads every installation in Site, Installation order; a database error is logged
                // and leaves the table empty.
                myAdapter.Fill(inst);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return inst;
        }

        /// <summary>
        /// Get the installation from the database
        /// </summary>
        /// <param name="InstID">The InstID number to retrive</param>
        public Inclinometer GetInclinometer(long InstID)
        {
            Inclinometer inclinometer = null;
            // InstID is a long, so the concatenated text can only be a number.
            string query = "SELECT * FROM Installations WHERE InstID= " + InstID;
            System.Data.DataTable table = new DataTable("Installations");

            try
            {
                var myAdapter = GetInclinometerAdapter(query);
                myAdapter.Fill(table);
                // Only the first matching row is parsed. The result is null when no row matches or
                // the query fails.
                if (table.Rows.Count > 0)
                    inclinometer = DigiDbExtensions.ParseDataRow(new Inclinometer(), table.Rows[0]);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return inclinometer;
        }

        /// <summary>
        /// Get an Inclinometer record from the database
        /// </summary>
        public Inclinometer GetInclinometer(string Site, string IncName)
        {
            Inclinometer inclinometer = null;
            DataTable inst = new DataTable("Installations");
            try
            {
                // Site and Installation are bound as parameters instead of being concatenated, so
                // names containing quotes need no escaping.
                string query = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
                var myAdapter = GetInclinometerAdapter(query);
                // A null name is sent as an empty string, so it matches only rows that store an
                // empty string.
                myAdapter.SelectCommand.Parameters.AddWithValue("@Site", Site ?? string.Empty);
                myAdapter.SelectCommand.Parameters.AddWithValue("@Installation", IncName ?? string.Empty);
                myAdapter.Fill(inst);

                if (inst.Rows.Count > 0)
                {
                    inclinometer = DigiDbExtensions.ParseDataRow(new Inclinometer(), inst.Rows[0]);
                }
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return inclinometer;
        }

        /// <summary>
        /// Gets a complete Inclinometer with all records associated with it.
        /// </summary>
        /// <param name="instID">The ID of the installation to retreive</param>
        public Inclinometer GetInclinometerWithData(long instID)
        {
            // Opened for the run of lookups below and closed before returning, whether or not the
            // caller had opened it.
            if (!isOpen)
                Connection.Open();


            Inclinometer inclinometer;
            // Null when no installation has this ID; no surveys or boring log are read then.
            inclinometer = GetInclinometer(instID);
            if (inclinometer != null)
            {
                Survey survey = null;
                try
                {
                    // Survey rows come in SurveyDateTime order, so Surveys is filled oldest first.
                    DataTable table = GetSurveyTable(instID);

                    foreach (DataRow dr in table.Rows)
                    {
                        // Each survey is reloaded by ID through GetSurvey, which runs two queries
                        // of its own, so n surveys cost 2n more queries. Field<int> requires
                        // SurveyID to be stored as int.
                        survey = GetSurvey(dr.Field<int>("SurveyID"));
                        inclinometer.Surveys.Add(survey);
                    }

                    // A failure anywhere in this block is logged; surveys added before it stay on
                    // the returned object.
                    inclinometer.BoringLog = GetBoringLog(inclinometer.InstID);
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            Connection.Close();
            return inclinometer;
        }
      
        /// <summary>
        /// Get a table of surveys from the database
        /// </summary>
        public DataTable GetSurveyTable()
        {
            // Loads every survey in InstID, SurveyDateTime order; errors are logged and leave the
            // table empty.
            DataTable surv = new DataTable("Surveys");
            try
            {
                var myAdapter1 = GetSurveyAdapter();
                myAdapter1.Fill(surv);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return surv;
        }

        /// <summary>
        /// Get a particular survey from the database
        /// </summary>
        /// <param name="surveyID">The SurveyID for the desired scan</param>
        public Survey GetSurvey(long surveyID)
        {
            Survey survey = null;
            DataRow row;

            // The set holds the Surveys row and its SurveyData rows, related by SurveyID.
            DataSet survDataSet = GetSurveyDataSet(surveyID);
            DataTable survTable = survDataSet.Tables["Surveys"];
            // No row means the ID is unknown or the query failed, and null is returned.
            if (survTable.Rows.Count > 0)
            {
                row = survTable.Rows[0];
                survey = DigiDbExtensions.parseDataRow(new Survey(), row);

                DataTable survDataTable = survDataSet.Tables["SurveyData"];
                DataRowCollection rows = survDataTable.Rows;

                float d;
                int A_0;
                int A_180;
                int B_0;
                int B_180;

                foreach (DataRow r in rows)
                {
                    // Field<float> expects a single-precision value, so Depth must be stored as
                    // real, and the four reading columns must be stored as int; another type
                    // throws InvalidCastException here.
                    d = r.Field<float>("Depth");
                    A_0 = r.Field<int>("A_0");
                    A_180 = r.Field<int>("A_180");
                    B_0 = r.Field<int>("B_0");
                    B_180 = r.Field<int>("B_180");
                    // Readings keep the depth order of the data table, since GetSurveyDataTable
                    // sorts by Depth.
                    SurveyDataRecord dataRow = new SurveyDataRecord(d, A_0, A_180, B_0, B_180);
                    survey.SurveyData.Add(dataRow);
                }
            }
            return survey;
        }
        /// <summary>
        ///  Get a data set containing surveys from the database
        /// </summary>
        /// <param name="SurveyID">The ID of the survey to retrieve</param>
        public DataSet GetSurveyDataSet(long SurveyID)
        {
            // The Surveys mapping on this adapter names the filled table, which the lookup of
            // Tables["Surveys"] below depends on.
            SqlCeDataAdapter myAdapter1 = GetSurveyAdapter("SELECT * FROM Surveys WHERE SurveyID=" + SurveyID);

            DataSet surv = new DataSet();

            try
            {
                myAdapter1.Fill(surv);
                // Already named SurveyData by its helper, so it can be found by that name once
                // added.
                DataTable dTable = GetSurveyDataTable(SurveyID);
                surv.Tables.Add(dTable);
                DataColumn c1 = surv.Tables["Surveys"].Columns["SurveyID"];
                DataColumn c2 = surv.Tables["SurveyData"].Columns["SurveyID"];
                
                // The relation brings key constraints; both queries filter on the same SurveyID,
                // so every data row has its parent.
                DataRelation surveyDataRelation = new DataRelation("SurveyData", c1, c2);
                surv.Relations.Add(surveyDataRelation);
            }
            catch (DbException e)
            {
                // Only DbException is caught; the set is returned with whatever tables were added
                // before the error.
                StatusLog.addToStatusLog(e);
            }

            return surv;
        }

        /// <summary>
        /// Get a table containing surveys from the database
        /// </summary>
        /// <param name="InclinometerID">The ID of the inclinometer for which to retrieve surveys</param>
        public DataTable GetSurveyTable(long InclinometerID)
        {
            // Returns one installation's surveys ordered by SurveyDateTime.
            SqlCeDataAdapter myAdapter = GetSurveyAdapter("SELECT * FROM Surveys WHERE InstID=" + InclinometerID
                + " ORDER BY SurveyDateTime");
            DataTable surv = new DataTable();
            try
            {
                myAdapter.Fill(surv);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }

            return surv;
        }

        /// <summary>
        /// Get a table of boring Log records for the given InclinometerID
        /// </summary>
        /// <param name="InclinometerID">The ID of the Inclinometer for which to retrieve a boring log</param>
        public DataTable GetBoringLogTable(long InclinometerID)
        {
            // Rows are ordered by DepthTop, then DepthBottom. WriteBoringLog depends on this
            // order, since it overwrites stored rows by position.
            SqlCeDataAdapter boringLogAdapter = MyDb.GetAdapter("SELECT * FROM BoringLog WHERE InstID=" + InclinometerID
                + " ORDER BY DepthTop, DepthBottom");
            if (boringLogAdapter != null)
            {
                boringLogAdapter.TableMappings.Add("Table", "BoringLog");
            }
            DataTable boringLogTable = new DataTable();
            try
            {
                // This catch takes every exception type, so any failure is logged and returns an
                // empty table.
                boringLogAdapter.Fill(boringLogTable);
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
            return boringLogTable;

        }

        /// <summary>
        /// Get list of Boring Log Records, presuming sorted by Depth
        /// </summary>
        /// <param name="InclinometerID">Unique database identifier for the inclinometer</param>
        public List<BoringRecord> GetBoringLog(long InclinometerID)
        {
            // Sorted by DepthTop only, so rows with equal tops come back in no defined order.
            List<BoringRecord> entries = new List<BoringRecord>();
            SqlCeDataAdapter boringLogAdapter = MyDb.GetAdapter("SELECT * FROM BoringLog WHERE InstID=" + InclinometerID
                + " ORDER BY DepthTop");
            if (boringLogAdapter != null)
            {
                boringLogAdapter.TableMappings.Add("Table", "BoringLog");
            }
            DataTable blTable= new DataTable();
            try
            {
                boringLogAdapter.Fill(blTable);
                foreach (DataRow dr in blTable.Rows)
                {

                    BoringRecord boringLogEntry = new BoringRecord();
                    // The return value of parseDataRow is not used; the record passed in is the
                    // one added to the list.
                    DigiDbExtensions.parseDataRow(boringLogEntry, dr);
                    entries.Add(boringLogEntry);
                }
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return entries;
        }

        /// <summary>
        /// Get the list of all known soil types
        /// </summary>
        public List<SoilType> GetSoilTypes()
        {
            // Ordered by SoilTypeCode; after a DbException the list holds the types read before
            // it, possibly none.
            List<SoilType> list = new List<SoilType>();
            SqlCeDataAdapter soilTypeAdapter = MyDb.GetAdapter("SELECT * FROM SoilTypes ORDER BY SoilTypeCode");
            if (soilTypeAdapter != null)
            {
                soilTypeAdapter.TableMappings.Add("Table", "SoilTypes");
            }
            DataTable soilTypeTable = new DataTable();
            try
            {
                soilTypeAdapter.Fill(soilTypeTable);
                foreach(DataRow dr in soilTypeTable.Rows)
                {
                    SoilType type = new SoilType();
                    // Same pattern as GetBoringLog: the passed-in object is the one added.
                    DigiDbExtensions.parseDataRow(type, dr);
                    list.Add(type);
                }
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return list;

        }

        /// <summary>
        /// Get a table of all known soil types
        /// </summary>
        public DataTable GetSoilTypeTable()
        {
            // Same query as GetSoilTypes, returned as a table instead of objects.
            SqlCeDataAdapter soilTypeAdapter = MyDb.GetAdapter("SELECT * FROM SoilTypes ORDER BY SoilTypeCode");
            if (soilTypeAdapter != null)
            {
                soilTypeAdapter.TableMappings.Add("Table", "SoilTypes");
            }
            DataTable soilTypeTable = new DataTable();
            try
            {
                soilTypeAdapter.Fill(soilTypeTable);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            return soilTypeTable;

        }

        /// <summary>
        /// Gets the next number appropriate for the Set of Surveys, based on the InstID, this presumes they
        /// would be taken sequentially by site. This maybe incorrect for cases where other people enter data,
        /// or where the software is not operated by the only person using the inclinometers.
        /// </summary>
        /// <param name="InclinometerID">The ID of the inclinometer</param>
        public int GetNextSurveySetNum(long InclinometerID)
        {
            // Starts at 0, so an installation with no surveys gets set number 1.
            int nextSetNum = 0;
            // MAX over Rdg_Set for this installation: stored sets 1, 2 and 4 give 4, so the method
            // returns 5; gaps are not filled.
            string query = "SELECT MAX(Rdg_Set) FROM Surveys WHERE InstID=" + InclinometerID;
            try
            {
                var command = MyDb.GetCommand(query);
                var result = command.ExecuteScalar();
                string t = result.GetType().ToString();
                // MAX over no rows yields DBNull, which leaves nextSetNum at 0. The (int) cast
                // needs Rdg_Set stored as int.
                if(result != null && result.GetType() != typeof(System.DBNull))
                    nextSetNum = (int) result;
            }
            catch (Exception e) { StatusLog.addToStatusLog(e); }
            // After a query error, logged above, 1 is returned, the same as for an installation
            // with no surveys.
            return nextSetNum+1;
        }


        /// <summary>
        /// Get the scan data of all surveys
        /// </summary>
        public DataTable GetSurveyDataTable()
        {
            // Loads readings for all surveys; GetDataSet relates them to Surveys by SurveyID.
            SqlCeDataAdapter myAdapter = GetSurveyDataAdapter("SELECT * FROM SurveyData ORDER BY SurveyID, Depth");

            DataTable surv = new DataTable("SurveyData");

            try
            {
                myAdapter.Fill(surv);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }

            return surv;
        }

        /// <summary>
        /// Get the scan data for the given Survey
        /// </summary>
        /// <param name="SurveyID">The unique identifier of the survey to retrieve</param>
        public DataTable GetSurveyDataTable(long SurveyID)
        {
            // Returns one survey's readings, ordered by depth.
            SqlCeDataAdapter myAdapter = GetSurveyDataAdapter("SELECT * FROM SurveyData WHERE SurveyID=" + SurveyID
                + " ORDER BY Depth");

            DataTable surv = new DataTable("SurveyData");

            try
            {
                myAdapter.Fill(surv);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }

            return surv;
        }

        /// <summary>
        /// Move the Survey to the specified inclinometer
        /// </summary>
        /// <param name="SurveyID">The survey to move</param>
        /// <param name="InclinometerID">The inclinometer to move it to</param>
        public bool MoveSurvey(long SurveyID, long InclinometerID)
        {
            // Returns false when the survey is missing, appears more than once, or the update
            // fails.
            bool success = false;
            string query = "SELECT * FROM Surveys WHERE SurveyID=" + SurveyID;

            // The adapter is disposed when the using block ends.
            using (SqlCeDataAdapter myAdapter = GetSurveyAdapter(query))
            {
                DataTable myTable = new DataTable();
                try
                {
                    myAdapter.Fill(myTable);
                    if (myTable.Rows.Count == 1)
                    {
                        // Only InstID changes; Update sends this modified row back through the
                        // adapter.
                        myTable.Rows[0]["InstID"] = InclinometerID;
                        myAdapter.Update(myTable);
                        success = true;
                    }
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return success;
        }


        /// <summary>
        /// Add a survey to the database
        /// </summary>
        /// <param name="surv">The survey to add</param>
        /// <param name="inst">The inclinometer for which this survey matches</param>
        /// <param name="Overwrite">OUpdate the existing scan with the survey</param>
        public bool AddSurvey(Survey surv, Inclinometer inst, bool Overwrite = true)
        {
            Inclinometer RealInst = GetInclinometer(inst.Site, inst.InclinometerName);
            // Set true only after the survey row and all its readings were written.
            bool success = false;
            string query = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
            // Opened for the whole method and closed at its end, except on the early return taken
            // when a matching survey exists and Overwrite is false.
            if (!isOpen)
                Connection.Open();

            // The installation is matched on exact Site and Installation values bound as
            // parameters.
            using (SqlCeDataAdapter myAdapter = GetInclinometerAdapter(query))
            {
                try
                {
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Site", inst.Site ?? string.Empty);
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Installation", inst.InclinometerName ?? string.Empty);
                    DataTable table = new DataTable();
                    myAdapter.Fill(table);
                    // Exactly one match reuses that InstID. Zero matches, and also two or more,
                    // lead to a new installation row built from inst.
                    if (table.Rows.Count == 1)
                    {
                        //Update the inclinometer quickly
                        inst.InstID = table.Rows[0].Field<int>("InstID");
                        surv.InstID = inst.InstID;
                    }
                    else
                    {
                        DataRow resRow = table.NewRow();
                        // fillDataRow copies inst into the new row before Update inserts it.
                        inst.fillDataRow(resRow);
                        table.Rows.Add(resRow);
                        // GetLastID right after this Update reads the identity of the installation
                        // just inserted, and that ID goes to both inst and surv; another insert in
                        // between would change what GetLastID returns.
                        myAdapter.Update(table);

                        // Update the ID and add this survey log to that :
                        inst.InstID = GetLastID();
                        surv.InstID = inst.InstID;
                    }
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }

            // A window of 0.1 on either side of the survey time, in the units toSqlCeDate returns,
            // finds candidate rows; the exact match is made in the loop below. InvariantCulture
            // keeps a '.' decimal point in the SQL text on every locale.
            query = "SELECT * FROM Surveys WHERE InstID = " + inst.InstID + " AND "
                + "SurveyDateTime > " + (surv.SurveyDateTime.toSqlCeDate() - 0.1).ToString(System.Globalization.CultureInfo.InvariantCulture) + " AND "
                + "SurveyDateTime < " + (surv.SurveyDateTime.toSqlCeDate() + 0.1).ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
            using (SqlCeDataAdapter myAdapter = GetSurveyAdapter(query))
            {
                try
                {
                    DataTable table = new DataTable();
                    myAdapter.Fill(table);
                    if (table.Rows.Count >= 1)
                    {
                        //Check each row, because a query of a DateTime cannot include milliseconds, which we need to
                        //differentiate down to approx 3 milliseconds
                        foreach (DataRow dr in table.Rows)
                        {
                            // Exact DateTime equality, milliseconds included, so only a survey at
                            // the same instant counts as the same survey.
                            if (surv.SurveyDateTime == dr.Field<DateTime>("SurveyDateTime"))
                            {
                                // With Overwrite false, an existing survey at that time makes the
                                // method return false without writing anything.
                                if (!Overwrite)
                                    return false;

                                // The old row is deleted and that deletion written before the new
                                // row is added; only the first exact match is replaced.
                                dr.Delete(); myAdapter.Update(table);
                                break;
                            }
                        }
                    }

                    // The set number is computed after any old row was deleted: with stored sets
                    // 1, 2 and 3, replacing set 3 gives 3 again, while replacing set 2 gives 4.
                    surv.Rdg_Set = GetNextSurveySetNum(inst.InstID);
                    DataRow resRow = table.NewRow();
                    surv.fillDataRow(resRow);
                    table.Rows.Add(resRow);
                    // The other window rows were loaded unchanged, so this Update inserts only the
                    // added row. GetLastID then supplies the new SurveyID used by the readings.
                    myAdapter.Update(table);


                    //Update the ID, because we need it for the scan:
                    surv.SurveyID = GetLastID();

                    // The query by the new SurveyID returns no rows; it supplies the SurveyData
                    // schema, so NewRow has the right columns.
                    table = new DataTable();
                    var myAdapter2 = GetSurveyDataAdapter("SELECT * FROM SurveyData WHERE SurveyID= " + surv.SurveyID + " ORDER BY Depth;");
                    myAdapter2.Fill(table);

                    foreach (SurveyDataRecord dataRow in surv.SurveyData)
                    {
                        resRow = table.NewRow();
                        // Every reading is tied to the SurveyID just read back by GetLastID.
                        resRow["SurveyID"] = surv.SurveyID;
                        resRow["Depth"] = dataRow.Depth;
                        resRow["A_0"] = dataRow.A_0;
                        resRow["A_180"] = dataRow.A_180;
                        resRow["B_0"] = dataRow.B_0;
                        resRow["B_180"] = dataRow.B_180;
                        table.Rows.Add(resRow);
                    }
                    // All readings are inserted in one Update call.
                    myAdapter2.Update(table);
                    success = true;
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                    // Logged and rethrown, so callers see the failure; AddInclinometerWithData
                    // catches it for each survey.
                    throw e;
                }
            }
            Connection.Close();
            return success;
        }
        
        /// <summary>
        /// Writes a boring log to the database for the given inclin[ometer ideantifier
        /// </summary>
        /// <param name="log">The log to write</param>
        /// <param name="instID">The inclinometer identifier to associate the log with.</param>
        public bool WriteBoringLog(List<BoringRecord> log, int instID)
        {
            bool success = false;
            try
            {
                // Stored rows arrive in DepthTop, DepthBottom order and are reused by position,
                // not matched by key.
                DataTable dTable = GetBoringLogTable(instID);
                int oldCount = dTable.Rows.Count;
                int n = 0;
                foreach (BoringRecord rec in log)
                {
                    // Stored rows are overwritten in place first, then extra records are appended,
                    // then leftover stored rows are deleted. With 5 stored rows and 3 records,
                    // rows 0 to 2 are overwritten and rows 3 and 4 deleted; with 7 records, all 5
                    // are overwritten and 2 are added.
                    if (n < oldCount)
                    {
                        DataRow dr = dTable.Rows[n];
                        // Each record's InstID is set before its fields are copied, so the
                        // caller's objects are changed as well.
                        rec.InstID = instID;
                        rec.fillDataRow(dr);
                    }
                    else
                    {
                        DataRow dr = dTable.NewRow();
                        rec.InstID = instID;
                        rec.fillDataRow(dr);
                        dTable.Rows.Add(dr);
                    }
                    n++;
                }
                // Runs only when the new log is shorter than the stored one.
                while(n < oldCount)
                {
                    dTable.Rows[n].Delete();
                    n++;
                }

                // UpdateTable sends the modified, added and deleted rows in one call. A false from
                // it, or any exception above (which is logged), gives the caller false.
                success = UpdateTable(dTable);
            }
            catch (Exception ex) { StatusLog.addToStatusLog(ex); }
            return success;
        }

        /// <summary>
        /// Updates a Survey record in the database
        /// </summary>
        /// <param name="surv">The Survey to update</param>
        public bool UpdateSurveyRecord(Survey surv)
        {
            bool success = false;
            // SurveyID picks the row; every other column is taken from surv.
            string query = "SELECT * FROM Surveys WHERE SurveyID = " + surv.SurveyID + ";";

            if (!isOpen)
                Connection.Open();

            using(SqlCeDataAdapter myAdapter = GetSurveyAdapter(query))
            {
                try
                {
                    DataTable table = new DataTable();
                    myAdapter.Fill(table);
                    // A missing survey leaves success false; nothing is inserted.
                    if (table.Rows.Count > 0)
                    {
                        DataRow sRow = table.Rows[0];
                        // fillDataRow overwrites the row's columns from surv, and Update writes
                        // the change.
                        surv.fillDataRow(sRow);
                        myAdapter.Update(table);

                        success = true;
                    }
                }
                catch(Exception e) { StatusLog.addToStatusLog(e); }
            }
            Connection.Close();
            return success;
        }

        /// <summary>
        /// Gets the last DB identity of the most recent row insert
        /// </summary>
        int GetLastID()
        {
            // -1 is returned only when a DataException is caught.
            int id = -1;
            // @@Identity gives the last identity value the database assigned on this connection,
            // so this must be called right after the insert whose ID is wanted.
            string query = "SELECT @@Identity";
            try
            {
                using (DbCommand idCmd = MyDb.GetCommand(query))
                {
                    idCmd.CommandType = CommandType.Text;
                    var result = idCmd.ExecuteScalar();
                    // When the result does not parse, for example DBNull with empty text, TryParse
                    // sets id to 0 instead of leaving -1.
                    int.TryParse(result.ToString(), out id);
                }
            }
            catch (DataException exp) { StatusLog.addToStatusLog(exp); }
            return id;
        }

        /// <summary>
        /// Adds an inclinometer with associated surveys and boring logs to the database
        /// </summary>
        /// <param name="inst">theInclinometr to add</param>
        public int AddInclinometerWithData(Inclinometer inst)
        {
            // Counts only surveys that AddSurvey reports as written.
            int nAdded = 0;
            Inclinometer RealInst = GetInclinometer(inst.Site, inst.InclinometerName);

            // LIKE with a trailing % matches prefixes, so a name of A1 also finds A10; the loop
            // below then prefers an exact match.
            string strSQL = "SELECT * FROM Installations WHERE Installation LIKE @Installation AND Site LIKE @Site";
            // Trim is called on both names, so a null InclinometerName or Site throws here, before
            // any try block.
            string installationPattern = inst.InclinometerName.Trim() + "%";
            string sitePattern = inst.Site.Trim() + "%";
            if (!isOpen)
                Connection.Open();

            using (SqlCeDataAdapter myAdapter = GetInclinometerAdapter(strSQL))
            {
                try
                {
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Installation", installationPattern);
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Site", sitePattern);
                    DataTable table = new DataTable();
                    myAdapter.Fill(table);
                    // Without an exact match among the prefix hits, the first row's InstID is
                    // kept: searching for A1 when only A10 exists uses A10's ID.
                    if (table.Rows.Count >= 1)
                    {
                        inst.InstID = table.Rows[0].Field<int>("InstID");
                        //There maybe other ones named similarly. Double checkk.
                        for (int n = 0; n < table.Rows.Count; n++)
                        {
                            // Trimmed stored values are compared with trimmed input, so trailing
                            // spaces on either side do not prevent a match.
                            if (table.Rows[n].Field<string>("Installation").Trim() == inst.InclinometerName.Trim() &&
                                    table.Rows[n].Field<string>("Site").Trim() == inst.Site.Trim())
                            {
                                inst.InstID = table.Rows[n].Field<int>("InstID");
                                break;
                            }
                        }
                    }
                    else
                    {
                        // No prefix match at all: the installation is inserted and its ID read
                        // back.
                        DataRow resRow = table.NewRow();
                        inst.fillDataRow(resRow);
                        table.Rows.Add(resRow);
                        myAdapter.Update(table);

                        inst.InstID = GetLastID();
                    }

                    // Overwrite false means a survey already stored at the same time is skipped
                    // and not counted. AddSurvey looks the installation up again by exact Site and
                    // Installation, sets inst.InstID from that result and closes the Connection at
                    // its end.
                    foreach (Survey surv in inst.Surveys)
                    {
                        try
                        {
                            if (AddSurvey(surv, inst, false))
                                nAdded++;
                        }
                        catch (Exception e)
                        {
                            StatusLog.addToStatusLog(e);
                            // A failed survey is logged and the loop goes on with the next one.
                            StatusLog.addToStatusLog("SolnoVikbase.AddInclinometerWithData() failed adding Survey " + surv.ToString(), StatusLog.LogLevel.ERROR);
                        }
                    }
                    // An empty BoringLog is not written, so the stored boring rows stay as they
                    // are.
                    if (inst.BoringLog.Count > 0)
                        WriteBoringLog(inst.BoringLog, inst.InstID);
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); return -1; }
            }
            Connection.Close();
            // The number of surveys added, or -1 when the installation lookup or insert failed.
            return nAdded;
        }

        /// <summary>
        /// Deletes the selected inclinometer from the database
        /// </summary>
        /// <param name="InstID">The ID of the Inclinometer to delete</param>
        public int DeleteInclinometer(int InstID)
        {
            int nDeleted = 0;
            // InstID is an int, so only a number enters the SQL text.
            string strSQL = "DELETE FROM Installations WHERE InstID = " + InstID;
            try
            {
                if (!isOpen)
                    Connection.Open();
                using (DbCommand myCommand = MyDb.GetCommand(strSQL))
                {
                    myCommand.CommandType = CommandType.Text;
                    // The count of rows the DELETE removed, 0 when no installation has that ID.
                    nDeleted = myCommand.ExecuteNonQuery();
                }
            }
            catch (DataException exp) { StatusLog.addToStatusLog(exp); }
            // Only DataException is caught above; an engine error of another type leaves the
            // method before this close.
            Connection.Close();
            return nDeleted;
        }

        /// <summary>
        /// Deleted the survey with the given identifier
        /// </summary>
        /// <param name="SurveyID">The unique identifier of the survey.</param>
        public int DeleteSurvey(int SurveyID)
        {
            int nDeleted = 0;
            // Same pattern as DeleteInclinometer, removing only the Surveys row with this ID and
            // returning the affected row count.
            string strSQL = "DELETE FROM Surveys WHERE SurveyID = " + SurveyID;
            try
            {
                if (!isOpen)
                    Connection.Open();
                using (DbCommand myCommand = MyDb.GetCommand(strSQL))
                {
                    myCommand.CommandType = CommandType.Text;
                    nDeleted = myCommand.ExecuteNonQuery();
                }
            }
            catch (DataException exp) { StatusLog.addToStatusLog(exp); }
            Connection.Close();
            return nDeleted;
        }
        #endregion

        
        #region "Report and Plot Database functions"

        /// <summary>
        /// Builds a dataset containing reports and plots for a given Inclinometer
        /// </summary>
        /// <param name="InstID">The Inclinometer to retrieve reports for, or -1 to retrieve templates</param>
        public DataSet GetReportsDataSet(int InstID)
        {
            DataSet myDataSet = new DataSet();
            DataRelation myRelation;
            DataColumn parentColumn;
            DataColumn childColumn;

            if (!isOpen)
                Connection.Open();

            try
            {
                // Reports for InstID without templates, through GetReportsTable with its default.
                DataTable Reports = GetReportsTable(InstID);
                // The plots with ReportID -1 form the starting table, possibly empty; its schema
                // lets each report's plot table be merged into it.
                DataTable Plots = GetPlotsTable(-1);
                // Merge appends each report's plots; Field<int> requires ReportID stored as int.
                foreach (DataRow report in Reports.Rows)
                    Plots.Merge(GetPlotsTable(report.Field<int>("ReportID")));

                myDataSet.Tables.Add(Reports);
                myDataSet.Tables.Add(Plots);

                parentColumn = myDataSet.Tables["Reports"].Columns["ReportID"];
                childColumn = myDataSet.Tables["Plots"].Columns["ReportID"];
                // The relation brings key constraints, so any merged plot whose ReportID is not
                // among the loaded reports makes the Add throw.
                myRelation = new DataRelation("Plots", parentColumn, childColumn);

                myDataSet.Relations.Add(myRelation);
            }
            catch (DbException e)
            {
                StatusLog.addToStatusLog(e);
            }
            // As in GetDataSet, the connection is closed on return even if the caller had opened
            // it.
            if (isOpen)
                Connection.Close();
            return myDataSet;
        }

        /// <summary>
        /// Gets the list of all templates irrespective of the inclinometer
        /// </summary>
        public List<Report> GetReportTemplates()
        {
            List<Report> templateList = new List<Report>();

            // All rows with IsTemplate = 1, whatever installation they belong to.
            DataTable table = GetTempatesTable();
            Report rp;
            foreach (DataRow row in table.Rows)
            {
                rp = new Report();
                // Each template is completed with its annotations and plots, and GetPlots in turn
                // loads zones, annotations and survey selections for every plot.
                DigiDbExtensions.ParseDataRow(rp, row);
                rp.Annotations = GetReportAnnotations(rp.ReportID);
                rp.Plots = GetPlots(rp.ReportID);
                templateList.Add(rp);
            }
            return templateList;
        }

        /// <summary>
        /// Gets the list of all templates from the Reports table irrespective of the inclinometer
        /// </summary>
        /// <returns>DataTable of all Report Templates</returns>
        public DataTable GetTempatesTable()
        {
            DataTable retTable = new DataTable();
            // IsTemplate is compared with 1, so rows holding 0 or NULL are left out.
            string strSQL = "SELECT * FROM Reports WHERE IsTemplate= 1";

            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Templates");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            return retTable;
        }

        /// <summary>
        /// Adds a report to the database
        /// </summary>
        /// <param name="rept">The report to add</param>
        /// <param name="inst">The inclinometer with which the report is associated</param>
        /// <param name="Overwrite">flag toinidcate overwriting the existing report</param>
        public int AddReport(Report rept, Inclinometer inst, bool Overwrite = true)
        {
            Inclinometer RealInst = GetInclinometer(inst.Site, inst.InclinometerName);
            // -1 marks a failed lookup and stops the report from being written.
            int InstID = -1;

            string strSQL = "SELECT * FROM Installations WHERE Site= @Site AND Installation= @Installation;";
            if (!isOpen)
                Connection.Open();

            using (SqlCeDataAdapter myAdapter = GetInclinometerAdapter(strSQL))
            {
                try
                {
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Site", inst.Site ?? string.Empty);
                    myAdapter.SelectCommand.Parameters.AddWithValue("@Installation", inst.InclinometerName ?? string.Empty);
                    DataTable table = new DataTable();
                    myAdapter.Fill(table);
                    // Same rule as in AddSurvey: only exactly one match reuses the ID; otherwise a
                    // new installation row is inserted.
                    if (table.Rows.Count == 1)
                    {
                        inst.InstID = table.Rows[0].Field<int>("InstID");
                        rept.InstID = inst.InstID;
                    }
                    else
                    {
                        DataRow resRow = table.NewRow();
                        inst.fillDataRow(resRow);
                        table.Rows.Add(resRow);
                        // The insert is followed at once by GetLastID, so the identity read
                        // belongs to this installation.
                        myAdapter.Update(table);

                        // Update the ID and add this report to that :
                        inst.InstID = GetLastID();
                        rept.InstID = inst.InstID;
                    }
                    // Set only when the lookup or insert above did not throw.
                    InstID = rept.InstID;
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }

            // The value passed back is the ReportID from the overload below, or -1, not the
            // installation ID.
            if (InstID != -1)
                InstID = AddReport(rept, Overwrite);

            return InstID;
        }

        /// <summary>
        /// Add the given report to the database
        /// </summary>
        /// <param name="rept">the report to be added</param>
        /// <param name="Overwrite">flag to overwrite, anborrt otherwise</param>
        public int AddReport(Report rept, bool Overwrite = true)
        {
            // -1 is returned on any failure, which is logged.
            int repID = -1;
            // A report not yet stored carries whatever ReportID it was built with; when no row
            // matches, it is simply inserted.
            string strSQL = "SELECT * FROM Reports WHERE ReportID = " + rept.ReportID + ";";
            using (SqlCeDataAdapter myAdapter = GetReportsAdapter(strSQL))
            {
                DataTable table = new DataTable();
                try
                {
                    // Opened only when closed, since AddReportAnnotation closes the connection on
                    // each call made below.
                    if (Connection.State == ConnectionState.Closed)
                        Connection.Open();
                    myAdapter.Fill(table);
                    if (table.Rows.Count >= 1)
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            // With Overwrite, the first match is deleted and the deletion written
                            // before the insert; without it, the throw is caught below and the
                            // report is not written.
                            if (Overwrite)
                            {
                                dr.Delete(); myAdapter.Update(table);
                                break;
                            }
                            throw new DataException("Report already exists");
                        }
                    }

                    // The report is inserted as a new row, so even an overwritten report gets a
                    // fresh ReportID from GetLastID.
                    DataRow resRow = table.NewRow();
                    rept.fillDataRow(resRow);
                    table.Rows.Add(resRow);
                    myAdapter.Update(table);

                    //Update the ID, because we need it for the plots:
                    rept.ReportID = GetLastID();

                    table = new DataTable();
                    // Each plot is pointed at the new ReportID before AddPlot, so AddPlot's lookup
                    // by PlotID and ReportID finds no old row and inserts the plot. AddPlot throws
                    // on failure, which ends this method with -1 and leaves the rows written so
                    // far in place.
                    foreach (Plot plt in rept.Plots)
                    {
                        plt.ReportID = rept.ReportID;
                        plt.PlotID = AddPlot(plt, Overwrite);
                    }

                    // Annotations are added after the plots; each call to AddReportAnnotation
                    // closes the Connection at its end.
                    foreach (Annotation anno in rept.Annotations)
                    {
                        anno.ParentID = rept.ReportID;
                        anno.AnnotationID = AddReportAnnotation(anno);
                    }
                    // Set last, so -1 is returned if any plot or annotation step threw.
                    repID = rept.ReportID;
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            Connection.Close();
            return repID;
        }

        /// <summary>
        /// Get a particular Report from the database
        /// </summary>
        /// <param name="reportID">The reportID for the desired report</param>
        public Report GetReport(int reportID)
        {
            Report report = null;
            DataTable reportsTable = new DataTable();
            // reportID is an int, so only a number enters the SQL text.
            string strSQL = "SELECT * FROM Reports WHERE ReportID=" + reportID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Reports");
                try
                {
                    myAdapter.Fill(reportsTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }

            // Empty when the ID is unknown or the query failed, and null is returned then.
            if (reportsTable.Rows.Count > 0)
            {
                report = new Report();
                DigiDbExtensions.ParseDataRow(report, reportsTable.Rows[0]);
                // Plots come with their zones, annotations and survey selections through GetPlots.
                report.Annotations = GetReportAnnotations(report.ReportID);
                report.Plots = GetPlots(report.ReportID);
                //Check if it's a template before requesting instrument:
                if(!report.isTemplate)
                    report.setInclinometer(GetInclinometer(report.InstID));
                
            }
            return report;
        }

        /// <summary>
        /// THis function will get both reports and templates (if wanted) from the database
        /// </summary>
        /// <param name="InclinometerID">Which Installation/Inclinometer to retrieve repoerts.....</param>
        /// <param name="IncludeTemplates">flag if Report Templates should also be requested</param>
        /// <returns>List of reports for which the software has data</returns>
        public List<Report> GetReports(int InclinometerID, bool IncludeTemplates=false)
        {
            Inclinometer myInst = null; //to keep the current Inclinometer for templates
            List<Report> retList = new List<Report>();
            // With IncludeTemplates the query also returns every template, whatever its InstID.
            DataTable reportsTable = GetReportsTable(InclinometerID, IncludeTemplates);

            if (IncludeTemplates)   // Need this to set scales for templates
                myInst = GetInclinometer(InclinometerID);
            // Only templates receive myInst. Non-template reports get no inclinometer set here,
            // and myInst is fetched only when templates can appear in the table.
            foreach (DataRow row in reportsTable.Rows)
            {
                Report rp = new Report();
                DigiDbExtensions.ParseDataRow(rp, row);
                // Each report costs further queries for its annotations and plots.
                rp.Annotations = GetReportAnnotations(rp.ReportID);
                rp.Plots = GetPlots(rp.ReportID);
                //Check if it's a template before requesting instrument:
                if(rp.isTemplate)
                    rp.setInclinometer(myInst);
                
                retList.Add(rp);
            }
            return retList;
        }

        /// <summary>
        /// Retrieves all reports from the Database for the given InclinometerID
        /// </summary>
        /// <param name="InclinometerID">The InstID for associated records</param>
        /// <param name="IncludeTemplates">Flag for whether or not to include Report templates</param>
        /// <returns>A DataTable of Reports, optionally IncludingTemplates</returns>
        public DataTable GetReportsTable(int InclinometerID, bool IncludeTemplates=false)
        {
            DataTable retTable = new DataTable();
            // For InclinometerID 7 the filter reads "InstID=7 OR IsTemplate= 1" with templates and
            // "InstID=7 AND IsTemplate= 0" without; both are sorted by ReportName.
            string strSQL = "SELECT * FROM Reports"
                + " WHERE " + "InstID=" + InclinometerID
                + (IncludeTemplates ? " OR IsTemplate= 1" : " AND IsTemplate= 0")
                + " ORDER BY ReportName";
            
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Reports");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        /// <summary>
        /// Adds a new annotation to the database, for a Report or a plot
        /// </summary>
        /// <param name="anno">Annotation to add into the database</param>
        /// <param name="Overwrite">flag to overwrite existing record if found</param>
        public int AddReportAnnotation(Annotation anno, bool Overwrite = true)
        {
            int annoID = -1;
            // Matched by AnnotationID only, not by ParentID.
            string strSQL = "SELECT * FROM ReportAnnotations WHERE AnnotationID = " + anno.AnnotationID + ";";
            using (SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL))
            {
                DataTable table = new DataTable();
                try
                {
                    myAdapter.Fill(table);
                    if (table.Rows.Count >= 1)
                    {
                        // With Overwrite, every matching row is deleted and the deletion written
                        // before the new row is inserted; without it, the throw is caught below
                        // and -1 returned.
                        if (Overwrite)
                        {
                            foreach (DataRow dr in table.Rows)
                            {
                                dr.Delete();
                            }
                            myAdapter.Update(table);
                        }
                        else
                        {
                            throw new DataException("Annotation already exists");
                        }
                    }

                    // The annotation goes in as a new row, so it gets a new AnnotationID from
                    // GetLastID.
                    DataRow resRow = table.NewRow();
                    anno.fillDataRow(resRow);
                    table.Rows.Add(resRow);
                    myAdapter.Update(table);
                    anno.AnnotationID = GetLastID();
                    annoID = anno.AnnotationID;
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            // The Connection is closed here whether or not this method opened it; AddReport and
            // AddPlot reopen it when they find it closed.
            Connection.Close();
            return annoID;
        }

        /// <summary>
        /// Gets the annotations from the database for a given Report
        /// </summary>
        /// <param name="ReportID">The report whose annotations to return</param>
        public List<Annotation> GetReportAnnotations(int ReportID)
        {
            List<Annotation> res = new List<Annotation>();
            // Rows are those whose ParentID equals ReportID; their order is whatever the database
            // returns, since the query has no ORDER BY.
            DataTable resTable = GetReportAnnotationTable(ReportID);
            if (resTable.Rows.Count > 0)
            {
                foreach (DataRow dr in resTable.Rows)
                {
                    Annotation anno = new Annotation();
                    DigiDbExtensions.parseDataRow(anno, dr);
                    res.Add(anno);
                }
            }
            return res;
        }

        /// <summary>
        /// Retrieves the table of report annotations from the database for the given report
        /// </summary>
        /// <param name="ReportID">The report whose annotations to return</param>
        public DataTable GetReportAnnotationTable(int ReportID)
        {
            DataTable retTable = new DataTable();
            string strSQL = "SELECT * FROM ReportAnnotations WHERE ParentID=" + ReportID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "ReportAnnotations");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        /// <summary>
        /// Add a  plot to the database
        /// </summary>
        /// <param name="plot">The plot to add</param>
        /// <param name="Overwrite">flag to overwrite existing record if found</param>
        public int AddPlot(Plot plot, bool Overwrite = true)
        {
            int plotID = -1;
            // Matched on both PlotID and ReportID.
            string strSQL = "SELECT * FROM Plots WHERE PlotID = " + plot.PlotID + " AND ReportID = " + plot.ReportID + ";";
            // Disposed in finally instead of by a using block; the effect is the same.
            SqlCeDataAdapter myAdapter = GetPlotsAdapter(strSQL);
            try
            {
                DataTable table = new DataTable();
                // Reopened when an earlier call, such as AddReportAnnotation, has closed it.
                if (Connection.State == ConnectionState.Closed)
                    Connection.Open();

                myAdapter.Fill(table);
                if (table.Rows.Count >= 1)
                {
                    // Same overwrite rule as the annotation and zone helpers: delete all matches
                    // and write the deletion, or throw when Overwrite is false.
                    if (Overwrite)
                    {
                        foreach (DataRow dr in table.Rows)
                        {
                            dr.Delete();
                        }
                        myAdapter.Update(table);
                    }
                    else
                    {
                        throw new DataException("Plot already exists");
                    }

                }

                DataRow resRow = table.NewRow();
                plot.fillDataRow(resRow);
                table.Rows.Add(resRow);
                // Followed by GetLastID, so the new PlotID is known before any child row is
                // written.
                myAdapter.Update(table);

                //Update the ID, because we need it for the annotations and zones:
                plot.PlotID = GetLastID();

                // Annotations and zones receive the new PlotID before being inserted; their own
                // Overwrite stays at the default.
                foreach (Annotation anno in plot.Annotations)
                {
                    anno.ParentID = plot.PlotID;
                    anno.AnnotationID = AddPlotAnnotation(anno);
                }

                foreach (Zone zone in plot.Zones)
                {
                    zone.PlotID = plot.PlotID;
                    zone.ZoneID = AddPlotZone(zone);
                }

                // Survey selections are stored after the PlotID is known, since each selection row
                // carries it.
                AddPlotSurveySelections(plot);

                plotID = plot.PlotID;
            }
            catch (Exception e)
            {
                // Unlike the other add methods, this one wraps any failure, including the "already
                // exists" case, in a DataException and throws it.
                string msg = "SolnoVikbase.AddPlot(): Error saving Plot to database.";
                throw new DataException(msg, e);
            }
            finally
            {
                if (myAdapter != null)
                    myAdapter.Dispose();
            }
            return plotID;
        }

        /// <summary>
        /// Get the plots of a report from the database
        /// </summary>
        /// <param name="ReportID">The ReportID for the desired report</param>
        public List<Plot> GetPlots(int ReportID)
        {
            List<Plot> plots = new List<Plot>();
            DataTable plotTable = GetPlotsTable(ReportID);

            if (plotTable.Rows.Count > 0)
            {
                for (int n = 0; n < plotTable.Rows.Count; n++)
                {
                    DataRow row = plotTable.Rows[n];
                    Plot plot = new Plot();
                    // Each plot is completed with zones, annotations and survey selections, three
                    // more queries per plot.
                    DigiDbExtensions.parseDataRow(plot, row);
                    plot.Zones = GetPlotZones(plot.PlotID);
                    plot.Annotations = GetPlotAnnotations(plot.PlotID);
                    // GetPlotSurveySelections fills AlwaysInclude and AlwaysExclude on the plot
                    // object itself.
                    GetPlotSurveySelections(plot);
                    plots.Add(plot);
                }
            }
            return plots;
        }

        /// <summary>
        /// This function gets all plots for a given report identifier
        /// </summary>
        /// <param name="ReportID">The unique database identifier for the report to query</param>
        public DataTable GetPlotsTable(int ReportID)
        {
            DataTable retTable = new DataTable();
            // No ORDER BY, so plots come in whatever order the database returns.
            string strSQL = "SELECT * FROM Plots WHERE ReportID=" + ReportID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "Plots");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        /// <summary>
        /// Adds a plot zone to the database
        /// </summary>
        /// <param name="zone">The zone to add</param>
        /// <param name="Overwrite">flag to overwrite existing record if found</param>
        public int AddPlotZone(Zone zone, bool Overwrite = true)
        {
            int zoneID = -1;
            // Matched by ZoneID only. A zone is inserted as a new row, so it gets a new ZoneID;
            // errors are logged and -1 returned.
            string strSQL = "SELECT * FROM PlotZones WHERE ZoneID = " + zone.ZoneID + ";";
            using (SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL))
            {
                DataTable table = new DataTable();
                try
                {
                    myAdapter.Fill(table);
                    if (table.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow dr in table.Rows)
                            {
                                dr.Delete();
                            }
                            myAdapter.Update(table);
                        }
                        else
                        {
                            throw new DataException("Zone already exists");
                        }
                    }

                    DataRow resRow = table.NewRow();
                    zone.fillDataRow(resRow);
                    table.Rows.Add(resRow);
                    myAdapter.Update(table);

                    zone.ZoneID = GetLastID();
                    zoneID = zone.ZoneID;
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            return zoneID;
        }

        /// <summary>
        /// Gets all zones of the given plot
        /// </summary>
        /// <param name="PlotID">Integer identifier of the plot whose zones to return</param>
        public List<Zone> GetPlotZones(int PlotID)
        {
            List<Zone> res = new List<Zone>();
            DataTable resTable = GetPlotZoneTable(PlotID);
            if (resTable.Rows.Count > 0)
            {
                foreach (DataRow dr in resTable.Rows)
                {
                    Zone zone = new Zone();
                    DigiDbExtensions.parseDataRow(zone, dr);
                    res.Add(zone);
                }
            }
            return res;
        }

        /// <summary>
        /// Gets the table of zones of the given plot
        /// </summary>
        /// <param name="PlotID">Integer identifier of the plot whose zones to return</param>
        public DataTable GetPlotZoneTable(int PlotID)
        {
            DataTable retTable = new DataTable();
            // Zones come sorted by the Zone column.
            string strSQL = "SELECT * FROM PlotZones WHERE PlotID=" + PlotID + " ORDER BY Zone";
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "PlotZones");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        /// <summary>
        /// Adds a plot annotation to the database
        /// </summary>
        /// <param name="anno">The annotation to add</param>
        /// <param name="Overwrite">flag to overwrite existing record if found</param>
        public int AddPlotAnnotation(Annotation anno, bool Overwrite = true)
        {
            int annoID = -1;
            // Same pattern as AddReportAnnotation, against PlotAnnotations, except that this
            // method leaves the Connection open.
            string strSQL = "SELECT * FROM PlotAnnotations WHERE AnnotationID = " + anno.AnnotationID + ";";
            using (SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL))
            {
                DataTable table = new DataTable();
                try
                {
                    myAdapter.Fill(table);
                    if (table.Rows.Count >= 1)
                    {
                        if (Overwrite)
                        {
                            foreach (DataRow dr in table.Rows)
                            {
                                dr.Delete();
                            }
                            myAdapter.Update(table);
                        }
                        else
                        {
                            throw new DataException("Plot Annotation already exists");
                        }
                    }

                    DataRow resRow = table.NewRow();
                    anno.fillDataRow(resRow);
                    table.Rows.Add(resRow);
                    myAdapter.Update(table);
                    anno.AnnotationID = GetLastID();
                    annoID = anno.AnnotationID;
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            return annoID;
        }

        /// <summary>
        /// Gets the annotations of the given plot
        /// </summary>
        /// <param name="PlotID">The plot whose annotations to return</param>
        public List<Annotation> GetPlotAnnotations(int PlotID)
        {
            List<Annotation> res = new List<Annotation>();
            DataTable resTable = GetPlotAnnotationTable(PlotID);
            if (resTable.Rows.Count > 0)
            {
                foreach (DataRow dr in resTable.Rows)
                {
                    Annotation anno = new Annotation();
                    DigiDbExtensions.parseDataRow(anno, dr);
                    res.Add(anno);
                }
            }
            return res;
        }

        /// <summary>
        /// Gets the table of annotations of the given plot
        /// </summary>
        /// <param name="PlotID">The plot whose annotations to return</param>
        public DataTable GetPlotAnnotationTable(int PlotID)
        {
            DataTable retTable = new DataTable();
            // ParentID here holds a PlotID, while in ReportAnnotations it holds a ReportID.
            string strSQL = "SELECT * FROM PlotAnnotations WHERE ParentID=" + PlotID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "PlotAnnotations");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        /// <summary>
        /// Replaces the stored survey selections of the given plot
        /// </summary>
        /// <param name="plot">The plot whose selections to store</param>
        public bool AddPlotSurveySelections(Plot plot)
        {
            bool retVal = false;

            DataTable surveySelectionTable = new DataTable();

            // The plot's current rows are loaded so they can be marked for deletion.
            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + plot.PlotID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "PlotSurveySelections");
                try
                {
                    myAdapter.Fill(surveySelectionTable);
                    // Every stored row is marked deleted, so the plot's lists fully replace what
                    // was stored: stored (3, included), with AlwaysInclude [5] and AlwaysExclude
                    // [3], ends as rows (5, true) and (3, false).
                    foreach (DataRow dr in surveySelectionTable.Rows)
                        dr.Delete();

                    foreach (int id in plot.AlwaysInclude)
                    {
                        DataRow row = surveySelectionTable.NewRow();
                        row["PlotID"] = plot.PlotID;
                        row["SurveyID"] = id;
                        row["Included"] = true;
                        surveySelectionTable.Rows.Add(row);
                    }
                    // An ID present in both lists produces two rows, one with each flag.
                    foreach (int id in plot.AlwaysExclude)
                    {
                        DataRow row = surveySelectionTable.NewRow();
                        row["PlotID"] = plot.PlotID;
                        row["SurveyID"] = id;
                        row["Included"] = false;
                        surveySelectionTable.Rows.Add(row);
                    }

                    // UpdateTable writes the deletions and insertions together; only DbException
                    // is caught.
                    retVal = UpdateTable(surveySelectionTable);
                }
                catch (DbException e) { StatusLog.addToStatusLog(e); }
            }
            return retVal;
        }


        /// <summary>
        /// Loads the stored survey selections into the given plot
        /// </summary>
        /// <param name="plot">The plot whose selections to load</param>
        public bool GetPlotSurveySelections(Plot plot)
        {
            bool retVal = false;
            DataTable surveySelectionTable = new DataTable();

            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + plot.PlotID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "PlotSurveySelections");
                // Both lists are replaced with new empty ones before reading, so a failed query
                // leaves the plot with empty selections.
                plot.AlwaysExclude = new List<int>();
                plot.AlwaysInclude = new List<int>();
                try
                {
                    myAdapter.Fill(surveySelectionTable);
                    foreach (DataRow row in surveySelectionTable.Rows)
                    {
                        // Field<bool> needs a non-null bit in Included; each row goes to one of
                        // the two lists.
                        if (row.Field<bool>("Included"))
                            plot.AlwaysInclude.Add(row.Field<int>("SurveyID"));
                        else
                            plot.AlwaysExclude.Add(row.Field<int>("SurveyID"));
                    }
                    retVal = true;
                }
                catch (DbException e) { StatusLog.addToStatusLog(e); }
            }
            return retVal;
         }

         /// <summary>
         /// Gets the table of SurveySelections for the given Plot
         /// </summary>
         /// <param name="PlotID">Plot selector</param>
        public DataTable GetPlotSurveySelectionTable(int PlotID)
        {
            DataTable retTable = new DataTable();
            // Raw selection rows for one plot, without the split into include and exclude lists.
            string strSQL = "SELECT * FROM PlotSurveySelections WHERE PlotID=" + PlotID;
            SqlCeDataAdapter myAdapter = MyDb.GetAdapter(strSQL);
            if (myAdapter != null)
            {
                myAdapter.TableMappings.Add("Table", "PlotSurveySelections");
                try
                {
                    myAdapter.Fill(retTable);
                }
                catch (DbException e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            return retTable;
        }

        #endregion

        #region "Arbitrary Table use functions"
        /// <summary>
        /// Runs the given query and returns the first result table
        /// </summary>
        /// <param name="query">Sql query string</param>
        public DataTable GetTable(string query)
        {
            DataTable results = new DataTable();
            DataSet set = new DataSet();
            // The query runs as given; escaping any spliced values is up to the caller.
            DataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                try
                {
                    myAdapter.Fill(set);
                    // Only the first result table is returned, and only when it has rows;
                    // otherwise the result is a new DataTable with no columns, so an empty result
                    // carries no schema.
                    if (set.Tables[0].Rows.Count > 0)
                        results = set.Tables[0];
                }
                catch (DbException e) { StatusLog.addToStatusLog(e); }
            }
            return results;
        }

        /// <summary>
        /// Writes the changes of the given table back to the database table of the same name
        /// </summary>
        /// <param name="dTable">The table to write</param>
        public bool UpdateTable(DataTable dTable)
        {
            bool success = false;
            DataSet set = new DataSet();
            // The database table written to is named by dTable.TableName, so the table must carry
            // the name of a real table.
            string query = "SELECT * FROM " + dTable.TableName;
            // A DataTable can belong to only one DataSet, so a table already held by another
            // DataSet makes this Add throw; the Remove at the end frees the table for later use.
            set.Tables.Add(dTable);

            DataAdapter myAdapter = MyDb.GetAdapter(query);
            if (myAdapter != null)
            {
                // The "Table" mapping points Update at dTable inside the set.
                myAdapter.TableMappings.Add("Table", dTable.TableName);
                try
                {
                    // Update sends the added, modified and deleted rows of dTable; rows marked
                    // deleted are removed from the table once written.
                    myAdapter.Update(set);
                    success = true;
                }
                catch (DbException e) { StatusLog.addToStatusLog(e); }
            }
            // Reached after success or a DbException, so on those paths the table leaves the
            // temporary set.
            set.Tables.Remove(dTable);
            return success;
        }

        #endregion
    }

}
