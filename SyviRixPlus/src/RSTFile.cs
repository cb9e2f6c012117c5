using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using SolnoVik;
using BelteVio;

namespace SyviRixPlus
{
    /// <summary>
    /// Class for standard RST file (from ProLog/DMM)
    /// </summary>
    public class RSTFile : TransferFile
    {
        private float fileVersion = 0;
        private bool isHorizontal = false; // track if it's horizontal sensor mode. If this is true (it was true) then B+/- record is SIN of the angle 
        private double conversionFactor = 100000000;

        /// <summary>
        /// constructor
        /// </summary>
        public RSTFile() : base()
        {
            // this will always use these settings. 
            myInclinometer.InstrumentConstant = (int)conversionFactor;
        }

        public RSTFile(string FileName) : this()
        {
            // import from stream form.
            Import(FileName, false);
        }


        // header:
        protected override bool importHeader(StreamReader strm)
        {
            // return value is true if it worked.
            bool retVal = false;
            string HeaderLine = "";

            string sTemp;
            char[] trimChars = { ' ', '\"' };
            HeaderLine = strm.ReadLine();

            // ProLog:  "INCLINOMETER DATA"
            // DMM: "DORIS INCLINOMETER DATA"
            while (HeaderLine == "" && (!HeaderLine.Contains("INCLINOMETER DATA") && !strm.EndOfStream))
            {
                HeaderLine = strm.ReadLine();
            }

            // A stream that ends right after the title line is rejected too, because no header
            // would follow.
            if (strm.EndOfStream || !HeaderLine.ToUpper().Contains("INCLINOMETER DATA"))
            {
                return false;
            }

            // file name header:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }
            // Only a v2 file has a File Version line. It is comma-separated, and the version sets
            // how many depth fields are read later.
            if (HeaderLine.Contains("File Version"))
            {
                // v2 file!
                float.TryParse(HeaderLine.Split(',')[1], numberStyle, numberFormat, out fileVersion);
                retVal = parseHeaderV2(strm);
            }
            else
            {
                // A v1 line holds the site name after the first colon. A line with no colon keeps
                // the whole line, since IndexOf returns -1.
                sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);
                myInclinometer.Site = (sTemp == "" ? myName : sTemp);

                retVal = parseHeaderV1(strm);
            }
            StatusLog.addToStatusLog("RSTFile.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.COMM);

            return retVal;
        }

        protected bool parseHeaderV1(StreamReader strm)
        {
            string HeaderLine = "";
            string sTemp;

            float fValue;

            char[] trimChars = { ' ', '\"' };

            // INCLINOMETER ID line:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }

            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);

            string sIncID = sTemp.Trim();
            myInclinometer.InclinometerName = (sIncID == "" ? myName : sIncID);

            mySurvey.NumPasses = 2;

            // PROBE SN line:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }

            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);
            // NumPasses needs to be adjusted because of it:
            mySurvey.NumPasses = (short)(sTemp.Length / 2);

