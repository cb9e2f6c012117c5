/*
 * Reads inclinometer survey text files into the inherited myInclinometer and mySurvey. Import
 * opens the file and sends names ending in .sit to importSiteFile. Any other file goes through
 * importSurveyHeader and then importData, and the survey is added when at least one reading
 * parsed. A new install, meaning no Inclinometer was passed in, takes its name from the file and
 * its depths and constant from the header, and succeeds only if the user confirms a dialog. Errors
 * are logged and end in a message box and a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    /// <summary>
    /// uses inherited properties: myInclinometer, mySurvey, myName, numberStyle, numberFormat
    /// </summary>
    class Incli2File : TransferFile
    {
        /// <summary>
        /// Cleared by the Inclinometer constructor. The file then only adds a survey, and the
        /// instrument's interval, depths and constant are left alone.
        /// </summary>
        bool isNewInstall = true;

        public Incli2File()
        {
        }

        /// <summary>
        /// Imports straight away while the new install flag is still true, so the name is taken
        /// from the file.
        /// </summary>
        public Incli2File(string FileName) : this()
        {
            Import(FileName, false);
        }

        public Incli2File(Inclinometer inst) : this()
        {
            myInclinometer = inst;
            isNewInstall = false;
        }

        public override bool Import(string FileName, bool deleteOnImport = false)
        {
            bool success = false;

            if (FileName.Length >= 0)
            {
                // Splits on both slash kinds so either path style works. The name runs up to the
                // first dot, so "site\BH1.v2.txt" gives "BH1".
                string[] pathParts = FileName.Split('\\', '/');
                if (pathParts.Length != 0 && isNewInstall)
                {
                    myName = pathParts[pathParts.Length - 1];
                    int dot = myName.IndexOf('.');
                    if (dot >= 0)
                    {
                        myName = myName.Substring(0, dot);
                    }
                    if (myInclinometer != null)
                    {
                        myInclinometer.InclinometerName = myName;
                    }
                }

                FileStream fs = null;
                StreamReader reader = null;
                try
                {
                    // FileShare.ReadWrite lets the file open even while another program has it
                    // open for writing.
                    fs = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    reader = new StreamReader(fs);

                    // Only the last four characters are checked, so ".sit" must be the extension.
                    if (FileName.Substring(FileName.Length - 4).Contains(".sit"))
                    {
                        success = importSiteFile(reader);
                    }
                    else if (importSurveyHeader(reader))
                    {
                        // importData reads up to the header's Num_Depths rows, stops early at end
                        // of stream and skips rows that fail to parse.
                        mySurvey.SurveyData = importData(reader);
                        if (mySurvey.SurveyData.Count > 0)
                        {
                            myInclinometer.Surveys.Add(mySurvey);
                            // Num_Depths is reset to the count of rows actually read, which can be
                            // fewer than the header gave.
                            mySurvey.Num_Depths = (short)mySurvey.SurveyData.Count;
                            success = true;
                        }
                        // A new install takes its top and bottom from the first and last reading,
                        // replacing the values computed from the header.
                        if (isNewInstall && success)
                        {
                            myInclinometer.Site = "Site";
                            myInclinometer.InstrumentConstant = mySurvey.Actl_Cnst;
                            myInclinometer.DepthTop = mySurvey.SurveyData.First().Depth;
                            myInclinometer.DepthBottom = mySurvey.SurveyData.Last().Depth;
                        }
                    }
                    fs.Close();

                    // Deletion follows only a read that found readings.
                    if (deleteOnImport && success)
                    {
                        File.Delete(FileName);
                    }
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
                finally
                {
                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }

            // A .sit file that failed to parse, a survey with no readings and an exception logged
            // above all arrive here with success false.
            if (!success)
            {
                MessageBox.Show("Error importing file: " + FileName, "Import file error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            // Cancelling the dialog makes Import return false, though the survey has already been
            // added to the inclinometer.
            if (isNewInstall && success)
            {
                InclinometerDialog dialog = new InclinometerDialog(myInclinometer);
                success = DialogResult.OK == dialog.ShowDialog();
            }

            return success;
        }

        /// <summary>
        /// Skips blank lines, then reads in order: site, a skipped line, description, a skipped
        /// line, a name line whose first ten characters are the name, and a units line where any
        /// 'm' means meters. A name line shorter than ten characters, or running out of lines,
        /// throws; the exception is logged and false is returned.
        /// </summary>
        protected bool importSiteFile(StreamReader strm)
        {
            bool success = false;
            string line = strm.ReadLine();
            while (string.IsNullOrEmpty(line) && !strm.EndOfStream)
            {
                line = strm.ReadLine();
            }

            try
            {
                myInclinometer.Site = line;
                line = strm.ReadLine();
                line = strm.ReadLine();
                myInclinometer.Description = line;
                line = strm.ReadLine();
                line = strm.ReadLine().Trim();
                myInclinometer.InclinometerName = line.Substring(0, 10).Trim();
                line = strm.ReadLine();
                myInclinometer.DepthUnits = line.Contains('m') ? Inclinometer.MeasurementUnits.Meters : Inclinometer.MeasurementUnits.Feet;

                StatusLog.addToStatusLog("Incli2File.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.DEBUG);

                success = true;
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }

            return success;
        }

        /// <summary>
        /// Same layout as importSiteFile, except that a name line of at least 20 characters also
        /// supplies the survey date, parsed from character 11 on.
        /// </summary>
        protected override bool importHeader(StreamReader strm)
        {
            bool success = false;
            string line = strm.ReadLine();
            while (string.IsNullOrEmpty(line) && !strm.EndOfStream)
            {
                line = strm.ReadLine();
            }

            try
            {
                myInclinometer.Site = line;
                line = strm.ReadLine();
                line = strm.ReadLine();
                myInclinometer.Description = line;
                line = strm.ReadLine();
                line = strm.ReadLine().Trim();
                myInclinometer.InclinometerName = line.Substring(0, 10).Trim();
                if (line.Length >= 20)
                {
                    mySurvey.SurveyDateTime = DateTime.Parse(line.Substring(11).Trim());
                }
                line = strm.ReadLine();
                myInclinometer.DepthUnits = line.Contains('m') ? Inclinometer.MeasurementUnits.Meters : Inclinometer.MeasurementUnits.Feet;

                StatusLog.addToStatusLog("Incli2File.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.DEBUG);

                success = true;
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }

            return success;
        }

        /// <summary>
        /// Starts a new Survey and reads, after any blank lines: reading set number, date, sensor
        /// serial, depth count, depth interval, top depth and instrument constant. The numeric
        /// fields have decimal commas turned into points before parsing.
        /// </summary>
        protected bool importSurveyHeader(StreamReader strm)
        {
            bool success = false;
            int numDepths, day, month;
            int year = 0;
            float value = 0f;

            mySurvey = new Survey();

            string line = strm.ReadLine();
            while (string.IsNullOrEmpty(line) && !strm.EndOfStream)
            {
                line = strm.ReadLine();
            }

            try
            {
                mySurvey.Rdg_Set = int.Parse(line);

                // date as dd?mm?yyyy
                line = strm.ReadLine();
                // Day, month and year come from characters 0–1, 3–4 and 6–9, so any separator
                // character works. A shorter line leaves the date unset.
                if (line.Length >= 10)
                {
                    day = int.Parse(line.Substring(0, 2));
                    month = int.Parse(line.Substring(3, 2));
                    year = int.Parse(line.Substring(6, 4));
                    mySurvey.SurveyDateTime = new DateTime(year, month, day);
                }

                line = strm.ReadLine();
                mySurvey.SensorSN = line;

                line = strm.ReadLine();
                if (int.TryParse(line, out numDepths))
                {
                    mySurvey.Num_Depths = (short)numDepths;
                }

                line = strm.ReadLine().Replace(',', '.');
                // If the interval fails to parse, the existing DepthInterval is used in the bottom
                // depth below.
                if (float.TryParse(line, numberStyle, numberFormat, out value) && isNewInstall)
                {
                    myInclinometer.DepthInterval = value;
                }
                if (isNewInstall)
                {
                    // Bottom is (count − 1) × interval plus the top added below: 21 depths at 0.5
                    // with a top of 1.0 give 10 + 1 = 11.
                    myInclinometer.DepthBottom = (numDepths - 1) * myInclinometer.DepthInterval;
                }

                line = strm.ReadLine().Replace(',', '.');
                if (float.TryParse(line, numberStyle, numberFormat, out value) && isNewInstall)
                {
                    myInclinometer.DepthTop = value;
                }
                // TryParse sets value to 0 on failure, so an unreadable top adds nothing to the
                // bottom depth.
                if (isNewInstall)
                {
                    myInclinometer.DepthBottom += value;
                }

                line = strm.ReadLine().Replace(',', '.');
                if (float.TryParse(line, numberStyle, numberFormat, out value))
                {
                    if (isNewInstall)
                    {
                        // The constant is truncated to an int, so 25000.7 becomes 25000.
                        myInclinometer.InstrumentConstant = (int)value;
                    }
                    mySurvey.Actl_Cnst = (int)value;
                }

                // Three lines are read past; only the third is kept, for the axis test below.
                line = strm.ReadLine();
                line = strm.ReadLine();
                line = strm.ReadLine();
                // '1' means biaxial, otherwise '0' means uniaxial, and one extra line follows. Both
                // are kept as inclinometer surveys; the survey types hold no axis count.
                // Without either digit, this line is taken as that extra line, so the header is
                // one line shorter.
                if (line.Contains('0') || line.Contains('1'))
                {
                    mySurvey.SurveyType = Survey.SensorType.Inclinometer;
                    line = strm.ReadLine();
                }
                // Consumes the last header line so that importData starts at the first reading.
                line = strm.ReadLine();

                StatusLog.addToStatusLog("Incli2File.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.DEBUG);

                success = true;
            }
            catch (Exception e)
            {
                StatusLog.addToStatusLog(e);
            }

            return success;
        }

        /// <summary>
        /// cuts the next space separated field off the front of the line
        /// </summary>
        private static string nextField(ref string line)
        {
            // With no space in the line, IndexOf gives -1 and Substring throws, which importData
            // catches. For "1.5  12 -3" it returns "1.5" and leaves "12 -3".
            int space = line.IndexOf(' ');
            string field = line.Substring(0, space);
            line = line.Substring(space).Trim();
            return field;
        }

        protected override List<SurveyDataRecord> importData(StreamReader strm)
        {
            List<SurveyDataRecord> records = new List<SurveyDataRecord>();

            // Each row must hold depth, A0, A180, B0 and B180 separated by spaces.
            for (int n = 0; n < mySurvey.Num_Depths && !strm.EndOfStream; n++)
            {
                string line = strm.ReadLine().Trim().Replace(',', '.');
                try
                {
                    float depth = float.Parse(nextField(ref line), numberStyle, numberFormat);
                    int a0 = int.Parse(nextField(ref line));
                    int a180 = int.Parse(nextField(ref line));
                    int b0 = int.Parse(nextField(ref line));

                    int space = line.IndexOf(' ');
                    // B180 may end the line or be followed by further fields, which are ignored.
                    string lastField = (space > 0) ? line.Substring(0, space) : line;
                    int b180 = int.Parse(lastField);

                    SurveyDataRecord record = new SurveyDataRecord(depth, a0, a180, b0, b180);
                    records.Add(record);
                    StatusLog.addToStatusLog("Incli2File.ImportData() imported SurveyDataRecord: " + record.ToString(), StatusLog.LogLevel.VERBOSE);
                }
                catch (Exception e)
                {
                    StatusLog.addToStatusLog(e);
                }
            }

            return records;
        }
    }
}
