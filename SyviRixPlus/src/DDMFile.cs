/*
 * Reads a DataMate-style text transfer file into the inclinometer and survey objects inherited
 * from TransferFile. The base class calls importHeader first: it reads twelve fixed-order "label:
 * value" lines, one field per line, and sets site, name, units, depths, instrument constant, date
 * and pass count. importData then continues on the same reader, skipping to the "Depth" column
 * heading and parsing each later line into a SurveyDataRecord with depth and four readings. The
 * two share numberFormat, which the header may switch before the depth lines are parsed, and
 * mySurvey.NumPasses, which the data step can lower to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    public class DDMFile : TransferFile
    {
        public DDMFile() : base() { }
        /// <summary>
        /// Imports the named file at construction; the meaning of the false argument lies in
        /// TransferFile.Import.
        /// </summary>
        public DDMFile(string FileName) : this() { this.Import(FileName, false); }

        /// <summary>
        /// Returns false as soon as the stream ends right after a header line is read, so a file
        /// whose data does not follow the header is rejected; fields set before that point stay
        /// set.
        /// </summary>
        protected override bool importHeader(StreamReader strm)
        {
            string str;
            float depth;
            double parsedConstant;
            int intConst;

            // Read Site from first line
            string line = strm.ReadLine();
            // Skip empty lines
            while ("" == line && !strm.EndOfStream)
                line = strm.ReadLine();
            // An input of only blank lines ends the loop at end of stream and returns false here.
            if (strm.EndOfStream)
                return false;
            // Text after the first colon is the value; a line with no colon gives IndexOf -1, so
            // the whole line is used.
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            myInclinometer.Site = ("" == str) ? "DataMate" : str;

            // Read Serial Number from second line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            // No linebreak in DataMate
            line = line.Substring(line.IndexOf(':') + 1).Trim();
            str = line ;
            myInclinometer.InclinometerName = ("" == str) ? "DataMate" : str;

            // The last space-separated token of the serial line is read as an integer, 0 if not
            // numeric; Actl_Cnst is replaced at the instrument-constant step, so only Rdg_Set
            // keeps this value.
            str = line.Substring(line.LastIndexOf(' ') + 1).Trim();
            int.TryParse(str, out intConst);
            mySurvey.Actl_Cnst = intConst;
            mySurvey.Rdg_Set = intConst;

            // Read A0 Direction from third line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            myInclinometer.A0Dir = headingToDegrees(str);

            // Read operator from fourth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            mySurvey.Operator = str;

            // Read sensor serial number from fifth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            mySurvey.SensorSN = str;

            // Read Sensor Type from sixth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            // Case-sensitive: any 'S' means digital, and anything else is analog. Both are
            // inclinometer surveys; the kind sets only the pass count below.
            bool digital = str.Contains('S');
            // Both sensor kinds are stored as the same survey type.
            mySurvey.SurveyType = Survey.SensorType.Inclinometer;

            // Read Metric from seventh line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            // Any 'M' in the value selects meters, so "Meters" and "M" both match; anything else
            // is feet.
            if (str.Contains('M'))
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Meters;
            else
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;

            // Read Instrument Constant from eighth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            // Parsed with whatever numberFormat is in effect before the depth lines adjust it; the
            // fraction is truncated, so 1.9 becomes 1, and an unparsable value gives 0.
            double.TryParse(str, numberStyle, numberFormat, out parsedConstant);
            intConst = (int)parsedConstant;
            mySurvey.Actl_Cnst = intConst;
            myInclinometer.InstrumentConstant = intConst;

            // Read Bottom Depth from ninth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            // The bottom-depth text decides the format for all later depths and readings: "30,5"
            // uses the current culture, "30.5" the invariant culture, and a value with neither
            // keeps the format already set.
            if (str.Contains(','))
                numberFormat = numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            else if (str.Contains('.'))
                numberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
            float.TryParse(str, numberStyle, numberFormat, out depth);
            myInclinometer.DepthBottom = depth;

            // Read Top Depth from tenth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            float.TryParse(str, numberStyle, numberFormat, out depth);
            myInclinometer.DepthTop = depth;

            // Read Depth Interval from eleventh line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            float.TryParse(str, numberStyle, numberFormat, out depth);
            myInclinometer.DepthInterval = depth;

            // Read Date/Time Collected from twelfth line
            line = strm.ReadLine();
            if (strm.EndOfStream)
                return false;
            str = line.Substring(line.IndexOf(':') + 1).Trim();
            int year, month, day, hour, min, sec;
            // Fields are taken at fixed offsets 0, 3, 6, 9 and 12 with seconds from offset 15 to
            // the end; a value shorter than 15 characters makes Substring throw.
            int.TryParse(str.Substring(0, 2), out year);
            int.TryParse(str.Substring(3, 2), out month);
            int.TryParse(str.Substring(6, 2), out day);
            int.TryParse(str.Substring(9, 2), out hour);
            int.TryParse(str.Substring(12, 2), out min);
            int.TryParse(str.Substring(15), out sec);
            // Two-digit years are windowed: 0 to 49 become 2000 to 2049, 50 to 99 become 1950 to
            // 1999, and 100 or more are kept as is.
            if (50 > year)
                year += 2000;
            else if (100 > year)
                year += 1900;
            // Any field left at 0 by a failed parse, such as month or day, makes this constructor
            // throw.
            mySurvey.SurveyDateTime = new DateTime(year, month, day, hour, min, sec);

            // Analog sensors get two passes and digital four; importData may later lower this to
            // one.
            mySurvey.NumPasses = 2;
            if (digital)
                mySurvey.NumPasses = 4;

            StatusLog.addToStatusLog("DDMFile.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.NORMAL_LOGGING);
            return true;
        }  // protected override bool importHeader(StreamReader strm)

        protected override List<SurveyDataRecord> importData(StreamReader strm)
        {
            float depth;
            int intA0, intA180, intB0, intB180;
            int field;

            // If this first line already contains "Depth", the skip loop below does not run.
            string line = strm.ReadLine();
            SurveyDataRecord newData = new SurveyDataRecord();
            List<SurveyDataRecord> surveyData = new List<SurveyDataRecord>();

            // read reading data
            while (!line.Contains("Depth") && !strm.EndOfStream)
            {
                line = strm.ReadLine();
            }

            // Each pass reads one line, so the loop stops after the last line of the file.
            while (!strm.EndOfStream)
            {
                try
                {
                    line = strm.ReadLine();
                    newData = new SurveyDataRecord();
                    field = 0;

                    // Splitting on single spaces turns runs of spaces into empty strings; "10.0
                    // -25 30" gives "10.0", "", "", "-25", "30", and the pre-increment loops below
                    // step over the empties.
                    string[] dataFields = line.Trim().Split(' ');

                    // Depth uses the format chosen in the header; a non-numeric token yields 0
                    // rather than an error.
                    float.TryParse(dataFields[0], numberStyle, numberFormat, out depth);
                    newData.Depth = depth;
                    while ("" == dataFields[++field]) ; // empty strings from multiple spaces
                    int.TryParse(dataFields[field].Trim(), out intA0);
                    newData.A_0 = intA0;

                    while ("" == dataFields[++field]) ; // empty strings from multiple spaces
                    int.TryParse(dataFields[field].Trim(), out intA180);
                    newData.A_180 = intA180;

                    while ("" == dataFields[++field]) ; // empty strings from multiple spaces
                    int.TryParse(dataFields[field].Trim(), out intB0);
                    newData.B_0 = intB0;

                    while ("" == dataFields[++field]) ; // empty strings from multiple spaces
                    int.TryParse(dataFields[field].Trim(), out intB180);
                    newData.B_180 = intB180;

                    // A line with fewer than five values runs past the array end, throws, and is
                    // logged in the catch below without being added.
                    surveyData.Add(newData);
                    StatusLog.addToStatusLog("DDMFile.ImportData() imported record: " 
                        + newData.ToString(), StatusLog.LogLevel.TRACE_LOGGING);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }
            }  // while not end of file

            // If the last record's 180 readings are zero, the survey is one-pass
            if (1 <= surveyData.Count && 0 == surveyData.Last().A_180 && 0 == surveyData.Last().B_180)
                mySurvey.NumPasses = 1;
            return surveyData;
        }  // protected override List<SurveyDataRecord> importData(StreamReader strm)
    }  // public class DDMFile : TransferFile
}
