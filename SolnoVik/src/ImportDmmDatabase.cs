/*
 * Copies an older database read through SolnoVikbaseV1 into a SolnoVikbase, showing progress in a
 * ProgressDialog. ImportDMMDb walks the old installation table row by row. Each row becomes an
 * Inclinometer, which may be overridden from the SyviRix table and is then filled with surveys;
 * each survey can in turn be overridden from SyviRix and is filled with depth records. The
 * installation is saved with AddInclinometerWithData, and its report layouts and, for InSite
 * sources, its boring log layers follow. After the loop, one more report pass handles display
 * layouts that are not tied to an installation. A failing row is logged to StatusLog and the loop
 * goes on to the next one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SolnoVik;
using BelteVio;

namespace SolnoVik
{
    /// <summary>
    /// Copies installations, surveys, boring log layers and report layouts from an older database
    /// into a SolnoVikbase. Errors are logged per item so one bad row does not stop the import.
    /// </summary>
    public class ImportDmmDatabase
    {
        /// <summary>
        /// Opens the target by name and hands off to the overload that takes a SolnoVikbase.
        /// isInSiteDB stays false, so survey readings come from the short-integer columns and no
        /// InSite boring logs are copied.
        /// </summary>
        public static int ImportDMMDb(String OldDatabaseName, String NewDatabaseName)
        {
            SolnoVikbase newDB = new SolnoVikbase(NewDatabaseName);
            return ImportDMMDb(OldDatabaseName, newDB);
        }

        /// <summary>
        /// Builds the new file name by replacing everything from the last dot onward with ".dpw",
        /// so "old.db" becomes "old.dpw". A name with no dot makes LastIndexOf return -1, and
        /// Substring then throws. Returns 0 when CreateNewDB reports failure; otherwise returns the
        /// installation count from the import.
        /// </summary>
        public static int ConvertDMMDb(String OldDatabaseName)
        {
            int retVal = 0;
            String newName = OldDatabaseName.Substring(0, OldDatabaseName.LastIndexOf('.')) + ".dpw";
            if (SolnoVikbase.CreateNewDB(newName))
            {
                retVal = ImportDMMDb(OldDatabaseName, newName);
            }
            return retVal;
        }
        /// <summary>
        /// Returns the number of installation rows that got through the field copy and reached
        /// ret++. A row still counts if its surveys, reports or save fail later, and counting stops
        /// at an abort. NewDB is opened here if needed and closed at the end, so a caller that
        /// passes its own instance gets it back closed.
        /// </summary>
        public static int ImportDMMDb(String OldDatabaseName, SolnoVikbase NewDB, 
            bool isInSiteDB = false)
        {
            int ret = 0;
            SolnoVikbaseV1 oldDB = new SolnoVikbaseV1(OldDatabaseName);

            // The same row count is kept twice: nRows bounds the loop and NumInc goes into the
            // progress message.
            DataTable dt = oldDB.GetInclinometerTable();
            int nRows = dt.Rows.Count;
            DataRow theRow = null;
            Inclinometer theInc = null;
            int NumInc = dt.Rows.Count;

            int NumSurveys = 0;
            int nTotalSurveys = 0;
            int instSurveyCount = 0;

            //pop up the progress dialog.
            ProgressDialog theProgress = new ProgressDialog();
            theProgress.Show();

            //get the number of surveys
            NumSurveys = oldDB.GetSurveyTable().Rows.Count;


            theProgress.AddMessage("Importing " + NumInc.ToString()
                  + @" Installations and " + NumSurveys.ToString() + " Surveys.");
            // The new database is opened once before the loop, if it is not already open, and
            // closed once after the last report pass.
            if (NewDB.isOpen == false) NewDB.Connection.Open();
            for (int i = 0; i < nRows; i++)
            {
                try
                {
                    theRow = dt.Rows[i];

                    // A fresh Inclinometer is made for every row. It is set back to null at the
                    // end of the iteration so a failed row's object is not carried into the next
                    // one.
                    theInc = new Inclinometer();
                    theProgress.AddMessage("\nSite: " + theRow["Site"].ToString()
                        + ": Installation: " + theRow["Inst"]?.ToString());
                    theInc.Site = theRow["Site"].ToString().Trim();
                    theInc.InclinometerName = theRow["Inst"].ToString().Trim();
                    theInc.Description = theRow["Desc"].ToString().Trim();
                    // A0Dir is cut to its first three characters before parsing, so "270 deg"
                    // gives 270. When those three characters are not an integer, as in "N45",
                    // A0Dir stays 0 because the TryParse result is not checked.
                    int A0Dir = 0;
                    String a0Txt = theRow["A0Dir"].ToString();
                    if (a0Txt.Length > 3) a0Txt = a0Txt.Substring(0, 3);
                    Int32.TryParse(a0Txt, out A0Dir);
                    theInc.A0Dir = (Int16)A0Dir;
                    // Field<float> throws on DBNull or on a column of another type. The whole
                    // installation then goes to the catch below and is not imported.
                    theInc.DepthBottom = theRow.Field<float>("Deep");
                    theInc.DepthTop = theRow.Field<float>("Shallow");
                    theInc.DepthInterval = theRow.Field<float>("Interval");

                    // A null Orientation counts as 0. The Int16 cast truncates toward zero, so
                    // 12.7 becomes 12 and -3.9 becomes -3.
                    double tmpDbl = (System.DBNull.Value == theRow["Orientation"]) ? 0.0
                        : theRow.Field<double>("Orientation");
                    theInc.OrientationCorrection = (Int16)tmpDbl;

                    // The stored depth offset is DepthOffset plus Stickup when Stickup is present.
                    // For example, DepthOffset 1.5 and Stickup 2 give 3.5. A null DepthOffset
                    // counts as 0, so Stickup 2 alone gives 2.
                    tmpDbl = (System.DBNull.Value == theRow["DepthOffset"]) 
                        ? 0.0 : theRow.Field<double>("DepthOffset");
                    theInc.DepthOffset = (System.DBNull.Value == theRow["Stickup"]) 
                            ? tmpDbl : tmpDbl + theRow.Field<Int16>("Stickup");
                    
                    tmpDbl = (System.DBNull.Value == theRow["ElevationOffset"]) 
                             ? 0.0 : theRow.Field<double>("ElevationOffset");
                    theInc.Elevation = tmpDbl;

                    // The test is a case-sensitive Contains. Any CableUnits text holding "English"
                    // selects feet, and all other text, including an empty value from DBNull,
                    // selects meters.
                    if (theRow["CableUnits"].ToString().Contains("English"))
                    {
                        theInc.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                    }
                    else
                    {
                        theInc.DepthUnits = Inclinometer.MeasurementUnits.Meters;
                    }

                    // When InstrConstant is null, the Inclinometer keeps its own default constant.
                    if (System.DBNull.Value != theRow["InstrConstant"])
                    {
                        theInc.InstrumentConstant = theRow.Field<Int16>("InstrConstant");
                    }

                    ret++;
                    
                    // This old installation key selects the SyviRix row, the surveys and the
                    // report layouts in the old database. The Int32 value widens to long.
                    long InstPointer = theRow.Field<Int32>("InstID");
                    // When a SyviRix row exists, its elevation, orientation and depth offset
                    // replace the values set above, including the stickup-adjusted offset. If one
                    // of those columns is null, the fields assigned before it keep the new values
                    // and the rest keep the old ones.
                    theInc = ImportSyviRixInstallationData(oldDB, InstPointer, theInc);
                    // Surveys are appended to theInc.Surveys and the list's count comes back. The
                    // depth records are loaded before the save below, so they go in with the
                    // installation.
                    instSurveyCount = ImportDmmDBSurveys(oldDB, InstPointer, theInc, isInSiteDB);
                    // AddSurvey gives each survey the next set number of the new database; the
                    // reports name the old database's sets, so the surveys keep those until then.
                    int[] oldSets = theInc.Surveys.Select(s => s.Rdg_Set).ToArray();
                    // The reports and boring log layers imported below read theInc.InstID and the
                    // survey IDs, so they run only after this save.
                    NewDB.AddInclinometerWithData(theInc);
                    // Set numbers are restored by position, so each one lands on the right survey
                    // only while the save leaves the Surveys list in the same order and length.
                    for (int s = 0; s < oldSets.Length; s++) theInc.Surveys[s].Rdg_Set = oldSets[s];

                    nTotalSurveys += instSurveyCount;
                    // Multiplying before dividing keeps the integer result from collapsing: 30 of
                    // 120 surveys gives 3000 / 120 = 25, while 30 / 120 * 100 would give 0. The
                    // guard skips the update when the old survey table is empty.
                    if (NumSurveys > 0) theProgress.ProgressPercent = (100 * nTotalSurveys) / NumSurveys;
                    theProgress.AddMessage(": " + instSurveyCount.ToString() + " Surveys\n");
                    // Abort is checked after the installation is saved but before its reports. An
                    // aborted installation therefore keeps its surveys but gets no reports or
                    // boring log, and the loop ends.
                    if (theProgress.Abort) break;
                    ImportDmmDBReports(oldDB, InstPointer, NewDB, theInc);
                    if (isInSiteDB) ImportInSiteBHLog(oldDB, NewDB, theInc);
                }
                catch (Exception e2)
                {
                    // Any exception skips the rest of this installation. If it comes before
                    // AddInclinometerWithData, nothing of the installation reaches the new
                    // database.
                    StatusLog.addToStatusLog(e2);
                }
                theInc = null;
            }
            // The last pass uses pointer -1. When theInc is null, the report query selects
            // non-template layouts of display type 'T', and they are stored as templates with no
            // installation.
            ImportDmmDBReports(oldDB, -1, NewDB, theInc);


            //clean up
            NewDB.CloseDb();
            NewDB = null;
            oldDB.CloseDb();
            oldDB = null;
            theProgress.Close();
            // The logged count is ret, the same value returned to the caller.
            StatusLog.addToStatusLog("Imported " + ret.ToString() + " Installations",
                StatusLog.LogLevel.INFO);
            return ret;
        }
        /// <summary>
        /// Overrides placement values from the SyviRix table when a row exists. Errors are only
        /// logged.
        /// </summary>
        private static Inclinometer ImportSyviRixInstallationData(SolnoVikbaseV1 OldDB,
            long InstID, Inclinometer Inc)
        {
            // Only the first matching row is read. The same Inc object is returned, so the
            // caller's assignment keeps its reference.
            DataRow row = null;
            try
            {
                DataTable table = OldDB.GetSyviRixInstallationTable(InstID);
                if (table.Rows.Count > 0)
                {
                    row = table.Rows[0];
                    Inc.Elevation = row.Field<Double>("ElevationOffset");
                    Inc.OrientationCorrection = (Int16)row.Field<Double>("Orientation");
                    Inc.DepthOffset = row.Field<Double>("DepthOffset");
                }
            }
            catch (Exception e)
            {
               StatusLog.addToStatusLog(e);
            }
            return Inc;
        }

        /// <summary>
        /// Appends one Survey for each row of the installation's survey table to inst.Surveys and
        /// returns the list's total count. A failing row is logged together with every column
        /// value, and the next row is tried. The set number read here stays on the survey so that
        /// later lookups by set can find it.
        /// </summary>
        private static int ImportDmmDBSurveys(SolnoVikbaseV1 OldDB, long pointer, Inclinometer inst,
            bool isInSiteDB = false)
        {
            DataRow row = null;
            Double tmpDbl;
            Survey survey = null;
            string tmpStr = "";
            int inConstant;

            // Site and installation name are each padded to six characters, so site "AB" and name
            // "I1" give "AB    :I1    ". Longer values are not cut. The key is compared with the
            // fixed-width text in Ref1, and quotes are doubled for the SQL literal.
            string deviceID = inst.Site.PadRight(6) + ":"
                              + inst.InclinometerName.PadRight(6);
            //get the instrument constants table from the data base
            DataTable tmpConstants = null;
            // Setting rows are fetched only for InSite sources. tmpConstants stays null otherwise,
            // and the lookup that uses it runs under the same flag.
            if (isInSiteDB)
            {
                tmpConstants =
                    OldDB.GetDataTable("SELECT * from Setting WHERE Ref0='InstrConstant' AND Ref1 = '" +
                                                deviceID.Replace("'", "''") + "'");
            }

            DataTable dt = OldDB.GetSurveyTable(pointer);
            int nRows = dt.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                try
                {
                    row = dt.Rows[i];
                    survey = new Survey(inst);
                    // Rdg_Set keeps the old set number, which the SyviRix lookup, the depth-record
                    // query and report matching all use.
                    survey.Rdg_Set = row.Field<Int32>("Rdg_Set");

                    // Date and time are stored in separate fields. Only the time's hours, minutes
                    // and seconds are added to the date, so a date at midnight plus a time read as
                    // 14:25:10 gives that day at 14:25:10, and milliseconds are dropped. Text that
                    // DateTime.Parse cannot read throws and skips the survey.
                    DateTime readDate = DateTime.Parse(row["Date_Read"].ToString());
                    DateTime readTime = DateTime.Parse(row["Time_Read"].ToString());
                    readDate = readDate.Add(new TimeSpan(readTime.Hour, readTime.Minute, readTime.Second));
                    survey.SurveyDateTime = readDate;
                    survey.SensorSN = row["Actl_Sens"].ToString();
                    survey.Rot_Corr_A = row.Field<double>("Rot_Corr_A");
                    survey.Rot_Corr_B = row.Field<double>("Rot_Corr_B");
                    survey.Offset_A = row.Field<double>("Offset_A");
                    survey.Offset_B = row.Field<double>("Offset_B");
                    survey.Actl_Cnst = row.Field<Int16>("Actl_Cnst");
                    //InSite systems did not initially import the instrument constant 
                    //correctly when no calibration constant was specified.
                    //It appears that they just blindly imported what was there.
                    //We have to look for the constant, and if it exists we should use it.
                    if (isInSiteDB == true && survey.Actl_Cnst == -32767)
                    {
                        // 50000 stays as the constant when no Setting row matches or its Value is
                        // not an integer.
                        survey.Actl_Cnst = 50000;
                        //let's see if this survey has an instrument constant
                        string tmpDateTime = survey.SurveyDateTime.ToString("yyyy-MM-dd HH:mm:ss");
                        if (isInSiteDB == true)
                        {
                            DataRow[] r = tmpConstants.Select("Ref2= '" + tmpDateTime + "'");
                            if (r.Length > 0)
                            {
                                tmpStr = (r[0].Field<string>("Value"));
                                if (Int32.TryParse(tmpStr, out inConstant))
                                {
                                    survey.Actl_Cnst = inConstant;
                                }
                            }
                        }
                    }

                  
                    // A null Operator becomes empty, and longer text is cut to 12 characters, so
                    // "ABCDEFGHIJKLMNO" becomes "ABCDEFGHIJKL". The sensor serial below follows
                    // the same rule and replaces the value set earlier.
                    tmpStr = row.Field<string>("Operator");
                    if (tmpStr == null) tmpStr = "";
                    if (tmpStr.Length > 12) tmpStr = tmpStr.Substring(0, 12);
                    survey.Operator = tmpStr;
                    
                    tmpStr = row.Field<string>("Actl_Sens");
                    if (tmpStr == null) tmpStr = "";
                    if (tmpStr.Length > 12) tmpStr = tmpStr.Substring(0, 12);
                    survey.SensorSN = tmpStr;

                    // Spiral and Full_Set are cast straight to bool, so a DBNull throws and the
                    // survey is skipped. A full set gives 4 passes for spiral surveys and 2 for
                    // inclinometer surveys; otherwise a survey has 1 pass.
                    if ((bool) (row["Spiral"]) == true)
                    {
                        survey.SurveyType = Survey.SensorType.Spiral;
                        survey.NumPasses = (Int16) ((bool) (row["Full_Set"]) == true ? 4 : 1);
                    }
                    else
                    {
                        survey.SurveyType = Survey.SensorType.Inclinometer;
                        survey.NumPasses = (Int16) ((bool) (row["Full_Set"]) == true ? 2 : 1);
                    }

                    survey.Num_Depths = row.Field<Int16>("Num_Depths");

                    //set sensitivity
                    tmpDbl = (System.DBNull.Value == row["Sensitivity_A"]) ? 1.0 :
                        row.Field<double>("Sensitivity_A");
                    survey.Sensitivity_A = (0 == tmpDbl) ? 1 : tmpDbl;
                    tmpDbl = (System.DBNull.Value == row["Sensitivity_B"]) ? 1.0 :
                        row.Field<double>("Sensitivity_B");
                    survey.Sensitivity_B = (0 == tmpDbl) ? 1 : tmpDbl;
                    // SettlementCorrected is read with Field<bool>, which throws on DBNull, so a
                    // null there drops the survey.
                    survey.SettlementCorrected = row.Field<bool>("SettlementCorrected");
                    if (row["ReplacedSurvey"] != DBNull.Value)
                    {
                        survey.ReplacesSurvey = row.Field<Int32>("ReplacedSurvey");
                    }
                    //try to match this with an existiting syvirix survey
                    survey = ImportSyviRixDBSurvey(OldDB, pointer, survey);
                    //and fetch the data
                    if (isInSiteDB)
                    {
                        ImportInSiteDBSurveyData(OldDB, pointer, survey);
                    }
                    else
                    {
                        ImportDmmDBSurveyData(OldDB, pointer, survey);

                    }
                    // The survey is added only after all its fields and data are set, so a failure
                    // anywhere above leaves it out entirely. Failures in single depth records are
                    // caught inside the data loaders and do not drop the survey.
                    inst.Surveys.Add(survey);
                }
                catch (Exception e1)
                {
                    StatusLog.addToStatusLog(e1);
                    StringBuilder tmpStringBuilder = new StringBuilder("The data is: \n");
                    // Each value is appended with a leading ';', so a row holding 3 and "X" logs
                    // ";3;X".
                    foreach (object item in row.ItemArray)
                    {
                        if (item == null)
                        {
                            tmpStringBuilder.Append(";null");
                        }
                        else
                        {
                            tmpStringBuilder.Append(";" + item.ToString());
                        }
                    }
                    StatusLog.addToStatusLog(tmpStringBuilder.ToString());
                }
            }
            StatusLog.addToStatusLog("Imported " + inst.Surveys.Count.ToString()
                + " Surveys for installation: " + inst, StatusLog.LogLevel.INFO);
            return inst.Surveys.Count;
        }
        /// <summary>
        /// Copies the strata layers of this installation's saved graphs from the old database into
        /// the new boring log table and writes them with one UpdateTable call. It returns 0 without
        /// touching the new database when no layers match; otherwise it returns the log table's row
        /// count after the adds. A failing layer is logged with its values and skipped.
        /// </summary>
        private static int ImportInSiteBHLog(SolnoVikbaseV1 OldDB, SolnoVikbase NewDB, Inclinometer inst)
        {
            DataRow row = null;
            string tmpStr = "";
            int tmpInt;
            Color tmpColor = Color.Black;
            DataTable Log = null;

            //build an array of the system colors
            System.Type t = typeof(Color);
            // The static Color properties of System.Drawing.Color are collected by reflection, and
            // the old Colour code is used as an index into this array. An index at or past its end
            // falls back to black, and a negative index throws and skips the layer.
            Color[] systemColors = t.GetProperties()
                .Where(prop => prop.PropertyType == t)
                .Select(prop => (Color)prop.GetValue(null))
                .ToArray();


            // Layers are joined to their saved graphs, and layers with a DepthTo of zero are left
            // out. Site and name are padded to six characters as in the survey key, with quotes
            // doubled. Rows are ordered by graph and then depth, so layers from several graphs of
            // one installation are all imported in turn.
            string cmdTxt = "SELECT tblBH.GraphNo, tblBH.LayerNo, StrataName, DepthFrom, DepthTo, " +
                            "Pattern, Colour, tblSavedGraph.Site, tblSavedGraph.Inst from " +
                            "(tblBH inner join tblSavedGraph On tblSavedGraph.GraphNo = tblBH.GraphNo) WHERE DepthTo <> 0 AND " +
                            "Site='" + inst.Site.PadRight(6).Replace("'", "''") + "' AND Inst='" +
                            inst.InclinometerName.PadRight(6).Replace("'", "''") + "' " +
                            " ORDER BY tblBH.GraphNo, DepthFrom";

            DataTable oldLayers = OldDB.GetDataTable(cmdTxt);
            int nRows = oldLayers.Rows.Count;
            if (nRows == 0) return 0;

            // The table is keyed by the new InstID, so this call needs the installation to be
            // saved already, which the caller ensures.
            Log = NewDB.GetBoringLogTable(inst.InstID);
            for (int i = 0; i < nRows; i++)
            {
                try
                {
                    row = oldLayers.Rows[i];
                    // The new row is added to Log only after every field is set, so a failed layer
                    // leaves no partial row behind.
                    DataRow logRow = Log.NewRow();
                    logRow["InstID"] = inst.InstID;
                    
                    logRow["DepthTop"] = row.Field<float>("DepthFrom");
                    logRow["DepthBottom"] = row.Field<float>("DepthTo");
                    // StrataName is trimmed and cut to 64 characters for Description, and the
                    // Label below is taken from that same trimmed text.
                    tmpStr = row.Field<string>("StrataName").Trim();
                    if (tmpStr.Length > 64) tmpStr = tmpStr.Substring(0, 64);
                    logRow["Description"] = tmpStr;
                    // Label keeps the first 14 characters: "Silty clay with gravel" becomes "Silty
                    // clay wit".
                    if (tmpStr.Length > 14) tmpStr = tmpStr.Substring(0, 14);
                    logRow["Label"] = tmpStr;
                    logRow["SoilTypeCode"] = "NONE";
                    tmpInt = row.Field<Int16>("Colour");
                    tmpColor = Color.Black;
                    if (tmpInt < systemColors.Length)
                    {
                        tmpColor = (Color) systemColors.GetValue(tmpInt);
                    }
                    logRow["Color"] = tmpColor.ToArgb();
                    logRow["Pattern"] = row.Field<Int16>("Pattern");
                    Log.Rows.Add(logRow);
                }
                catch (Exception e1)
                {
                    StatusLog.addToStatusLog(e1);
                    StringBuilder tmpStringBuilder = new StringBuilder("The data is: \n");
                    foreach (object item in row.ItemArray)
                    {
                        if (item == null)
                        {
                            tmpStringBuilder.Append(";null");
                        }
                        else
                        {
                            tmpStringBuilder.Append(";" + item.ToString());
                        }
                    }
                    StatusLog.addToStatusLog(tmpStringBuilder.ToString());
                }
            }
            // All new layers are written in this one UpdateTable call after the loop.
            NewDB.UpdateTable(Log);
            StatusLog.addToStatusLog("Imported " + Log.Rows.Count.ToString()
                + " Boring log layers: " + inst, StatusLog.LogLevel.INFO);
            return Log.Rows.Count;
        }
        /// <summary>
        /// When a SyviRix row exists for this installation and set, its values replace the
        /// rotation, offset and sensitivity copied from the survey table. Rotations are rounded to
        /// 5 decimals, offsets to 2 and sensitivities to 4, which also removes the extra digits
        /// that appear when a float widens to double: an offset of 12.3f widens to 12.30000019...
        /// and rounds back to 12.3. An exception is logged, and the survey keeps whatever values
        /// were set before it.
        /// </summary>
        private static Survey ImportSyviRixDBSurvey(SolnoVikbaseV1 OldDB, long pointer, Survey srvy)
        {
            DataRow row = null;
            try
            {
                Double tmpDbl;
                DataTable table = OldDB.GetSyviRixSurveyTable(pointer, srvy.Rdg_Set);
                if (table.Rows.Count > 0)
                {
                    row = table.Rows[0];
                    // Rotation and offset are read with Field<Single>, which throws on DBNull;
                    // only the sensitivities are checked for null.
                    srvy.Rot_Corr_A = row.Field<Single>("RotationA");
                    srvy.Rot_Corr_A = Math.Round(srvy.Rot_Corr_A, 5);
                    srvy.Rot_Corr_B = row.Field<Single>("RotationB");
                    srvy.Rot_Corr_B = Math.Round(srvy.Rot_Corr_B, 5);
                    srvy.Offset_A = row.Field<Single>("OffsetA");
                    srvy.Offset_A = Math.Round(srvy.Offset_A, 2);
                    srvy.Offset_B = row.Field<Single>("OffsetB");
                    srvy.Offset_B = Math.Round(srvy.Offset_B, 2);

                    //set sensitivity
                    tmpDbl = (System.DBNull.Value == row["SensitivityA"]) ? 1.0 :
                        row.Field<Single>("SensitivityA");
                    // As in the survey table, a null or zero sensitivity becomes 1 before
                    // rounding.
                    srvy.Sensitivity_A = (0 == tmpDbl) ? 1 : tmpDbl;
                    srvy.Sensitivity_A = Math.Round(srvy.Sensitivity_A, 4);
                    tmpDbl = (System.DBNull.Value == row["SensitivityB"]) ? 1.0 :
                        row.Field<Single>("SensitivityB"); ;
                    srvy.Sensitivity_B = (0 == tmpDbl) ? 1 : tmpDbl;
                    srvy.Sensitivity_B = Math.Round(srvy.Sensitivity_B, 4);
                }
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }
            return srvy;
        }
        /// <summary>
        /// Reads the depth records for this installation and set, taking the four readings as
        /// 16-bit values. A failing record is logged without its values and skipped. Returns the
        /// survey's SurveyData count after the adds.
        /// </summary>
        private static int ImportDmmDBSurveyData(SolnoVikbaseV1 OldDB, long pointer, Survey survey)
        {
            DataRow row = null;
            SurveyDataRecord sdr = null;
            DataTable dt = OldDB.GetSurveyDataTable(pointer, survey.Rdg_Set);
            int nRows = dt.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                try
                {
                    row = dt.Rows[i];
                    sdr = new SurveyDataRecord();
                    // Depth is a double in the old table and is narrowed to float.
                    sdr.Depth = (float)row.Field<double>("Depth");
                    sdr.A_0 = row.Field<Int16>("A_0");
                    sdr.A_180 = row.Field<Int16>("A_180");
                    sdr.B_0 = row.Field<Int16>("B_0");
                    sdr.B_180 = row.Field<Int16>("B_180");
                    survey.SurveyData.Add(sdr);
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            StatusLog.addToStatusLog("Imported " + survey.SurveyData.Count.ToString()
                + " depth records for Survey: " + survey, StatusLog.LogLevel.INFO);
            return survey.SurveyData.Count;
        }
        /// <summary>
        /// Reads depth records the same way as the non-InSite loader, except that the four readings
        /// come from the 32-bit "_Long" columns.
        /// </summary>
        private static int ImportInSiteDBSurveyData(SolnoVikbaseV1 OldDB, long pointer, Survey survey)
        {
            DataRow row = null;
            SurveyDataRecord sdr = null;
            DataTable dt = OldDB.GetSurveyDataTable(pointer, survey.Rdg_Set);
            int nRows = dt.Rows.Count;
            for (int i = 0; i < nRows; i++)
            {
                try
                {
                    row = dt.Rows[i];
                    sdr = new SurveyDataRecord();
                    sdr.Depth = (float) row.Field<double>("Depth");
                    
                    sdr.A_0 = row.Field<Int32>("A_0_Long");
                    sdr.A_180 = row.Field<Int32>("A_180_Long");
                    sdr.B_0 = row.Field<Int32>("B_0_Long");
                    sdr.B_180 = row.Field<Int32>("B_180_Long");
                    survey.SurveyData.Add(sdr);
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }
            StatusLog.addToStatusLog("Imported " + survey.SurveyData.Count.ToString()
                + " depth records for Survey: " + survey, StatusLog.LogLevel.INFO);
            return survey.SurveyData.Count;
        }
        /// <summary>
        /// Builds one Report for each old display and one Plot for each visible graph row. Reports
        /// are held in a list and saved only after every row is read, because one display's graphs
        /// span several consecutive rows. With inst null, it reads non-template layouts of display
        /// type 'T' and marks them as templates; otherwise it reads the displays of installation
        /// pointer. A failing row is logged and skips only that graph.
        /// </summary>
        private static int ImportDmmDBReports(SolnoVikbaseV1 OldDB, long pointer, SolnoVikbase NewDB,
            Inclinometer inst)
        {
            int nGraphs = 0;
            int currentID = 0;
            int DepthUnits;
            int plotX1 = 0;
            int plotY1 = 0;

            int plotWidth = 0;
            int plotHeight = 0;

            int annotationTop;
            int annotationLeft;

            DataTable dt = null;

            //build an intermediate list because we may need to add multiple reports to the database 
            List<Report> ReportList = new List<Report>();
            Report tmpReport = null;
            Plot p = null;
          

            try
            {
                // Rows are ordered by DisplayID and then GraphID, so all graphs of a display
                // arrive together. The grouping below depends on that order.
                string Command = "Select * from tblDisplay inner join tblGraph on " +
                                 "tblDisplay.DisplayID = tblGraph.DisplayCode where InstCode = " + pointer.ToString()
                                 + " order by DisplayID, GraphID";
                if (inst == null)
                    Command = "Select * from tblDisplay inner join tblGraph on " +
                              "tblDisplay.DisplayID = tblGraph.DisplayCode where IsATemplate = 0 " +
                              " and DisplayType = 'T' order by DisplayID, GraphID";
                dt = OldDB.GetDataTable(Command);
            }
            catch (Exception e1)
            {
                StatusLog.addToStatusLog(e1);
            }
            // dt stays null only when the query threw, and then nothing is saved.
            if (dt == null) return 0;
            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    // currentID starts at 0, so the first row opens a report whenever its
                    // DisplayID is not 0. Each later change of DisplayID starts the next report.
                    if (currentID != row.Field<Int32>("DisplayID"))
                    {
                        //new report parameters
                        currentID = row.Field<Int32>("DisplayID");
                        tmpReport = new Report();
                        tmpReport.isTemplate = false;
                        if (inst != null)
                        {
                            tmpReport.InstID = inst.InstID;
                        }
                        else
                        {
                            //template "Installation" should not be assigned to an installation.
                            tmpReport.isTemplate = true;
                        }

                        tmpReport.inclinometer = inst;

                        //inC (measured in hundredths)
                        double paperX = row.Field<Double>("PaperX");
                        double paperY = row.Field<Double>("PaperY");
                        // Page margins are in hundredths of an inch, so a stored 0.75 becomes 75.
                        // The int cast truncates, so 0.755 also becomes 75.
                        tmpReport.PageSettings.Margins.Bottom = (int)(row.Field<Double>("MarginBottom") * 100.0);
                        tmpReport.PageSettings.Margins.Top = (int)(row.Field<Double>("MarginTop") * 100.0);
                        tmpReport.PageSettings.Margins.Left = (int)(row.Field<Double>("MarginLeft") * 100.0);
                        tmpReport.PageSettings.Margins.Right = (int)(row.Field<Double>("MarginRight") * 100.0);
                        tmpReport.ReportTitle = row.Field<string>("DisplayName");
                        tmpReport.TitleFont = getFont(row.Field<string>("GraphFont"));
                        tmpReport.ReportName = row.Field<string>("DisplayName");

                        DepthUnits = (int)row.Field<Single>("DepthUnits");
                        

                        //first the title block

                        Annotation tmpAnnotation = new Annotation();
                        // The title block is placed at TitleBlockLeft/TitleBlockTop but moves to Y
                        // 0 when the graph's top GraphY1 lies below it: a block at 85 with a graph
                        // at 90 ends at 0. Its height is 100 minus GraphY2, so GraphY2 80 gives
                        // 20, and its width is 100.
                        tmpAnnotation.Name = "TitleBlock";
                        annotationTop = (int)row.Field<Single>("TitleBlockTop");
                        annotationLeft = (int)row.Field<Single>("TitleBlockLeft");
                        tmpAnnotation.Location = new Point(annotationLeft, annotationTop);
                        annotationTop = row.Field<Int16>("GraphY1");
                        if (annotationTop > tmpAnnotation.Location.Y) tmpAnnotation.Location = new Point(annotationLeft, 0);
                        tmpAnnotation.Visible = row.Field<bool>("TitleBlockBorder");
                        // Visible itself comes from TitleBlockBorder, so a block without a border
                        // is both hidden and set to a dashed style.
                        tmpAnnotation.BorderStyle = (int)((tmpAnnotation.Visible == true) 
                            ? DashStyle.Solid : DashStyle.Dash);
                        annotationTop = row.Field<Int16>("GraphY2");
                        tmpAnnotation.size = new Size(100, 100 - annotationTop);
                        tmpReport.Annotations.Add(tmpAnnotation);
                        tmpReport.PageSettings.Landscape = !row.Field<bool>("isPortrait");

                        // Four company lines are joined with CRLF, and null lines add nothing.
                        // When all four are null, the text is just three CRLFs, which
                        // IsNullOrWhiteSpace counts as blank, so the annotation is not added. It
                        // runs from the left to the right title margin less 2: left 20 and right
                        // 60 give width 38.
                        Annotation tmpAnnotation1 = new Annotation();
                        tmpAnnotation1.Name = "text1";
                        tmpAnnotation1.Visible = true;
                        tmpAnnotation1.Text = row.Field<string>("CompanyName1");
                        tmpAnnotation1.Text = tmpAnnotation1.Text + "\r\n" + row.Field<string>("CompanyName2");
                        tmpAnnotation1.Text = tmpAnnotation1.Text + "\r\n" + row.Field<string>("CompanyName3");
                        tmpAnnotation1.Text = tmpAnnotation1.Text + "\r\n" + row.Field<string>("CompanyName4");
                        if (tmpAnnotation1.Text.Length > MaxTitleTextLength)
                            tmpAnnotation1.Text = tmpAnnotation1.Text.Substring(0, MaxTitleTextLength);
                        tmpAnnotation1.font = getFont(row.Field<string>("CompanyNameFont1"));
                        annotationLeft = (int)row.Field<Single>("TitleLinesLeftMargin");
                        int annotationRight = (int)row.Field<Single>("TitleLinesRightMargin");
                        
                        tmpAnnotation1.Location = new Point(annotationLeft, tmpAnnotation.Location.Y);
                        tmpAnnotation1.size = new Size(annotationRight - annotationLeft - 2, tmpAnnotation.size.Height - 2);
                        if (string.IsNullOrWhiteSpace(tmpAnnotation1.Text) == false)
                        {
                            tmpReport.Annotations.Add(tmpAnnotation1);
                        }

                        // The second text block starts at the right title margin and reaches to
                        // 100, less 2: a right margin of 60 gives x 60 and width 38. It follows
                        // the same 512-character cap and blank-text rule as the first.
                        Annotation tmpAnnotation2 = new Annotation();
                        tmpAnnotation2.Name = "text2";
                        tmpAnnotation2.Visible = true;
                        tmpAnnotation2.Text = row.Field<string>("CompanyName5");
                        tmpAnnotation2.Text = tmpAnnotation2.Text + "\r\n" + row.Field<string>("CompanyName6");
                        tmpAnnotation2.Text = tmpAnnotation2.Text + "\r\n" + row.Field<string>("CompanyName7");
                        tmpAnnotation2.Text = tmpAnnotation2.Text + "\r\n" + row.Field<string>("CompanyName8");
                        tmpAnnotation2.font = getFont(row.Field<string>("CompanyNameFont5"));
                        if (tmpAnnotation2.Text.Length > MaxTitleTextLength)
                            tmpAnnotation2.Text = tmpAnnotation2.Text.Substring(0, MaxTitleTextLength);
                        
                        annotationRight = (int)row.Field<Single>("TitleLinesRightMargin");
                        tmpAnnotation2.Location = new Point(annotationRight, tmpAnnotation.Location.Y);
                        tmpAnnotation2.size = new Size(100 - annotationRight - 2, tmpAnnotation.size.Height - 2);
                        if (string.IsNullOrWhiteSpace(tmpAnnotation2.Text) == false)
                        {
                            tmpReport.Annotations.Add(tmpAnnotation2);
                        }

                        //logo
                        if (row.Field<bool>("LogoEnable") == true)
                        {
                            try
                            {
                                Annotation tmpAnnotation3 = new Annotation();
                                tmpAnnotation3.Name = "logo";
                                tmpAnnotation3.Visible = true;
                                string fName = row["CompanyIcon"].ToString();
                                tmpAnnotation3.image = Image.FromFile(fName);
                                annotationLeft = (int) row.Field<Single>("LogoLeft");
                                int annotationright = (int) row.Field<Single>("LogoRight");
                                tmpAnnotation3.Location = new Point(annotationLeft, tmpAnnotation.Location.Y);
                                tmpAnnotation3.size = new Size(annotationright - annotationLeft,
                                    tmpAnnotation.size.Height - 2);
                                annotationTop = (int) row.Field<Single>("LogoTop");
                                annotationRight = (int) row.Field<Single>("LogoBottom");
                                tmpAnnotation3.size = new Size(tmpAnnotation3.size.Width, annotationRight - annotationTop);
                                tmpAnnotation3.Visible = true;
                                if (tmpAnnotation3.image != null)
                                {
                                    tmpReport.Annotations.Add(tmpAnnotation3);
                                }
                            }
                            catch
                            {
                            }
                        }

                        tmpReport.ShowAnnotations = row.Field<bool>("ShowTitleBlock");
                        // The title block is always the first annotation, so a count of 2 or less
                        // means at most one of the two text blocks and the logo was added. In that
                        // case the whole title area is cleared and hidden.
                        if (tmpReport.Annotations.Count <= 2)
                        {
                            tmpReport.Annotations.Clear();
                            tmpReport.ShowAnnotations = false;
                        }
                        ReportList.Add(tmpReport);
                    }
                    //done making a report

                    bool IsInvisible = row.Field<bool>("Invisible");
                    if (IsInvisible) continue;

                    p = new Plot();
                    // The Int16 to byte cast wraps, so -1 becomes 255 and 300 becomes 44. A value
                    // of 0 is replaced by 2 further down when no survey is always included.
                    p.AutoIncludes = (byte)row.Field<Int16>("Floats");
                    p.ChartAutoTitle = row.Field<bool>("AutoGraphTitle");
                    p.ChartTitle = row.Field<string>("GraphTitle");
                    // The old manual-scale flags are inverted to become the auto-scale flags.
                    p.DataAutoScale = !row.Field<bool>("YScaleManual");
                    p.DataAutoTitle = row.Field<bool>("AutoDataTitle");
                    p.DataTitle = row.Field<string>("YTitle");
                    p.DataScaleMax = (float)row.Field<double>("YMax");
                    p.DataScaleMin = (float)row.Field<double>("YMin");
                    p.DataUnitMajor = (float)row.Field<double>("YInc");
                    p.DataUnitMinor = (float)row.Field<double>("YSkip");
                    p.DepthTitle = row.Field<string>("XTitle");
                    p.DepthAutoScale = !row.Field<bool>("XScaleManual");
                    p.DepthScaleMax = (float)row.Field<double>("XMax");
                    p.DepthScaleMin = (float)row.Field<double>("XMin");
                    p.DepthUnitMajor = (float)row.Field<double>("XInc");
                    p.DepthUnitMinor = (float)row.Field<double>("XSkip");
                    // InitialSet is a set number: the plot gets the SurveyID of the imported
                    // survey of that set, as the include/exclude lists below do.
                    p.InitialSurveyID = row.Field<Int32>("InitialSet");
                    // When no survey has that set, or when this is a template, InitialSurveyID
                    // keeps the raw set number.
                    if (inst != null)
                    {
                        foreach (Survey s in inst.Surveys)
                        {
                            if (s.Rdg_Set == p.InitialSurveyID)
                            {
                                p.InitialSurveyID = s.SurveyID;
                                break;
                            }
                        }
                    }
                    p.IsVertical = row.Field<bool>("IsPortrait");
                    p.TitleFont = getFont(row.Field<string>("GraphFont"));
                    p.AxisFont = getFont(row.Field<string>("AxisScaleFont"));
                    p.LegendFont = getFont(row.Field<string>("AxisTitleFont"));
                    plotX1 = row.Field<Int16>("GraphX1");
                    plotY1 = row.Field<Int16>("GraphY1");
                    p.Location = new Point(plotX1, plotY1);
                    // The first annotation is the title block. When it sits above the graph's top,
                    // the plot moves to Y 0, and the height below is then measured from 0.
                    if (tmpReport.ShowAnnotations)
                    {
                        Point pt = tmpReport.Annotations[0].Location;
                        if (pt.Y < plotY1)
                        {
                            plotY1 = 0;
                            p.Location = new Point(plotX1, plotY1);
                        }
                    }
                    
                    // Width is GraphX2 minus X1 and height is GraphY2 minus Y1. The plot is 100
                    // tall unless it is wider than tall, in which case it is 100 wide. For
                    // example, X 10 to 90 and Y 20 to 60 give width 80 and height 40, so the size
                    // is 100 by 40.
                    plotWidth = row.Field<Int16>("GraphX2") - plotX1;
                    plotHeight = row.Field<Int16>("GraphY2") - plotY1;


                    p.Size = new Size(plotWidth, 100);
                    if (plotWidth > plotHeight) p.Size = new Size(100, plotHeight);

                    // Codes outside the mapped ranges fall back to axis A and the Profile type.
                    p.PlotAxis = getPlotAxis(row.Field<Int16>("PlotAxis"));
                    p.PlotType = getGraphType(row.Field<Int16>("GraphType"));
                    p.ShowElevation = row.Field<bool>("IsElevation");
                    p.ShowLegendTime = row.Field<bool>("ShowLegendTimes");
                    // Only "B" sums from the bottom; any other text, including null, sums from the
                    // top.
                    p.SumFromTop = ((row.Field<string>("SumFrom") == "B") ? false : true);

                    p.UnitsConversion = row.Field<Single>("CF");

                    // The Single value is truncated, so 1.9 counts as 1 (metric). Any code other
                    // than 1 or 2 selects Auto.
                    DepthUnits = (int)row.Field<Single>("DepthUnits");
                    if (DepthUnits == 1)
                    {
                        p.PreferredUnits = Plot.ChartUnits.Metric;
                    }
                    else if (DepthUnits == 2)
                    {
                        p.PreferredUnits = Plot.ChartUnits.English;
                    }
                    else
                    {
                        p.PreferredUnits = Plot.ChartUnits.Auto;
                    }

                    p.UseBiasShift = row.Field<bool>("UseOffset");
                    // The single AutoDepthAdjust flag sets both depth correction and depth offset.
                    p.UseDepthCorrection = row.Field<bool>("AutoDepthAdjust");
                    p.UseDepthOffset = row.Field<bool>("AutoDepthAdjust");
                    p.UseOrientation = row.Field<bool>("UseOrientation");
                    p.UseRotation = row.Field<bool>("UseRotation");
                    p.UseSensitivity = row.Field<bool>("UseSensitivity");
                    p.UseSpiral = row.Field<bool>("UseSpiral");
                    p.UseSurveyOffset = false;
                    
                    //Time dependent graphs have zone parameters
                    if (p.PlotType == Plot.Type.Time)
                    {
                        Zone z = new Zone();
                        z.PlotID = p.PlotID;
                        z.ZoneNum = 1;
                        z.Top = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStart0");
                        z.Bottom = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStop0");
                        if (z.Top >= 0 && z.Bottom > 0) p.Zones.Add(z);
                        z = new Zone();
                        z.PlotID = p.PlotID;
                        z.ZoneNum = 2;
                        z.Top = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStart1");
                        z.Bottom = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStop1");
                        if (z.Top >= 0 && z.Bottom > 0) p.Zones.Add(z);
                        z = new Zone();
                        z.PlotID = p.PlotID;
                        z.ZoneNum = 3;
                        z.Top = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStart2");
                        z.Bottom = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStop2");
                        if (z.Top >= 0 && z.Bottom > 0) p.Zones.Add(z);
                        z = new Zone();
                        z.PlotID = p.PlotID;
                        z.ZoneNum = 4;
                        z.Top = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStart3");
                        z.Bottom = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStop3");
                        if (z.Top >= 0 && z.Bottom > 0) p.Zones.Add(z);
                        z = new Zone();
                        z.ZoneNum = 5;
                        z.PlotID = p.PlotID;
                        z.Top = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStart4");
                        z.Bottom = tmpReport.inclinometer.DepthInterval * row.Field<Int16>("ZoneStop4");
                        if (z.Top >= 0 && z.Bottom > 0) p.Zones.Add(z);
                    }


                    //include exclude surveys
                    try
                    {
                        // Rows where either flag is negative are read. Each row's Survey set
                        // number is matched to an imported survey and stored by SurveyID, and set
                        // numbers with no matching survey are ignored. Include is tested first, so
                        // a row with both flags lands only in AlwaysInclude.
                        string Command = "Select * from tblGraphData where GraphCode = " + row["GraphID"]?.ToString() +
                                  " and (Include < 0 or Exclude < 0) order by Survey";
                        DataTable incExc = OldDB.GetDataTable(Command);
                        foreach (DataRow irow in incExc.Rows)
                        {
                            Int32 tmpSurvNum = irow.Field<Int16>("Survey");
                            foreach (Survey s in inst.Surveys)
                            {
                                if (s.Rdg_Set == tmpSurvNum)
                                {
                                    if (irow.Field<bool>("Include"))
                                    {
                                        p.AlwaysInclude.Add(s.SurveyID);
                                    }
                                    else if (irow.Field<bool>("Exclude"))
                                    {
                                        p.AlwaysExclude.Add(s.SurveyID);
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception e2)
                    {
                        StatusLog.addToStatusLog(e2);
                    }

                    // A plot with no automatic count and no always-included surveys falls back to
                    // 2 automatic includes.
                    if ((p.AutoIncludes <= 0) && (p.AlwaysInclude.Count == 0)) p.AutoIncludes = 2;
                    tmpReport.Plots.Add(p);
                }
                catch (Exception e1)
                {
                    StatusLog.addToStatusLog(e1);
                }
            }

            //now add then all to the new database
            foreach (Report r in ReportList)
            {
                // Reports are saved after every row has been read, so a display whose graphs were
                // all invisible or failed is still stored, with no plots. The ID returned by
                // AddReport is written back into each report.
                r.ReportID = NewDB.AddReport(r, true);
            }

            return nGraphs;

        }
        /// <summary>
        /// Returns a Font that is parsed from the DMM Font string (i.e., "Tehematic Serif, 8, bold).
        /// If DMMFont is empty, returns System.Drawing.SystemFonts.CaptionFont).
        /// </summary>
        /// <param name="DMMFont">The string retrieved from the DMM database.</param>
        /// <returns></returns>
        private static Font getFont(string DMMFont)
        {
            // Only the family and size are used, and anything after the second comma is ignored,
            // so "Sans, 8, bold" gives Sans at size 8. int.Parse accepts the leading space in "
            // 8". A string with no comma throws IndexOutOfRangeException, and a size such as "8.5"
            // throws FormatException; the caller's catch then skips that row.
            Font font = SystemFonts.CaptionFont; ;
            if (string.IsNullOrWhiteSpace(DMMFont) == false)
            {
                string[] sArray = DMMFont.Split(',');
                font = new Font(sArray[0], int.Parse(sArray[1]));
            }
            return font;
        }
        /// <summary>
        /// Codes 1 to 7 map to plot types. Every other code, 0 included, gives Profile, which is
        /// the same result as code 3.
        /// </summary>
        private static Plot.Type getGraphType(int DMMType)
        {
            Plot.Type type = Plot.Type.Profile;
            switch (DMMType)
            {
                case 1:
                    type = Plot.Type.Profile_Change;
                    break;
                case 2:
                    type = Plot.Type.Tilt_Change;
                    break;
                case 3:
                    type = Plot.Type.Profile;
                    break;
                case 4:
                    type = Plot.Type.Tilt;
                    break;
                case 5:
                    type = Plot.Type.Checksum;
                    break;
                case 6:
                    type = Plot.Type.Difference_Checksum;
                    break;
                case 7:
                    type = Plot.Type.Time;
                    break;


            }
            return type;
        }
        /// <summary>
        /// Codes 1 to 4 map to axes. Every other code gives A, which is the same result as code 1.
        /// </summary>
        private static Plot.Axis getPlotAxis(int DMMAxis)
        {
            Plot.Axis axis = Plot.Axis.A;
            switch (DMMAxis)
            {
                case 1:
                    axis = Plot.Axis.A;
                    break;
                case 2:
                    axis = Plot.Axis.B;
                    break;
                case 3:
                    axis = Plot.Axis.Magnitude;
                    break;
                case 4:
                    axis = Plot.Axis.Angle;
                    break;
            }
            return axis;
        }

        /// <summary>
        /// Caps the joined four-line text of each title text block at 512 characters, CRLF
        /// separators included.
        /// </summary>
        private static int MaxTitleTextLength = 512;
    }
}
