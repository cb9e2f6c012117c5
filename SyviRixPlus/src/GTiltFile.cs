/*
 * Reads a fixed-layout text export of inclinometer readings into the inherited inclinometer
 * object. A header of numbered lines sets units, depth range, constants and the survey count; each
 * survey block is a fixed run of header lines followed by one data line per depth; an optional
 * trailing spiral block holds one angle per depth. Import drives the sequence, and importHeader
 * must run first because it sets numDepths and numSurveys, which every later reader uses to know
 * how many lines to consume. The survey readers each create mySurvey, and the data readers then
 * write its depth count and pass count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    /// <summary>
    /// Format-specific reader that reuses the inherited inclinometer, survey, name and
    /// number-format members, and adds the survey and spiral block readers.
    /// </summary>
    public class GTiltFile : TransferFile
    {
        #region Constructors
        public GTiltFile()
        {
        }
        /// <summary>
        /// Imports at once with deleteOnImport false and discards the result, so callers learn what
        /// was read only from the inclinometer's surveys.
        /// </summary>
        public GTiltFile(string FileName)
            : this()
        {
            Import(FileName, false);

        }
        #endregion

        #region Import Function
        private int numDepths;
        /// <summary>
        /// Survey count from the last header line; it is the loop count in Import and the target
        /// that Surveys.Count must reach.
        /// </summary>
        private int numSurveys;
        /// <summary>
        /// Returns true only when every survey announced in the header was added and the file was
        /// read without an error. The spiral survey is read only after that; a spiral block that is
        /// short of records is left out without changing the return value.
        /// </summary>
        public override bool Import(string FileName, bool deleteOnImport = false)
        {
            bool didImport = false;
            if (FileName.Length >= 0)
            {
                // The file name up to its first dot names the file in the prompt and is the first
                // fallback for a blank site.
                myName = FileName.Split('\\', '/').Last().Split('.')[0];
                // The reader is opened before the try block, so an exception from opening the file
                // reaches the caller instead of the message box below.
                StreamReader strm = new StreamReader(FileName);
                try
                {
                    if (importHeader(strm))
                    {
                        // Blocks are read strictly one after another, and each call consumes
                        // exactly one block's lines, so the blocks must follow each other with no
                        // extra lines between them.
                        for (int i = 0; i < numSurveys; i++)
                        {
                            importSurvey(strm);
                        }
                    }
                    // When the user refuses the header, the survey loop is skipped, so the count
                    // normally falls short and both the spiral read and the deletion are skipped.
                    didImport = myInclinometer.Surveys.Count == numSurveys;
                    if (didImport)
                    {
                        importSpiral(strm);
                    }
                    // The file is deleted only when every announced survey was imported.
                    if (deleteOnImport && didImport)
                    {
                        // remove source file -- import may be erroneous

                        File.Delete(FileName);
                    }
                }
                catch (Exception e)
                {
                    didImport = false;
                    // Any exception from the header, survey or spiral readers lands here, so one
                    // malformed date or time fails the whole import even though earlier surveys
                    // were already added.
                    MessageBox.Show("Error importing file: " + FileName, "Import File error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    StatusLog.addToStatusLog(e);
                }
                finally
                {
                    if (strm != null)
                        strm.Close();
                }
            }
            return didImport;
        }
        /// <summary>
        /// Reads the header lines in fixed order and returns whether site and name are both
        /// non-blank, after letting the user fix them in a dialog.
        /// </summary>
        protected override bool importHeader(StreamReader strm)
        {
            bool canContinue = false;
            double doublefloat;
            int integer;
            string record = strm.ReadLine();//line 1 - inclinometer name
            myInclinometer.InclinometerName = record.Trim();
            record = strm.ReadLine(); //line 2 - site
            myInclinometer.Site = record.Trim();
            record = strm.ReadLine();//line 3 - blank
            record = strm.ReadLine();//line 4 - 
            // Site falls back first to the file name and then to the description; for example, a
            // blank site in "C:\data\B12.gtl" becomes "B12".
            if (myInclinometer.Site == "")
                myInclinometer.Site = myName;
            myInclinometer.Description = record.Trim();
            if (myInclinometer.Site == "")
                myInclinometer.Site = myInclinometer.Description;
            record = strm.ReadLine();// line 5 - E(m) vs I(ft)
            // Any letter e in either case on this line selects metric units; any other text
            // selects feet.
            if (record.ToUpper().Contains('E'))
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Meters;
                myInclinometer.DepthInterval = 2.0F;
                myInclinometer.InstrumentConstant = 20000;
            }
            else
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                myInclinometer.DepthInterval = 0.5F;
                myInclinometer.InstrumentConstant = 25000;
            }
            record = strm.ReadLine();  // line 6 - First reading
            // A number that fails to parse leaves 0, so an unreadable first reading gives DepthTop
            // 0.
            double.TryParse(record.Trim(), numberStyle, numberFormat, out doublefloat);
            myInclinometer.DepthTop = (float)doublefloat;
            record = strm.ReadLine();  // line 7 - Offset
            double.TryParse(record.Trim(), numberStyle, numberFormat, out doublefloat);
            myInclinometer.DepthOffset = doublefloat;
            record = strm.ReadLine();  // line 8 - Nr of readings
            record = record.Trim();
            // Only the text before the first space is counted; for example, "0025 readings" gives
            // 25.
            integer = record.IndexOf(' ');
            if (integer > 0)
                record = record.Substring(0, integer);
            int.TryParse(record, numberStyle, numberFormat, out integer);
            numDepths = integer;
            // Example: in feet with top 0.5 and 25 depths, bottom = 0.5 × 24 + 0.5 = 12.5.
            myInclinometer.DepthBottom = myInclinometer.DepthInterval * (numDepths - 1) + myInclinometer.DepthTop;
            record = strm.ReadLine();  // line 9 - Nr of channels..leave  
            record = strm.ReadLine();  // line 10 - Polar Moment
            double.TryParse(record.Trim(), numberStyle, numberFormat, out doublefloat);
            myInclinometer.Elevation = doublefloat;
            record = strm.ReadLine();
            int.TryParse(record.Trim(), numberStyle, numberFormat, out integer);
            myInclinometer.OrientationCorrection = (short)integer;
            record = strm.ReadLine();
            double.TryParse(record.Trim(), numberStyle, numberFormat, out doublefloat);
            myInclinometer.InstrumentConstant = (int)(doublefloat * 2);
            record = strm.ReadLine();  // line 13 -- number of surveys to follow
            int.TryParse(record.Trim(), numberStyle, numberFormat, out integer);
            numSurveys = integer;

            // Site can still be blank here only if the file name and the description were also
            // blank.
            canContinue = myInclinometer.Site != "" && myInclinometer.InclinometerName != "";
            if (!canContinue)
            {
                // site or name are blank
                if (MessageBox.Show("Invalid Site or Inclinometer name in file: " + myName + "." +
                    "  Edit Inclinometer and continue?.", "Import GTilt File", MessageBoxButtons.OKCancel) == DialogResult.OK)
                {
                    // Blanks are filled before the dialog: the name from the description, then the
                    // site from the name. The dialog edits the inclinometer in place, and Cancel
                    // in either box returns false.
                    if ((myInclinometer.InclinometerName == "") && myInclinometer.Description != "")
                        myInclinometer.InclinometerName = myInclinometer.Description;
                    if ((myInclinometer.Site == "") && myInclinometer.InclinometerName != "")
                        myInclinometer.Site = myInclinometer.InclinometerName;
                    InclinometerDialog aDialog = new InclinometerDialog(myInclinometer);
                    canContinue = aDialog.ShowDialog() == DialogResult.OK;
                }
            }
            StatusLog.addToStatusLog("GTiltFile.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.DEBUG);
            return canContinue;
        }
        /// <summary>
        /// Reads one survey block of fourteen header lines plus its data lines into a new mySurvey
        /// and adds it to the inclinometer.
        /// </summary>
        protected bool importSurvey(StreamReader strm)
        {
            bool didImport = false;
            string record;
            string field = "";
            float tempFloat = 0.0f;
            int month = 0, day = 0, year = 0;
            int hour = 0, minute = 0;
            mySurvey = new Survey();

            mySurvey.Actl_Cnst = myInclinometer.InstrumentConstant;
            field = strm.ReadLine();//line 1 - data type -npt impoirted
            field = strm.ReadLine();//line 2 -  - by date
            record = field.Trim();
            //record parse date and time mm/dd/yy hh:mm(s)
            // the date string is either 6 or 8 charactors- 2-4 digit year
            int.TryParse(record.Substring(0, 2), out month);
            int.TryParse(record.Substring(2, 2), out day);
            int.TryParse(record.Substring(4), out year);
            // Two-digit years above 50 go to the 1900s and all others to the 2000s; for example,
            // 98 gives 1998, and 50 gives 2050.
            if (100 > year)
            {
                if (50 < year)
                {
                    year += 1900;
                }
                else
                {
                    year += 2000;
                }
            }

            field = strm.ReadLine();//line 3 -  - file number
            if (string.IsNullOrWhiteSpace(field))
            {
                field = strm.ReadLine();//line 4 -  - time by time
                record = field.Trim();
                // The time is left-padded with zeros to four characters; for example, "930"
                // becomes "0930", giving 9:30, and "5" becomes "0005", giving 00:05.
                for (; record.Length <= 3; record = "0" + record) ;
                int.TryParse(record.Substring(0, 2), out hour);
                int.TryParse(record.Substring(2, 2), out minute);

            }
            else
            {
                record = field.Trim();
                for (; record.Length <= 3; record = "0" + record) ;
                int.TryParse(record.Substring(0, 2), out hour);
                int.TryParse(record.Substring(2, 2), out minute);
                field = strm.ReadLine();//line 4 -  - time by file no

            }
            // DateTime throws on out-of-range parts, such as month 0 from an unparsed date, and
            // that exception reaches the catch in Import.
            mySurvey.SurveyDateTime = new DateTime(year, month, day, hour, minute, 0);
            field = strm.ReadLine();//line 5 -  - start depth

            field = strm.ReadLine();//line 6 -  - waterlevel
            float.TryParse(field.Trim(), numberStyle, numberFormat, out tempFloat);
            mySurvey.WaterLevel = tempFloat;
            field = strm.ReadLine();//line 7 -  - 
            mySurvey.SensorSN = field.Trim();
            field = strm.ReadLine();//line 8 -  - angle off plumb
            field = strm.ReadLine();//line 9 -  - laser flag (not used)
            field = strm.ReadLine();//line 10 - break angle
            field = strm.ReadLine();//line 11 - tilt
            field = strm.ReadLine();//line 12 - name
            mySurvey.Operator = field.Trim();
            field = strm.ReadLine();//line 13 - comments
            field = strm.ReadLine();//line 14 - ---
            // Only a survey already typed Spiral gets one pass here; importData can still lower
            // the count to one from the data.
            mySurvey.NumPasses = 2;  // two passes unless spiral
            if (mySurvey.SurveyType == Survey.SensorType.Spiral)
                mySurvey.NumPasses = 1;
            StatusLog.addToStatusLog("GTiltFile.ImportSurvey() Header imported " + mySurvey.SurveyDateTime.ToString(), StatusLog.LogLevel.DEBUG);
            mySurvey.SurveyData = importData(strm);
            // importData reads at most numDepths lines, so a survey cut short by the end of the
            // file is still added with fewer records.
            if (numDepths >= mySurvey.SurveyData.Count)
            {
                myInclinometer.Surveys.Add(mySurvey);
                didImport = true;
            }

            return didImport;
        }
        /// <summary>
        /// Reads up to numDepths lines of four integers (A_0, A_180, B_0, B_180), giving each line
        /// a depth that starts at DepthTop and rises by DepthInterval.
        /// </summary>
        protected override List<SurveyDataRecord> importData(StreamReader strm)
        {
            string record;
            string[] recordElements;
            int intTemp = 0;
            int elementIndex = 0;
            float depth = myInclinometer.DepthTop;

            SurveyDataRecord aDataRecord = new SurveyDataRecord();
            List<SurveyDataRecord> aList = new List<SurveyDataRecord>();
            for (int i = 0; i < numDepths; i++)
            {
                try
                {
                    record = strm.ReadLine();
                    // Reading stops at the end of the file, so the list may be short.
                    if (record == null)
                        break;
                    aDataRecord = new SurveyDataRecord();
                    aDataRecord.Depth = depth;
                    // Split on single spaces leaves empty entries where spaces repeat, and the
                    // while loops step over them; for example, "120  -35 40 8" yields "120", "",
                    // "-35", "40", "8".
                    recordElements = record.Trim().Split(' ');
                    elementIndex = 0;
                    // A token that fails to parse is stored as 0.
                    int.TryParse(recordElements[elementIndex].Trim(), out intTemp);
                    aDataRecord.A_0 = intTemp;
                    while (recordElements[++elementIndex] == "") ;
                    int.TryParse(recordElements[elementIndex].Trim(), out intTemp);
                    aDataRecord.A_180 = intTemp;
                    while (recordElements[++elementIndex] == "") ;
                    int.TryParse(recordElements[elementIndex].Trim(), out intTemp);
                    aDataRecord.B_0 = intTemp;
                    while (recordElements[++elementIndex] == "") ;
                    int.TryParse(recordElements[elementIndex].Trim(), out intTemp);
                    aDataRecord.B_180 = intTemp;
                    // A line with fewer than four numbers runs past the array end before this
                    // point; it is logged and dropped without advancing depth, so later records
                    // take the depths one interval shallower.
                    aList.Add(aDataRecord);
                    depth += myInclinometer.DepthInterval;
                    StatusLog.addToStatusLog("GTiltFile.ImportData() imported record: " + aDataRecord.ToString(), StatusLog.LogLevel.TEDIOUS);
                }
                catch (Exception E)
                {
                    StatusLog.addToStatusLog(E);
                }
            }
            // The depth count on the shared mySurvey is set to the number of parsed lines,
            // narrowed to short.
            mySurvey.Num_Depths = (short)aList.Count;
            StatusLog.addToStatusLog("GTiltFile.ImportData() imported " + aList.Count.ToString() + " Data Records", StatusLog.LogLevel.DEBUG);
            if (aList.Count >= 1)
            {
                // Zero 180-degree readings in both axes on the last record mark the survey as a
                // single pass.
                if ((aList.Last().A_180 == 0) && (aList.Last().B_180 == 0))
                {
                    mySurvey.NumPasses = 1;
                }
            }
            return aList;

        }

        /// <summary>
        /// Reads the optional spiral block after the last survey. A missing first line, or one with
        /// no '1' character, returns true and adds nothing.
        /// </summary>
        protected bool importSpiral(StreamReader strm)
        {
            // spiral reading frequently has a record count of 0001
            // and no depths - have to set file number for the survey 
            bool didImport = true;
            string record;
            string field = "";
            field = strm.ReadLine();//line 1 - data type -npt impoirted
            // The test passes if the character '1' appears anywhere in the line, as in the usual
            // "0001" count.
            if (field != null && field.Contains('1'))
            {
                didImport = false;

                mySurvey = new Survey();
                mySurvey.SurveyType=Survey.SensorType.Spiral;
                mySurvey.NumPasses = 1;

                mySurvey.Actl_Cnst = myInclinometer.InstrumentConstant;
                mySurvey.ReplacesSurvey = 1;

                field = strm.ReadLine();//line 2 -  - by date
                record = field.Trim();
                //record parse date and time mm/dd/yy hh:mm(s)
                // the date string is either 6 or 8 charactors- 2-4 digit year
                int month, day, year;
                int.TryParse(record.Substring(0, 2), out month);
                int.TryParse(record.Substring(2, 2), out day);
                int.TryParse(record.Substring(4), out year);
                if (100 > year)
                {
                    if (50 < year)
                    {
                        year += 1900;
                    }
                    else
                    {
                        year += 2000;
                    }
                }

                field = strm.ReadLine();//line 3 -  - time by file
                int hour, minute;
                record = field.Trim();
                // Unlike importSurvey, the time is not padded: missing parts stay 0, so "14" gives
                // 14:00.
                if (record.Length >= 2)
                {
                    int.TryParse(record.Substring(0, 2), out hour);
                }
                else
                {
                    hour = 0;
                }
                if (record.Length >= 4)
                {
                    int.TryParse(record.Substring(2, 2), out minute);
                }
                else
                {
                    minute = 0;
                }
                mySurvey.SurveyDateTime = new DateTime(year, month, day, hour, minute, 0);
                field = strm.ReadLine();//line 4 -  - 
                field = strm.ReadLine();//line 5 -  - 
                field = strm.ReadLine();//line 6 -  - 
                field = strm.ReadLine();//line 7 -  - serial #
                mySurvey.SensorSN = field.Trim();
                field = strm.ReadLine();//line 8 -  - 
                field = strm.ReadLine();//line 9 -  - 
                field = strm.ReadLine();//line 10 - 
                field = strm.ReadLine();//line 11 - 
                field = strm.ReadLine();//line 12 - 
                field = strm.ReadLine();//line 13 -operator
                mySurvey.Operator = field.Trim();
                StatusLog.addToStatusLog("GTiltFile.ImportSurvey() Spiral Header imported " + mySurvey.SurveyDateTime.ToString(), StatusLog.LogLevel.DEBUG);
                mySurvey.SurveyData = importSpiralData(strm);  // adds Surveydata
                // A spiral survey is added only when it holds exactly numDepths values; a short
                // block is discarded.
                if (numDepths == mySurvey.SurveyData.Count)
                {
                    myInclinometer.Surveys.Add(mySurvey);
                    didImport = true;
                }
            }
            return didImport;
        }

        /// <summary>
        /// Reads one decimal per depth line, multiplies it by 60 and truncates the result into A_0,
        /// leaving the other readings unset; for example, 1.26 gives 75.6, stored as 75.
        /// </summary>
        protected List<SurveyDataRecord> importSpiralData(StreamReader strm)
        {
            string record;
            float depth = myInclinometer.DepthTop;

            float fTemp = 0.0f;
            SurveyDataRecord aDataRecord = new SurveyDataRecord();
            List<SurveyDataRecord> aList = new List<SurveyDataRecord>();
            for (int i = 0; i < numDepths; i++)
            {
                try
                {
                    record = strm.ReadLine();
                    if (record == null)
                        break;
                    aDataRecord = new SurveyDataRecord();
                    aDataRecord.Depth = depth;
                    // An unparsable line stores 0 and still advances the depth, unlike a malformed
                    // line in importData.
                    float.TryParse(record.Trim(), numberStyle, numberFormat, out fTemp);
                    aDataRecord.A_0 = (int)((fTemp * 60.0f));
                    aList.Add(aDataRecord);
                    depth += myInclinometer.DepthInterval;
                    StatusLog.addToStatusLog("GTiltFile.ImportSprialData() imported record: " + aDataRecord.ToString(), StatusLog.LogLevel.TEDIOUS);
                }
                catch (Exception E)
                {
                    StatusLog.addToStatusLog(E);
                }
            }
            // The count is stored on the spiral mySurvey, and importSpiral then compares it with
            // numDepths.
            mySurvey.Num_Depths = (short)aList.Count;
            StatusLog.addToStatusLog("GTiltFile.ImportSprialData() imported " + aList.Count.ToString() + " Data Records", StatusLog.LogLevel.DEBUG);
            return aList;

        }
        #endregion
    }
}
