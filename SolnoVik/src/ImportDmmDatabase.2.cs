/*
 * Copies a legacy inclinometer database into a new-format database. For each installation row it
 * builds an Inclinometer, applies any SyviRix overrides, and attaches its surveys, each with its
 * own overrides and per-depth readings. It then stores the installation and rebuilds that
 * installation's report layouts and plots. Template reports are imported once, after all
 * installations. A progress dialog is updated after every installation and can stop the loop
 * early. Failures in a single row are logged and that row is skipped, so one bad record does not
 * end the import.
 */
namespace SolnoVik
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;

    using BelteVio;

    public class ImportDmmDatabase
    {
        /// <summary>
        /// Upper limit on the characters kept in each title-block text annotation built in
        /// ImportDmmDBReports; longer text is cut to this length.
        /// </summary>
        private static int MaxTitleTextLength = 512;

        #region Public Methods and Operators

        /// <summary>
        /// Imports all installation and survey data from the old DMMTest Database and saves it in
        /// a new solnovik format database.
        /// </summary>
        /// <param name="OldDatabaseName">
        /// Name of old Database.
        /// </param>
        /// <param name="NewDatabaseName">
        /// New Dalviviae Database Name
        /// </param>
        /// <returns>
        /// Number of Installations imported
        /// </returns>
        public static int ImportDMMDb(string OldDatabaseName, string NewDatabaseName)
        {
            // Wraps the name in a SolnoVikbase and hands off to the overload that does the work,
            // which opens the connection itself if it is closed.
            var NewDB = new SolnoVikbase(NewDatabaseName);
            return ImportDMMDb(OldDatabaseName, NewDB);
        }

        /// <summary>
        /// Creates a new database next to the old one, with the extension replaced by ".dpw", and
        /// imports into it. For example, "site.mdb" becomes "site.dpw". A name with no '.' makes
        /// LastIndexOf return -1, and Substring then throws. If CreateNewDB returns false, nothing
        /// is imported and 0 is returned.
        /// </summary>
        public static int ConvertDMMDb(string OldDatabaseName)
        {
            int numInstallations = 0;
            string NewDatabaseName = OldDatabaseName.Substring(0, OldDatabaseName.LastIndexOf('.')) + ".dpw";
            if (SolnoVikbase.CreateNewDB(NewDatabaseName))
            {
                numInstallations = ImportDMMDb(OldDatabaseName, NewDatabaseName);
            }
            return numInstallations;
        }

        /// <summary>
        /// Imports all installation and survey data from the old DMMTest Database and saves it in
        /// a new solnovik format database.
        /// </summary>
        /// <param name="OldDatabaseName">
        /// Name of old Database.
        /// </param>
        /// <param name="NewDB">
        /// Database object for new Solnovik database
        /// </param>
        /// <returns>
        /// Number of Installations imported
        /// </returns>
        public static int ImportDMMDb(string OldDatabaseName, SolnoVikbase NewDB)
        {
            var numInstallations = 0;
            var OldDB = new SolnoVikbaseV1(OldDatabaseName);
            var instlTbl = OldDB.GetInclinometerTable();

            // countOfInstallations bounds the loop; RowsInTable, read from the same table, is only
            // used in the opening progress message.
            var countOfInstallations = instlTbl.Rows.Count;
            DataRow drow = null;
            var RowsInTable = instlTbl.Rows.Count;
            // Total survey rows across all installations; this is the denominator for the progress
            // percentage.
            var numSurveys = OldDB.GetSurveyTable().Rows.Count;
            var totalCountOfSurveys = 0;
            var surveyCount = 0;
            Inclinometer newInstallation = null;

            // Setup the Progress Meter
            var ProgressMeter = new ProgressDialog();
            ProgressMeter.Show();
            ProgressMeter.AddMessage("Importing " + RowsInTable + " Installations and " + numSurveys + " Surveys.");

            // Open the New Database
            if (!NewDB.isOpen)
            {
                // The new database must be open before AddInclinometerWithData and AddReport are
                // called below.
                NewDB.Connection.Open();
            }

            // Import all Installations
            for (int i = 0; i < countOfInstallations; i++)
            
            {
                // Each installation is wrapped on its own, so an exception logs the error and
                // moves on to the next row; that installation is not stored unless
                // AddInclinometerWithData was already reached.
                try
                {
                    drow = instlTbl.Rows[i];
                    newInstallation = new Inclinometer();

                    // Update Import status display
                    ProgressMeter.AddMessage(
                        "\nSite: " + drow["Site"] + ": Installation: " + drow["Inst"]);

                    newInstallation.Site = drow["Site"].ToString().Trim();
                    newInstallation.InclinometerName = drow["Inst"].ToString().Trim();
                    newInstallation.Description = drow["Desc"].ToString().Trim();

                    // Orientation Direction is a "Left(A0Dir (), 3)" in the DMM code
                    // which assumes only N and S are used, ignoring East and West and truncating to the first
                    // 3 characters. So simulate this behavior by extracting the first three characters. If they
                    // are W or E it will fail to convert, which was the case in the original DMM code.
                    int a0Dir = 0;
                    // For example, "180N" is cut to "180" and parses to 180. When TryParse fails,
                    // it sets a0Dir to 0, so an unparseable direction is stored as 0.
                    string A0Dir = drow["A0Dir"].ToString();
                    if (A0Dir.Length > 3)
                    {
                        A0Dir = A0Dir.Substring(0, 3);
                    }

                    Int32.TryParse(A0Dir, out a0Dir);
                    newInstallation.A0Dir = (short)a0Dir;

                    // Field<float> throws on a DBNull value, so a missing depth aborts this
                    // installation through the catch below.
                    newInstallation.DepthBottom = drow.Field<float>("Deep");
                    newInstallation.DepthTop = drow.Field<float>("Shallow");
                    newInstallation.DepthInterval = drow.Field<float>("Interval");

                    // A null orientation becomes 0. The cast to short drops the fraction, so 12.7
                    // becomes 12.
                    var DblValue = System.DBNull.Value == drow["Orientation"] ? 0 : drow.Field<double>("Orientation");
                    newInstallation.OrientationCorrection = (short)DblValue;

                    // The stored depth offset is DepthOffset plus Stickup, with either treated as
                    // 0 when null. For example, 1.5 and 2 give 3.5.
                    DblValue = System.DBNull.Value == drow["DepthOffset"] ? 0 : drow.Field<double>("DepthOffset");
                    newInstallation.DepthOffset = System.DBNull.Value == drow["Stickup"]
                                                  ? DblValue
                                                  : DblValue + drow.Field<short>("Stickup");
                    DblValue = System.DBNull.Value == drow["ElevationOffset"]
                                   ? 0
                                   : drow.Field<double>("ElevationOffset");
                    newInstallation.Elevation = DblValue;
                    // Any CableUnits text containing "English" selects feet; everything else,
                    // including an empty value, selects meters.
                    if (drow["CableUnits"].ToString().Contains("English"))
                    {
                        newInstallation.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                    }
                    else
                    {
                        newInstallation.DepthUnits = Inclinometer.MeasurementUnits.Meters;
                    }

                    // When InstrConstant is null, the property keeps whatever default Inclinometer
                    // gives it.
                    if (System.DBNull.Value != drow["InstrConstant"])
                    {
                        newInstallation.InstrumentConstant = drow.Field<short>("InstrConstant");
                    }

                    // The count goes up here, before the surveys are read and the installation is
                    // stored, so a later failure in the same row still leaves it counted.
                    numInstallations++;

                    // Import Installation Data
                    int pointer = drow.Field<int>("InstID");
                    // SyviRix values, when a row exists, overwrite the elevation, orientation and
                    // depth offset set above. SyviRix values take precedence.
                    newInstallation = ImportSyviRixInstallationData(OldDB, pointer, newInstallation);

                    // Import These Surveys into the Installation
                    surveyCount = ImportDmmDBSurveys(OldDB, pointer, newInstallation);

                    // Stores the installation together with the surveys and depth records attached
                    // above.
                    NewDB.AddInclinometerWithData(newInstallation);

                    totalCountOfSurveys += surveyCount;

                    // Update Progress Meter
                    ProgressMeter.ProgressPercent = numSurveys > 0 ? 100 * totalCountOfSurveys / numSurveys : 100;
                    ProgressMeter.AddMessage(": " + surveyCount + " Surveys\n");
                    // Abort is checked after this installation is stored but before its reports,
                    // so stopping skips this installation's reports and all later installations.
                    // Template reports are still imported, and both databases are still closed.
                    if (ProgressMeter.Abort)
                    {
                        break;
                    }

                    // Import Any Reports
                    ImportDmmDBReports(OldDB, pointer, NewDB, newInstallation);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }

                // Cleared so the next row starts from a fresh object.
                newInstallation = null;
            }

            // Import template Reports
            ImportDmmDBReports(OldDB, -1, NewDB, null);

            // CLose the Databases and Dispose of the Objects
            NewDB.CloseDb();
            NewDB = null;
            OldDB.CloseDb();
            OldDB = null;

            // Close the Progress Meter
            ProgressMeter.Close();

            // Finish
            StatusLog.addToStatusLog("Imported " + numInstallations + " Installations", StatusLog.LogLevel.Info);
            return numInstallations;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Applies optional overrides from the SyviRix table. When there are no rows, Inc is
        /// returned unchanged. Any exception is logged, and whatever was assigned before the
        /// failure is kept.
        /// </summary>
        private static Inclinometer ImportSyviRixInstallationData(
            SolnoVikbaseV1 OldDB, long InstID, Inclinometer Inc)
        {
            // Only the first row of the override table is read; any further rows are ignored.
            DataRow row = null;
            try
            {
                var tbl = OldDB.GetSyviRixInstallationTable(InstID);
                if (tbl.Rows.Count > 0)
                {
                    row = tbl.Rows[0];
                    Inc.Elevation = row.Field<double>("ElevationOffset");
                    // The double is cast to short, so the fraction is dropped. For example, 45.9
                    // becomes 45.
                    Inc.OrientationCorrection = (short)row.Field<double>("Orientation");
                    Inc.DepthOffset = row.Field<double>("DepthOffset");
                }
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }

            return Inc;
        }

        /// <summary>
        /// Reads every survey row for one installation. Each survey gets its basic fields, then its
        /// SyviRix overrides (looked up by Rdg_Set), then its depth records, and is then appended
        /// to inst.Surveys. A failing row is logged along with a dump of its values. The return
        /// value is the size of inst.Surveys after the loop, not a separate tally.
        /// </summary>
        private static int ImportDmmDBSurveys(SolnoVikbaseV1 OldDB, long pointer, Inclinometer inst)
        {
            DataRow row = null;

            // Get the Surveys for this Installation
            var surveyTable = OldDB.GetSurveyTable(pointer);
            var NumSurveys = surveyTable.Rows.Count;
            for (int surv = 0; surv < NumSurveys; surv++)
            {
                try
                {
                    row = surveyTable.Rows[surv];
                    var newSurvey = new Survey(inst);

                    // Rdg_Set must be set before ImportSyviRixDBSurvey and ImportDmmDBSurveyData,
                    // because both use it to find their rows.
                    newSurvey.Rdg_Set = row.Field<int>("Rdg_Set");

                    // Both strings are parsed with the current culture, and an unparseable value
                    // throws, which skips this survey. The survey keeps Date_Read's value plus the
                    // hours, minutes and seconds of Time_Read. For example, a time of 14:05:30
                    // adds 14 h 5 min 30 s. Milliseconds are dropped.
                    var tmpDate = DateTime.Parse(row["Date_Read"].ToString());
                    var tmpTime = DateTime.Parse(row["Time_Read"].ToString());
                    tmpDate = tmpDate.Add(new TimeSpan(tmpTime.Hour, tmpTime.Minute, tmpTime.Second));
                    newSurvey.SurveyDateTime = tmpDate;

                    // Ignored Fields: F15, RetRdg, DateTime, dtSurveyTime, RetReading, For_Export,
                    // P_S_N, FXOCQ_SN, Grout_Date, IsProfile, CustomScale, MinScale, MaxScale, MajorScaleInc,
                    // MinorScaleInc, Field itemSurface, itemDepth, itemBearValue, itemDiffValue, itemAccumValue,
                    // itemRejectBelow, itemRejectAbove, itemRejectFixed, itemRejectStatic, itemOffsetKnown,
                    // itemDigits, itemFixedOffset
                    newSurvey.SensorSN = row["Actl_Sens"].ToString();
                    newSurvey.Rot_Corr_A = row.Field<double>("Rot_Corr_A");
                    newSurvey.Rot_Corr_B = row.Field<double>("Rot_Corr_B");
                    newSurvey.Offset_A = row.Field<double>("Offset_A");
                    newSurvey.Offset_B = row.Field<double>("Offset_B");
                    newSurvey.Actl_Cnst = row.Field<short>("Actl_Cnst");

                    // A null operator becomes an empty string, and anything over 12 characters is
                    // cut to its first 12.
                    var OperName = row.Field<String>("Operator");
                    if (OperName == null)
                    {
                        OperName = "";
                    }

                    if (OperName.Length > 12)
                    {
                        OperName = OperName.Substring(0, 12);
                    }
                    newSurvey.Operator = OperName;

                    // Actl_Sens is read again with the same null-to-empty and 12-character rules;
                    // this is the value SensorSN ends up holding.
                    OperName = row.Field<String>("Actl_Sens");
                    if (OperName == null)
                    {
                        OperName = "";
                    }

                    if (OperName.Length > 12)
                    {
                        OperName = OperName.Substring(0, 12);
                    }
                    newSurvey.SensorSN = OperName;

                    // The unboxing casts throw on DBNull. Spiral surveys get 4 passes for a full
                    // set and 1 otherwise; inclinometer surveys get 2 and 1.
                    if ((bool)row["Spiral"])
                    {
                        newSurvey.SurveyType = Survey.SensorType.Spiral;
                        newSurvey.NumPasses = (short)((bool)row["Full_Set"] ? 4 : 1);
                    }
                    else
                    {
                        newSurvey.SurveyType = Survey.SensorType.Inclinometer;
                        newSurvey.NumPasses = (short)((bool)row["Full_Set"] ? 2 : 1);
                    }

                    newSurvey.Num_Depths = row.Field<short>("Num_Depths");

                    // Null and zero sensitivities both become 1. A real value such as 0.98 is kept
                    // as it is.
                    var DblValue = System.DBNull.Value == row["Sensitivity_A"] ? 1 : row.Field<Double>("Sensitivity_A");
                    newSurvey.Sensitivity_A = (0 == DblValue) ? 1 : DblValue;

                    DblValue = System.DBNull.Value == row["Sensitivity_B"] ? 1 : row.Field<Double>("Sensitivity_B");
                    newSurvey.Sensitivity_B = (0 == DblValue) ? 1 : DblValue;

                    newSurvey.SettlementCorrected = row.Field<Boolean>("SettlementCorrected");
                    // When ReplacedSurvey is null, ReplacesSurvey is left at its default.
                    if (row["ReplacedSurvey"] != System.DBNull.Value)
                    {
                        newSurvey.ReplacesSurvey = row.Field<int>("ReplacedSurvey");
                    }

                    // Import Survey Overrides saved in SolnoVikPro
                    newSurvey = ImportSyviRixDBSurvey(OldDB, pointer, newSurvey);

                    // Import the Sample Data
                    ImportDmmDBSurveyData(OldDB, pointer, newSurvey);

                    // Add the Survey to the Installation Object
                    inst.Surveys.Add(newSurvey);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                    // Builds a debug line such as "The data is: \n;12;A;..." with each column
                    // value prefixed by ';', so the rejected record can be inspected in the log.
                    var msg = new System.Text.StringBuilder("The data is: \n");
                    foreach (object item in row.ItemArray)
                    {
                        if (item == null)
                        {
                            msg.Append(";null");
                        }
                        else
                        {
                            msg.Append(";" + item.ToString());
                        }
                    }
                    StatusLog.addToStatusLog(msg.ToString(), StatusLog.LogLevel.Debug);
                }
            }

            StatusLog.addToStatusLog(
                "Imported " + inst.Surveys.Count + " Surveys for installation: " + inst,
                StatusLog.LogLevel.Info);
            return inst.Surveys.Count;
        }

        /// <summary>
        /// When a SyviRix row exists, its rotation, offset and sensitivity replace the legacy
        /// values. Rotation is rounded to 5 decimals, offset to 2 and sensitivity to 4, which trims
        /// float-to-double noise. For example, 0.1f widens to 0.100000001…, and rounding to 5
        /// decimals gives 0.1.
        /// </summary>
        private static Survey ImportSyviRixDBSurvey(SolnoVikbaseV1 OldDB, long pointer, Survey srvy)
        {
            DataRow row = null;
            try
            {
                // The override row is keyed by both the installation pointer and the survey's
                // Rdg_Set.
                var tbl = OldDB.GetSyviRixSurveyTable(pointer, srvy.Rdg_Set);
                if (tbl.Rows.Count > 0)
                {
                    row = tbl.Rows[0];

                    // Update the Survey Object with the Survey Specific Data from the Pro Database
                    srvy.Rot_Corr_A = row.Field<float>("RotationA");
                    srvy.Rot_Corr_A = Math.Round(srvy.Rot_Corr_A, 5);

                    srvy.Rot_Corr_B = row.Field<float>("RotationB");
                    srvy.Rot_Corr_B = Math.Round(srvy.Rot_Corr_B, 5);

                    srvy.Offset_A = row.Field<float>("OffsetA");
                    srvy.Offset_A = Math.Round(srvy.Offset_A, 2);

                    srvy.Offset_B = row.Field<float>("OffsetB");
                    srvy.Offset_B = Math.Round(srvy.Offset_B, 2);

                    // As with the legacy values, a null or zero sensitivity becomes 1 before it is
                    // rounded.
                    var DblValue = System.DBNull.Value == row["SensitivityA"] ? 1 : row.Field<float>("SensitivityA");
                    srvy.Sensitivity_A = (0 == DblValue) ? 1 : DblValue;
                    srvy.Sensitivity_A = Math.Round(srvy.Sensitivity_A, 4);

                    DblValue = System.DBNull.Value == row["SensitivityB"] ? 1 : row.Field<float>("SensitivityB");
                    srvy.Sensitivity_B = (0 == DblValue) ? 1 : DblValue;
                    srvy.Sensitivity_B = Math.Round(srvy.Sensitivity_B, 4);
                }
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }

            return srvy;
        }

        /// <summary>
        /// Reads the per-depth readings for one installation and reading set and appends one
        /// SurveyDataRecord per row to survey.SurveyData. A row whose Depth or readings are null
        /// makes Field throw, and that row is logged and skipped. The return value is the size of
        /// SurveyData afterwards.
        /// </summary>
        private static int ImportDmmDBSurveyData(SolnoVikbaseV1 OldDB, long pointer, Survey survey)
        {
            DataRow row = null;
            SurveyDataRecord rec = null;
            var tbl = OldDB.GetSurveyDataTable(pointer, survey.Rdg_Set);
            var NumRows = tbl.Rows.Count;

            for (int surv = 0; surv < NumRows; surv++)
            {
                try
                {
                    row = tbl.Rows[surv];
                    rec = new SurveyDataRecord();
                    // The depth is stored as a double in the legacy table and narrowed to float
                    // here.
                    rec.Depth = (float)row.Field<double>("Depth");
                    rec.A_0 = row.Field<short>("A_0");
                    rec.A_180 = row.Field<short>("A_180");
                    rec.B_0 = row.Field<short>("B_0");
                    rec.B_180 = row.Field<short>("B_180");

                    // Add the Depth Data to the Surrvey Object
                    survey.SurveyData.Add(rec);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }
            }

            StatusLog.addToStatusLog(
                "Imported " + survey.SurveyData.Count + " depth records for Survey: " + survey,
                StatusLog.LogLevel.Info);
            return survey.SurveyData.Count;
        }

        /// <summary>
        /// Rebuilds reports from the legacy display/graph join. Rows are ordered by DisplayID, then
        /// GraphID. A new Report starts whenever DisplayID changes, and each visible graph row
        /// after it adds a Plot to that report. All reports are collected and saved to the new
        /// database only after every row has been read.
        /// </summary>
        private static int ImportDmmDBReports(SolnoVikbaseV1 OldDB, long pointer, SolnoVikbase NewDB, Inclinometer inst)
        {
            var NumRows = 0;
            var DisplayID = 0;
            int SummationFrom;
            int tmpX, tmpY;
            var DepthUnits = 1.0F;
            DataTable tbl = null;
            var reportCollection = new List<Report>();
            Report rpt = null;
            Plot plt = null;
            try
            {
                // The pointer is a long, so the text concatenated into the SQL is numeric. With no
                // installation, the query is replaced by one that filters on IsATemplate = 0 and
                // DisplayType = 'T' and has no InstCode condition.
                var SQL = "Select * from tblDisplay inner join tblGraph on " +
                             "tblDisplay.DisplayID = tblGraph.DisplayCode where InstCode = " + pointer +
                             " order by DisplayID, GraphID";
                if (inst == null)
                {
                    SQL = "Select * from tblDisplay inner join tblGraph on " +
                    "tblDisplay.DisplayID = tblGraph.DisplayCode where IsATemplate = 0 and DisplayType = 'T' order by DisplayID, GraphID";
                }
                tbl = OldDB.GetDataTable(SQL);
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }

            // If the query threw, there is nothing to import.
            if (tbl == null)
            {
                return 0;
            }

            // Import All Graphs
            foreach (DataRow row in tbl.Rows)
            {
                // Create a New DisplayID
                try
                {
                    // DisplayID starts at 0, so the first row with a nonzero DisplayID opens a
                    // report. Later rows with the same DisplayID only add plots to that report.
                    if (DisplayID != row.Field<int>("DisplayID"))
                    {
                        DisplayID = row.Field<int>("DisplayID");
                        rpt = new Report();
                        rpt.isTemplate = false;
                        if (inst != null)
                        {
                            rpt.InstID = inst.InstID;
                        }
                        else
                        {
                            rpt.isTemplate = true;
                        }
                        rpt.inclinometer = inst;

                        row.Field<double>("PaperX");
                        row.Field<double>("PaperY");
                        // Margins are multiplied by 100 and truncated. For example, 0.75 becomes
                        // 75.
                        rpt.PageSettings.Margins.Bottom = (int)(row.Field<double>("MarginBottom") * 100);
                        rpt.PageSettings.Margins.Top = (int)(row.Field<double>("MarginTop") * 100);
                        rpt.PageSettings.Margins.Left = (int)(row.Field<double>("MarginLeft") * 100);
                        rpt.PageSettings.Margins.Right = (int)(row.Field<double>("MarginRight") * 100);
                        rpt.ReportTitle = row.Field<string>("DisplayName");
                        rpt.TitleFont = getFont(row.Field<string>("GraphFont"));
                        rpt.ReportName = row.Field<string>("DisplayName");

                        // This value is read again for each plot further down, and that later
                        // reading is the one that sets the plot's units.
                        DepthUnits = row.Field<float>("DepthUnits");

                        // *** Title Block ***
                        var tblk = new Annotation();
                        tblk.Name = "TitleBlock";

                        // The title block goes at TitleBlockLeft/TitleBlockTop. If the graph's top
                        // edge GraphY1 is lower on the page, the block is moved to Y 0 instead.
                        // For example, TitleBlockTop 80 with GraphY1 90 puts the block at 0.
                        tmpY = (int)row.Field<float>("TitleBlockTop");
                        tmpX = (int)row.Field<float>("TitleBlockLeft");

                        tblk.Location = new Point(tmpX, tmpY);

                        // Make sure the Title Block is not overlaping the plot.
                        tmpY = row.Field<short>("GraphY1");
                        if (tmpY > tblk.Location.Y)
                        {
                            tblk.Location = new Point(tmpX, 0);
                        }

                        // The border style is chosen from the same flag: a visible block gets no
                        // border, and a hidden one gets a single-line border.
                        tblk.Visible = row.Field<bool>("TitleBlockBorder");
                        tblk.BorderStyle = (tblk.Visible)
                                               ? System.Windows.Forms.BorderStyle.None
                                               : System.Windows.Forms.BorderStyle.FixedSingle;

                        // Calc the Size as percent of original size
                        tmpY = row.Field<short>("GraphY2");
                        // Layout values are treated as percentages of the page. For example,
                        // GraphY2 85 gives a title block 100 wide and 15 high.
                        tblk.size = new Size(100, 100 - tmpY);

                        // Widths are just taken as a percent since Bitmaps will scale to fit
                        rpt.Annotations.Add(tblk);

                        // Landscape is the inverse of the legacy isPortrait flag.
                        rpt.PageSettings.Landscape = !row.Field<bool>("isPortrait");

                        // Set up Title Block Title
                        Annotation ann = new Annotation();
                        ann.Name = "text1";
                        ann.Visible = true;
                        // The four lines are joined with CRLF, and a null field adds nothing. So
                        // if all four are null the text is only line breaks, and the whitespace
                        // test below leaves the annotation out.
                        ann.Text = row.Field<string>("CompanyName1");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName2");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName3");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName4");

                        // Truncate the text if it is too long (at 512, there is room for a potential 14
                        // legacy fields)
                        if (ann.Text.Length > MaxTitleTextLength)
                        {
                            ann.Text = ann.Text.Substring(0, MaxTitleTextLength);
                        }

                        ann.font = getFont(row.Field<string>("CompanyNameFont1"));
                        tmpX = (int)row.Field<float>("TitleLinesLeftMargin");
                        tmpY = (int)row.Field<float>("TitleLinesRightMargin");
                        ann.Location = new Point(tmpX, tblk.Location.Y);
                        // The box runs from the left margin to the right margin, minus 2, and is 2
                        // shorter than the title block. For example, margins 5 and 60 with a
                        // height of 15 give 53 by 13.
                        ann.size = new Size(tmpY - tmpX - 2, tblk.size.Height - 2);
                        if (!string.IsNullOrWhiteSpace(ann.Text))
                        {
                            rpt.Annotations.Add(ann);
                        }

                        // Set up Title Block Refs
                        ann = new Annotation();
                        ann.Name = "text2";
                        ann.Visible = true;
                        ann.Text = row.Field<string>("CompanyName5");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName6");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName7");
                        ann.Text += "\r\n" + row.Field<string>("CompanyName8");
                        ann.font = getFont(row.Field<string>("CompanyNameFont5"));

                        // Truncate the text if it is too long (at 512, there is room for a potential 14
                        // legacy fields)
                        if (ann.Text.Length > MaxTitleTextLength)
                        {
                            ann.Text = ann.Text.Substring(0, MaxTitleTextLength);
                        }

                        tmpX = (int)row.Field<float>("TitleLinesRightMargin");
                        ann.Location = new Point(tmpX, tblk.Location.Y);
                        // The second text box runs from the right margin to 100. For example, a
                        // margin of 60 gives a width of 38.
                        ann.size = new Size(100 - tmpX - 2, tblk.size.Height - 2);
                        if (!string.IsNullOrWhiteSpace(ann.Text))
                        {
                            rpt.Annotations.Add(ann);
                        }

                        // *** Set up Logo Image ***
                        if (row.Field<bool>("LogoEnable"))
                        {
                            // Any failure here, such as a missing image file or a null position
                            // field, skips the logo and leaves the rest of the report as it is.
                            try
                            {
                                ann = new Annotation();
                                ann.Name = "logo";
                                ann.Visible = true;
                                var fName = row["CompanyIcon"].ToString();
                                ann.image = Image.FromFile(fName);
                                tmpX = (int)row.Field<float>("LogoLeft");
                                tmpY = (int)row.Field<float>("LogoRight");
                                ann.Location = new Point(tmpX, tblk.Location.Y);
                                // The width comes from LogoLeft/LogoRight; the height first set
                                // from the title block is then replaced by LogoBottom minus
                                // LogoTop.
                                ann.size = new Size(tmpY - tmpX, tblk.size.Height - 2);
                                tmpX = (int)row.Field<float>("LogoTop");
                                tmpY = (int)row.Field<float>("LogoBottom");
                                ann.size = new Size(ann.size.Width, tmpY - tmpX);
                                ann.Visible = true;
                                if (ann.image != null)
                                {
                                    rpt.Annotations.Add(ann);
                                }
                            }
                            catch
                            {
                                // Missing Logo File
                            }
                        }

                        rpt.ShowAnnotations = row.Field<bool>("ShowTitleBlock");

                        // The title block is always in the list, so a count of 2 or less means at
                        // most one text or logo item was added. In that case all annotations are
                        // removed and hidden.
                        if (rpt.Annotations.Count <= 2)
                        {
                            rpt.Annotations.Clear();
                            rpt.ShowAnnotations = false;
                        }

                        // The report is collected as soon as it is created; later rows add plots
                        // to this same object, so they are saved with it.
                        reportCollection.Add(rpt);
                    }

                    // *** Plot Data ***
                    if (row.Field<bool>("Invisible"))
                    {
                        continue;
                    }

                    plt = new Plot();

                    // The legacy short is narrowed to a byte.
                    plt.AutoIncludes = (byte)row.Field<short>("Floats");
                    plt.ChartAutoTitle = row.Field<bool>("AutoGraphTitle");
                    plt.ChartTitle = row.Field<string>("GraphTitle");
                    plt.DataAutoScale = !row.Field<bool>("YScaleManual");
                    plt.DataAutoTitle = row.Field<bool>("AutoDataTitle");

                    plt.DataTitle = row.Field<string>("YTitle");
                    plt.DataScaleMax = (float)row.Field<double>("YMax");
                    plt.DataScaleMin = (float)row.Field<double>("YMin");
                    plt.DataUnitMajor = (float)row.Field<double>("YInc");
                    plt.DataUnitMinor = (float)row.Field<double>("YSkip");

                    plt.DepthTitle = row.Field<string>("XTitle");
                    plt.DepthAutoScale = !row.Field<bool>("XScaleManual");
                    plt.DepthScaleMax = (float)row.Field<double>("XMax");
                    plt.DepthScaleMin = (float)row.Field<double>("XMin");
                    plt.DepthUnitMajor = (float)row.Field<double>("XInc");
                    plt.DepthUnitMinor = (float)row.Field<double>("XSkip");

                    plt.InitialSurveyID = row.Field<int>("InitialSet");

                    plt.IsVertical = row.Field<bool>("IsPortrait");
                    plt.TitleFont = getFont(row.Field<string>("GraphFont"));
                    plt.AxisFont = getFont(row.Field<string>("AxisScaleFont"));
                    plt.LegendFont = getFont(row.Field<string>("AxisTitleFont"));

                    // Convert Z coordinates for upper left
                    tmpX = row.Field<short>("GraphX1");
                    // If the title block is shown and its top is above the plot's top, the plot is
                    // moved up to Y 0. Annotations[0] is the title block, because it is always
                    // added first.
                    tmpY = row.Field<short>("GraphY1");

                    plt.Location = new Point(tmpX, tmpY);

                    if (rpt.ShowAnnotations)
                    {
                        if (rpt.Annotations[0].Location.Y < tmpY)
                        {
                            tmpY = 0;
                            plt.Location = new Point(tmpX, tmpY);
                        }
                    }

                    // Convert Z coordinates for lower right into a size
                    tmpX = row.Field<short>("GraphX2") - tmpX;
                    tmpY = row.Field<short>("GraphY2") - tmpY;
                    plt.Size = new Size(tmpX, 100);
                    if (tmpX > tmpY)
                    {
                        plt.Size = new Size(100, tmpY);
                    }

                    plt.PlotAxis = getPlotAxis(row.Field<short>("PlotAxis"));

                    plt.UnitsConversion = row.Field<float>("CF");

                    // Set up New Scale for Consistency with Digdata
                    DepthUnits = row.Field<float>("DepthUnits");
                    // The float is truncated, so 1 maps to Metric, 2 to English, and any other
                    // value to Auto.
                    var tmpI = (int)DepthUnits;
                    if (tmpI == 1)
                    {
                        plt.PreferredUnits = Plot.ChartUnits.Metric;
                    }
                    else if (tmpI == 2)
                    {
                        plt.PreferredUnits = Plot.ChartUnits.English;
                    }
                    else
                    {
                        plt.PreferredUnits = Plot.ChartUnits.Auto;
                    }

                    plt.PlotType = getGraphType(row.Field<short>("GraphType"));

                    plt.ShowElevation = row.Field<bool>("IsElevation");
                    plt.ShowLegendTime = row.Field<bool>("ShowLegendTimes");
                    // Only "B" turns SumFromTop off; any other text, including null, turns it on.
                    SummationFrom = row.Field<string>("SumFrom") == "B" ? 0 : 1;
                    plt.SumFromTop = SummationFrom != 0;

                    plt.UseBiasShift = row.Field<bool>("UseOffset");
                    // Both depth options come from the same legacy AutoDepthAdjust flag.
                    plt.UseDepthCorrection = row.Field<bool>("AutoDepthAdjust");
                    plt.UseDepthOffset = row.Field<bool>("AutoDepthAdjust");
                    plt.UseOrientation = row.Field<bool>("UseOrientation");
                    plt.UseRotation = row.Field<bool>("UseRotation");
                    plt.UseSensitivity = row.Field<bool>("UseSensitivity");
                    plt.UseSpiral = row.Field<bool>("UseSpiral");
                    plt.UseSurveyOffset = false;

                    // Each of the five zones is stored as depth steps and converted by multiplying
                    // by the installation's DepthInterval. For example, an interval of 0.5 with
                    // start 4 and stop 20 gives a top of 2 and a bottom of 10. A zone is kept only
                    // if its top is 0 or more and its bottom is above 0.
                    if (plt.PlotType == Plot.Type.Time)
                    {
                        // Add Time Zones to the Plot
                        Zone aZone = new Zone();
                        aZone.PlotID = plt.PlotID;
                        aZone.ZoneNum = 1;
                        aZone.Top = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStart0"));
                        aZone.Bottom = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStop0"));
                        if (aZone.Top >= 0 && aZone.Bottom > 0)
                            plt.Zones.Add(aZone);

                        aZone = new Zone();
                        aZone.PlotID = plt.PlotID;
                        aZone.ZoneNum = 2;
                        aZone.Top = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStart1"));
                        aZone.Bottom = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStop1"));
                        if (aZone.Top >= 0 && aZone.Bottom > 0)
                            plt.Zones.Add(aZone);

                        aZone = new Zone();
                        aZone.PlotID = plt.PlotID;
                        aZone.ZoneNum = 3;
                        aZone.Top = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStart2"));
                        aZone.Bottom = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStop2"));
                        if (aZone.Top >= 0 && aZone.Bottom > 0)
                            plt.Zones.Add(aZone);

                        aZone = new Zone();
                        aZone.PlotID = plt.PlotID;
                        aZone.ZoneNum = 4;
                        aZone.Top = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStart3"));
                        aZone.Bottom = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStop3"));
                        if (aZone.Top >= 0 && aZone.Bottom > 0)
                            plt.Zones.Add(aZone);

                        aZone = new Zone();
                        aZone.ZoneNum = 5;
                        aZone.PlotID = plt.PlotID;
                        aZone.Top = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStart4"));
                        aZone.Bottom = (float)(rpt.inclinometer.DepthInterval * row.Field<short>("ZoneStop4"));
                        if (aZone.Top >= 0 && aZone.Bottom > 0)
                            plt.Zones.Add(aZone);
                    }

                    // Import any Include/Exclude Surveys stored in the calculated data table
                    // tblGraphData also contains data for Figure and Tables/Dials so we need to
                    // make sure we are only importing data for a plot
                    try
                    {
                        // Only rows with a negative Include or Exclude are fetched. Each row is
                        // matched to a survey of this installation by Rdg_Set.
                        var SQLSty = "Select * from tblGraphData where GraphCode = " + row["GraphID"] +
                                         " and (Include < 0 or Exclude < 0) order by Survey";
                        var data = OldDB.GetDataTable(SQLSty);
                        foreach (DataRow drow in data.Rows)
                        {
                            var survNum = drow.Field<short>("Survey");
                            foreach (Survey srv in inst.Surveys)
                            {
                                if (srv.Rdg_Set == survNum)
                                {
                                    // Okay we found it.. add it to the include/exclude list
                                    if (drow.Field<bool>("Include"))
                                    {
                                        // Include
                                        plt.AlwaysInclude.Add(srv.SurveyID);
                                        break;
                                    }

                                    if (drow.Field<bool>("Exclude"))
                                    {
                                        // Exclude
                                        plt.AlwaysExclude.Add(srv.SurveyID);
                                        break;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        StatusLog.addToStatusLog(ex);
                    }

                    // For example, Floats 0 with no explicit includes becomes 2.
                    if (plt.AutoIncludes <= 0 && plt.AlwaysInclude.Count == 0)
                    {
                        // If you don't have any Auto-Includes and none explicitly included, then
                        // choose the last one since this is default.
                        plt.AutoIncludes = 2;
                    }

                    rpt.Plots.Add(plt);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }
            }

            // Save the Reports
            foreach (Report rep in reportCollection)
            {
                // The ID returned by AddReport is written back onto each report object.
                rep.ReportID = NewDB.AddReport(rep, true);
            }

            return NumRows;
        }

        /// <summary>
        /// Reads a legacy "Name,Size" string, such as "Name,12", into a font of that family and
        /// integer size. A blank string gives SystemFonts.CaptionFont. A string with no comma or a
        /// non-integer size such as "10.5" throws.
        /// </summary>
        static Font getFont(string DMMFont)
        {
            Font retVal = SystemFonts.CaptionFont;
            if (!string.IsNullOrWhiteSpace(DMMFont))
            {
                // Split Font Settings into Separate Settings at comma
                var fntConfig = DMMFont.Split(',');
                retVal = new Font(fntConfig[0], Int32.Parse(fntConfig[1]));
            }

            return retVal;
        }

        /// <summary>
        /// Legacy graph codes 1 to 7 map to the plot types below. Any other code, including 0,
        /// gives Profile.
        /// </summary>
        static Plot.Type getGraphType(int DMMType)
        {
            var retVal = Plot.Type.Profile;
            switch (DMMType)
            {
                case 1:
                    retVal = Plot.Type.Profile_Change;
                    break;
                case 2:
                    retVal = Plot.Type.Tilt_Change;
                    break;
                case 3:
                    retVal = Plot.Type.Profile;
                    break;
                case 4:
                    retVal = Plot.Type.Tilt;
                    break;
                case 5:
                    retVal = Plot.Type.Checksum;
                    break;
                case 6:
                    retVal = Plot.Type.Difference_Checksum;
                    break;
                case 7:
                    retVal = Plot.Type.Time;
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Legacy axis codes 1 to 4 map to A, B, Magnitude and Angle. Any other value falls back to
        /// A.
        /// </summary>
        static Plot.Axis getPlotAxis(int DMMAxis)
        {
            Plot.Axis retVal = Plot.Axis.A;
            switch (DMMAxis)
            {
                case 1:
                    retVal = Plot.Axis.A;
                    break;
                case 2:
                    retVal = Plot.Axis.B;
                    break;
                case 3:
                    retVal = Plot.Axis.Magnitude;
                    break;
                case 4:
                    retVal = Plot.Axis.Angle;
                    break;
            }

            return retVal;
        }

        #endregion
    }
}