            // DATE line:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }
            int nHour, nMinute, nDay, nMonth, nYear;
            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);
            // parse out date time:
            int.TryParse(sTemp.Substring(0, 2), numberStyle, numberFormat, out nHour);
            int.TryParse(sTemp.Substring(3, 2), numberStyle, numberFormat, out nMinute);
            int.TryParse(sTemp.Substring(9, 2), numberStyle, numberFormat, out nDay);
            int.TryParse(sTemp.Substring(12, 2), numberStyle, numberFormat, out nMonth);
            int.TryParse(sTemp.Substring(15, 2), numberStyle, numberFormat, out nYear);
            // see if it's a Y2K or a Y2.1K date (for 2-digit years)
            if (50 > nYear) nYear = nYear + 2000;
            else if (100 > nYear) nYear = nYear + 1900;
            // for 3-digit year: use as is.
            mySurvey.SurveyDateTime = new DateTime(nYear, nMonth, nDay, nHour, nMinute, 0);

            // MAX DEPTH line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);
            float.TryParse(sTemp, numberStyle, numberFormat, out fValue);
            myInclinometer.DepthBottom = (float)(fValue * -1.0); // depths are negative

            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            // INTERVAL line:
            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);
            float.TryParse(sTemp, numberStyle, numberFormat, out fValue);
            myInclinometer.DepthInterval = fValue;

            // DEPTH line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(':') + 1).Trim(trimChars);

            // Any 'M' in the depth text means metric, so this test runs before the SIN test. A
            // units text containing both goes to metric.
            if (sTemp.ToUpper().Contains('M'))
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Meters;
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.mm;
            }
            else if (sTemp.ToUpper().Contains("SIN"))
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.Sine;
            }
            else
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.inch;
            }

            StatusLog.addToStatusLog("RSTFile.parseHeaderV1() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.COMM);

            return true;
        }

        protected bool parseHeaderV2(StreamReader strm)
        {
            string HeaderLine = "";
            string sTemp;
            string[] stringSplits;
            float fValue;
            char[] trimChars = { ' ', '\"', ',' };

            // contents line:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }
            isHorizontal = HeaderLine.ToLower().Contains("horizontal");

            // site name: 
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }

            stringSplits = HeaderLine.Split(',');
            // Quotes and spaces are trimmed, and an empty second field falls back to myName. A
            // line with no comma throws here.
            sTemp = stringSplits[1].Trim(trimChars);
            myInclinometer.Site = (sTemp == "" ? myName : sTemp);


            // INCLINOMETER ID line:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }

            HeaderLine = HeaderLine.Substring(HeaderLine.IndexOf(',') + 1).Trim(trimChars);

            string sIncID = HeaderLine.Trim();
            myInclinometer.InclinometerName = (sIncID == "" ? myName : sIncID);

            // PROBE SN line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            sTemp = HeaderLine.Substring(HeaderLine.IndexOf(',') + 1).Trim(trimChars);
            mySurvey.SensorSN = sTemp;


            // empty line with format of rest of file
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }


            // DATE/TIME line, readings taken from bottom up:
            HeaderLine = strm.ReadLine();

            if (strm.EndOfStream)
            {
                return false;
            }
            //     1/24/2002,  13:34        

            int nHour, nMinute, nDay, nMonth, nYear;

            stringSplits = HeaderLine.Split(',');
            // The time is split at its colon, so "9:05" and "13:34" both read.
            string[] hourMinute = stringSplits[2].Trim(trimChars).Split(':');
            int.TryParse(hourMinute[0], numberStyle, numberFormat, out nHour);
            int.TryParse(hourMinute[1], numberStyle, numberFormat, out nMinute);

            stringSplits = stringSplits[1].Split('/');
            // m/d/y
            sTemp = stringSplits[1].Trim(trimChars);
            int.TryParse(stringSplits[0], numberStyle, numberFormat, out nMonth);
            int.TryParse(stringSplits[1], numberStyle, numberFormat, out nDay);
            int.TryParse(stringSplits[2], numberStyle, numberFormat, out nYear);

            mySurvey.SurveyDateTime = new DateTime(nYear, nMonth, nDay, nHour, nMinute, 0);

            // full DEPTH line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            stringSplits = HeaderLine.Split(',');

            float.TryParse(stringSplits[1], numberStyle, numberFormat, out fValue);
            myInclinometer.DepthBottom = (float)(fValue * -1.0); // depths are negative

            // The top depth is in a third field only after version 2.1. Older v2 files leave
            // DepthTop unchanged.
            if (fileVersion > 2.1)
            {
                float.TryParse(stringSplits[2], numberStyle, numberFormat, out fValue);
                myInclinometer.DepthTop = (float)(fValue * -1.0); // depths are negative
            }

            // INTERVAL line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            stringSplits = HeaderLine.Split(',');

            float.TryParse(stringSplits[1], numberStyle, numberFormat, out fValue);
            myInclinometer.DepthInterval = fValue;

            // DISTANCE UNITS line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            stringSplits = HeaderLine.Split(',');

            sTemp = stringSplits[1].Trim().ToUpper();

            if (sTemp.Contains('M'))
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Meters;
            }
            else
            {
                myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;
            }

            // DISPLAY UNITS line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }

            stringSplits = HeaderLine.Split(',');

            sTemp = stringSplits[1].Trim().ToUpper();

            if (sTemp.Contains('M'))
            {
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.mm;
            }
            else if (sTemp.ToUpper().Contains("SIN"))
            {
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.Sine;
            }
            else
            {
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.inch;
            }

            // conv units = deals with actl cnst as well.
            setConversionFactor(stringSplits[1]);

            // OPERATOR line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }
            stringSplits = HeaderLine.Split(',');
            mySurvey.Operator = stringSplits[1].Trim(trimChars);

            // COMMENTS line:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }
            // Text after the first 8 characters, the label, is taken as the description. A shorter
            // line leaves the description unchanged.
            if (HeaderLine.Length > 8)
            {
                myInclinometer.Description = HeaderLine.Substring(8).Trim(trimChars);
            }

            // blank line with column headers:
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }
            stringSplits = HeaderLine.Split(',');

            // version 1 cleaned up data with a few blank lines
            // and then the actual survey data.
            // this is between the column headers and the data 
            // version 2 removed this. But we need trimming here 
            // to support reading in both.
            // line with values units
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }
            stringSplits = HeaderLine.Split(',');

            // blank line
            HeaderLine = strm.ReadLine();
            if (strm.EndOfStream)
            {
                return false;
            }
            stringSplits = HeaderLine.Split(',');

            StatusLog.addToStatusLog("RSTFile.parseHeaderV2() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.COMM);

            return true;
        }

        // this takes the 'UNITS' string and sets:
        //  conversionFactor
        // ACTL_CNST and
        // DisplayUnits.
        private void setConversionFactor(string units)
        {
            // defaults
            mySurvey.Actl_Cnst = 100000000;
            conversionFactor = 100000000;
            char[] trimChars = { ' ', '\"' };

            units = units.ToLower().Trim().Trim(trimChars);

            // When the units string names the same unit as the depth units, only Actl_Cnst is
            // scaled by the interval, and conversionFactor stays at 100000000.
            if (myInclinometer.DepthUnits.ToString().ToLower() == units)
            {
                mySurvey.Actl_Cnst = (int)(conversionFactor * myInclinometer.DepthInterval);
                return;
            }
            // now, different resolutions.

            // mm (in .001 mm, because cm is our base)
            // in (39.370079)
            // ft (3280.839895 -- actually 3280.8398950131233), *12
            // sine (1.25 / 10 units), 
            //      this one in English 
            //      (for some reason, there seems
            //      to be quite a bit of error
            //      not sure what it is, but see the unit test).
            //          
            // Here are the conversions from inches to centimeters (1/20) by 20 uM
            // increments. This should further stabilize the transfer ( the DataConvert software)
            // for a GuideShaft to a double precision Ascii. These values are higher 
            // fidelity than 25/500 (2.54000508) they are seen below as 2.5400050800 for 20 uM and
            // 2.5400160020 for 200 uM and 2.5401270160 for 2000 uM resolution sensors, 
            // and manifest to 1 ppm and would result in a maximum observable abberration
            // between systems on 50 meters of casing to be 1.27 inches.  It may be feasible 
            // to discriminate shifts of survey data below a mm over a 50 meter column.
            // http://physics.nist.gov/cgi-bin/Units/unit_check.pl?unitx=centimeter&unity=inch&mode=conv 
            // http://physics.nist.gov/cgi-bin/Units/convert.pl
            // http://physics.nist.gov/cgi-bin/Units/outside_defs.pl (conversional precision statement)


            // depth in Metric, mm requested:
            if ((units.Contains("millimeter") || units.Contains("mm")) && myInclinometer.DepthUnits == Inclinometer.MeasurementUnits.Meters) //in mm
            {
                // convert: depth units from m to mm:
                // but keep setting as an integer
                conversionFactor = 100000;
                // The result must fit in an int. With conversionFactor 100000 and an interval of
                // 0.5 m this gives 100000 * 0.5 * 1000 = 50000000. An interval above about 21.4 m
                // would overflow the int range.
                mySurvey.Actl_Cnst = (int)(conversionFactor * myInclinometer.DepthInterval * 1000);
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.mm;
            }
            // depth in English, mm requested:
            else if ((units.Contains("millimeter") || units.Contains("mm")) && myInclinometer.DepthUnits == Inclinometer.MeasurementUnits.Feet)
            {
                // convert: depth units from ft to mm:
                // but keep setting as an integer
                conversionFactor = 100000;
                mySurvey.Actl_Cnst = (int)(conversionFactor * (myInclinometer.DepthInterval * 304.8));
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.mm;
            }
            // depth in Metric, inch requested
            else if (units.Contains("inch") && myInclinometer.DepthUnits == Inclinometer.MeasurementUnits.Meters)
            {
                conversionFactor = 100000;
                mySurvey.Actl_Cnst = (int)(conversionFactor * (myInclinometer.DepthInterval * 39.36996));
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.inch;
            }
            // depth in English, inch requested
            else if (units.Contains("inch") && myInclinometer.DepthUnits == Inclinometer.MeasurementUnits.Feet)
            {
                // An English interval is in feet, so multiplying by 12 gives inches. The factor is
                // lowered as for mm, as 100000000 * 24 for a 2 ft interval is beyond the int range.
                conversionFactor = 100000;
                mySurvey.Actl_Cnst = (int)(conversionFactor * (myInclinometer.DepthInterval * 12));
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.inch;
            }
            else if (units.Contains("sine"))
            {
                // For sine units, conversionFactor takes the same value as Actl_Cnst: 25000 for
                // metric depth and 20000 for English depth. A- and B- columns are then scaled by
                // that value as well.
                mySurvey.Actl_Cnst = (myInclinometer.DepthUnits == Inclinometer.MeasurementUnits.Meters ? 25000 : 20000);
                conversionFactor = mySurvey.Actl_Cnst;
                myInclinometer.DisplayUnits = Inclinometer.DataUnits.Sine;
            }
        }
        /// <summary>
        /// Read in the data section of a RST file
        /// </summary>
        /// <param name="strm"></param>
        protected override List<SolnoVik.SurveyDataRecord> importData(StreamReader strm)
        {
            // conversion constant for RST horizontal sensor:
            double degToRad = Math.PI / 180.0;
            double dTemp; // temporary place to store parsed values
            string line = "";
            string[] strColumnNames, strValues;

            SolnoVik.SurveyDataRecord record = new SolnoVik.SurveyDataRecord();
            List<SolnoVik.SurveyDataRecord> records = new List<SolnoVik.SurveyDataRecord>();

            // find the line in the file that starts the data section
            // could be "   DEPTH" or "   -DEPTH" (from hydrolab fileset(
            while (!line.ToUpper().Contains("DEPTH") && !strm.EndOfStream)
            {
                // Any line before the data header that mentions an A- or 180-degree column forces
                // two passes, overriding the count taken from the header.
                line = strm.ReadLine().ToUpper();
                if (line.Contains("A-") || line.Contains("180 D"))
                    mySurvey.NumPasses = 2;
            }

            strColumnNames = line.Trim().Split(',');

            // In a v1 file the units line comes right after the column names. Depth units and the
            // conversion factor are set here, which replaces the values from the v1 header.
            if (fileVersion < 2) // no units line in version 1
            {
                line = strm.ReadLine();
                strValues = line.Trim().Split(',');

                if (strValues[0].ToUpper().Contains('M'))
                {
                    myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Meters;
                }
                else
                {
                    myInclinometer.DepthUnits = Inclinometer.MeasurementUnits.Feet;
                }
                // setConversionFactor reads DepthInterval, so the interval must already be parsed
                // from the header before this call.
                setConversionFactor(strValues[1]);
            }
            // read the rest of the data lines:
            while (!strm.EndOfStream)
            {
                // loop through the data:
                try
                {
                    line = strm.ReadLine();
                    // Blank lines and lines that start with a comma carry no depth, so they are
                    // skipped before parsing.
                    if (line == "" || line.IndexOf(',') == 0)
                        continue; // skip lines without data
                    record = new SolnoVik.SurveyDataRecord();
                    strValues = line.Trim().Split(',');
                    // At most six columns are read, and strValues is indexed by the header column
                    // count. A data line with fewer fields than the header throws IndexOutOfRange,
                    // so the catch below drops the whole record.
                    for (int i = 0; i < strColumnNames.Length && i < 6; i++)
                    {
                        // A field that fails to parse leaves dTemp at 0 and is stored as zero. The
                        // record is not skipped.
                        double.TryParse(strValues[i], numberStyle, numberFormat, out dTemp);
                        // parse them all out, in the correct column.
                        if (strColumnNames[i].ToUpper().Contains("DEPTH"))
                            record.Depth = (float)((float)(dTemp) * -1.0);
                        else if (strColumnNames[i].Contains("A+"))
                            record.A_0 = (int)Math.Round(conversionFactor * dTemp);
                        else if (strColumnNames[i].Contains("A-"))
                            record.A_180 = (int)Math.Round(conversionFactor * dTemp);
                        else if (strColumnNames[i].Contains("B+"))
                            record.B_0 = (int)Math.Round(conversionFactor * dTemp);
                        else if (strColumnNames[i].Contains("B-"))
                            record.B_180 = (int)Math.Round(conversionFactor * dTemp);
                        else // in case they got our file name structure confused
                        {
                            switch (i)
                            {
                                case 0: // depth
                                    record.Depth = (float)((float)(dTemp) * -1.0);
                                    break;
                                case 1:
                                    record.A_0 = (int)Math.Round(conversionFactor * dTemp);
                                    break;
                                case 2:
                                    record.A_180 = (int)Math.Round(conversionFactor * dTemp);
                                    break;
                                case 3:
                                    // isHorizontal is set only by parseHeaderV2, so a v1 file
                                    // always takes the linear branch here. The sine path is
                                    // reached only when the column name has no B+/B- label and
                                    // falls back to position.
                                    if (isHorizontal)
                                    {
                                        // The sine of the angle is scaled by Actl_Cnst, not by
                                        // conversionFactor, so a horizontal B reading ends up as
                                        // sin(angle) times the survey constant. For example, 30
                                        // degrees with Actl_Cnst 100000000 gives 0.5 * 100000000 =
                                        // 50000000.
                                        record.B_0 = (int)(Math.Sin(dTemp * degToRad) * mySurvey.Actl_Cnst);
                                    }
                                    else
                                    {
                                        record.B_0 = (int)Math.Round(conversionFactor * dTemp);
                                    }

                                    break;
                                case 4:
                                    if (isHorizontal)
                                    {
                                        record.B_180 = (int)(Math.Sin(dTemp * degToRad) * mySurvey.Actl_Cnst);
                                    }
                                    else
                                    {
                                        record.B_180 = (int)Math.Round(conversionFactor * dTemp);
                                    }
                                    break;
                            }
                        }

                    } // end for loop through 
                    records.Add(record);
                    StatusLog.addToStatusLog("RSTFile.ImportData() imported record: " + record.ToString(), StatusLog.LogLevel.DEBUG);
                }
                catch (Exception EX)
                {
                    StatusLog.addToStatusLog(EX);
                }
            }
            // The count is cast to short, so more than 32767 records would wrap.
            mySurvey.Num_Depths = (short)records.Count;
            return records;
        }
    }
}
