/*
 * Reads a text export of inclinometer readings into the inherited myInclinometer and mySurvey
 * objects and a list of survey records. The file-name constructor passes the file to the inherited
 * Import. importHeader walks a fixed series of labelled header lines (site, name, date, time,
 * sensor serial) and takes the text after each colon. importData skips to the line holding FLEVEL
 * and parses each later comma-separated line into a depth and four readings. From the parsed
 * records it also sets the pass count and the depth top, bottom and interval.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using BelteVio;
using SolnoVik;

namespace SyviRixPlus
{
    public class GeokonFile : TransferFile
    {
        public GeokonFile() : base() { }
        public GeokonFile(String FileName) : this() { this.Import(FileName, false); }

        protected override bool importHeader(StreamReader strm)
        {
            String lin = "";
            String fieldValue;

            // The first non-blank line is read and dropped; if the stream ends here, the header
            // counts as failed.
            do { lin = strm.ReadLine(); }
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            if (strm.EndOfStream) { return false; }
            do { lin = strm.ReadLine(); } // [Array Data File]  ... expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            do { lin = strm.ReadLine(); } // Site: ...  expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            // The value is the text after the first colon. A line with no colon gives IndexOf -1,
            // so the whole line is taken. An empty site or name falls back to the fixed default
            // text.
            fieldValue = lin.Substring(lin.IndexOf(':') + 1).Trim();
            myInclinometer.Site = "" == fieldValue ? "Geokon" : fieldValue;

            do { lin = strm.ReadLine(); } // Name: E1...  expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            // Each end-of-stream check comes after the read, so a field line that is the last line
            // in the file also makes the header fail.
            if (strm.EndOfStream) { return false; }
            fieldValue = lin.Substring(lin.IndexOf(':') + 1).Trim();
            myInclinometer.InclinometerName = "" == fieldValue ?  "Geokon" : fieldValue;

            do { lin = strm.ReadLine(); } // Date: 10/3/2016 ... expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            if (strm.EndOfStream) { return false; }
            fieldValue = lin.Substring(lin.IndexOf(':') + 1).Trim();
            // Parts are read as month, day, year, so 10/3/2016 gives October 3. A part that fails
            // to parse stays 0, and a 0 month or day makes the DateTime constructor below throw.
            string[] dConv = fieldValue.Split(this.dateSeparators);
            int y, m, d;
            Int32.TryParse(dConv[0], out m);
            Int32.TryParse(dConv[1], out d);
            Int32.TryParse(dConv[2], out y);

            do { lin = strm.ReadLine(); } // Time: 12:54:45 AM ...  expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            if (strm.EndOfStream) { return false; }
            fieldValue = lin.Substring(lin.IndexOf(':') + 1).Trim();
            // A trailing AM or PM is split off the seconds and moves the hour to the 24-hour
            // clock, so "1:05:30 PM" gives 13:05:30 and "12:54:45 AM" gives 00:54:45.
            string[] tConv = fieldValue.Split(':', ' ');
            int hr, mins, s;
            Int32.TryParse(tConv[0], out hr);
            Int32.TryParse(tConv[1], out mins);
            Int32.TryParse(tConv[2], out s);
            bool pm = fieldValue.ToUpper().EndsWith("PM");
            if (pm || fieldValue.ToUpper().EndsWith("AM"))
                hr = hr % 12 + (pm ? 12 : 0);
            // Two-digit years are widened: 16 becomes 2016 and 87 becomes 1987, while a four-digit
            // year such as 2016 is kept.
            if (50 > y) { y += 2000; }
            else if (100 > y) { y += 1900; }
            mySurvey.SurveyDateTime = new DateTime(y, m, d, hr, mins, s);

            do { lin = strm.ReadLine(); } // Sensor SN: 20074 ... expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            if (strm.EndOfStream) { return false; }
            fieldValue = lin.Substring(lin.IndexOf(':') + 1).Trim();
            mySurvey.SensorSN = fieldValue;

            // The two lines before the data are skipped without their contents being checked.
            do { lin = strm.ReadLine(); } // depth header ... expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            do { lin = strm.ReadLine(); } // col headers ... expects
            while (String.IsNullOrWhiteSpace(lin) && !strm.EndOfStream);
            StatusLog.addToStatusLog("GeokonFile.ImportHeader() imported " + myInclinometer.Site + ", " + myInclinometer.InclinometerName, StatusLog.LogLevel.INFO);
            return true;
        }
        protected override List<SurveyDataRecord> importData(StreamReader strm)
        {
            float depth;
            int dataPt, j;
            string lin = strm.ReadLine();

            SurveyDataRecord tmpRec = new SurveyDataRecord();
            List<SurveyDataRecord> records = new List<SurveyDataRecord>();
            // Everything up to and including the first line containing FLEVEL is discarded, and
            // the reads in the loop below start at the line after it.
            while (!lin.Contains("FLEVEL") && !strm.EndOfStream) // seek end of the dumb meta data section
            { lin = strm.ReadLine(); }
            while (!strm.EndOfStream) // import the actual data records
            {
                // A line with too few columns throws IndexOutOfRangeException once j passes the
                // end. The catch logs it and drops only that line, and reading goes on.
                try
                {
                    lin = strm.ReadLine();
                    // Lines containing nan in any letter case, and blank lines, are skipped
                    // without making a record.
                    if (lin.ToLower().Contains("nan") || String.IsNullOrWhiteSpace(lin)) continue;
                    tmpRec = new SurveyDataRecord();      j = 0;
                    String[] vals = lin.Trim().Split(',');
                    Single.TryParse(vals[0], numberStyle, numberFormat, out depth);        tmpRec.Depth = depth ;
                    // Each do-while moves j past empty fields, so the four readings are the next
                    // four non-empty columns after the depth. For example, 10.0,,120,-30,,45,-12
                    // gives A_0 120, A_180 -30, B_0 45 and B_180 -12. A reading that fails to
                    // parse becomes 0.
                    do { } while (vals[++j] == "");     Int32.TryParse(vals[j].Trim(), out dataPt); tmpRec.A_0 = dataPt;
                    do { } while (vals[++j] == "");     Int32.TryParse(vals[j].Trim(), out dataPt); tmpRec.A_180 = dataPt;
                    do { } while (vals[++j] == "");     Int32.TryParse(vals[j].Trim(), out dataPt); tmpRec.B_0 = dataPt;
                    do { } while (vals[++j] == "");     Int32.TryParse(vals[j].Trim(), out dataPt); tmpRec.B_180 = dataPt;
                    records.Add(tmpRec);
                    StatusLog.addToStatusLog("GeokonFile.ImportData() imported record: " + tmpRec, StatusLog.LogLevel.DEBUG);
                }
                catch (Exception e) { StatusLog.addToStatusLog(e); }
            }
            // An empty result leaves the pass count and the depth values as they were.
            if (records.Count >= 1)
            {
                // Readings of both faces make two passes. The check uses the last record in file
                // order, before sorting: zero A_180 and B_180 readings there mark a single pass.
                mySurvey.NumPasses = 2;
                if (0 == records.Last().A_180 // A 180 and B 180 should be 0
                    && 0 == records.Last().B_180)
                { mySurvey.NumPasses = 1; }
                // Sorting uses SurveyDataRecord's own ordering. The top, bottom and interval below
                // are taken from the first and last entries of the sorted list.
                records.Sort();
                myInclinometer.DepthTop = records[0].Depth;
                myInclinometer.DepthBottom = records[records.Count - 1].Depth;
                // The interval is the mean spacing: depths 1.0 to 20.0 over 20 records give 19 /
                // 19 = 1.0. With a single record the divisor is 0, and floating-point division
                // gives NaN rather than an exception.
                myInclinometer.DepthInterval = Math.Abs((myInclinometer.DepthBottom - myInclinometer.DepthTop) / (records.Count - 1));
            }
            return records;
        }
    }
}
