/*
 * Reads an inclinometer survey text file into an Inclinometer and a Survey. TransferFile.Import
 * opens the file, then calls the subclass's importHeader and importData on the same StreamReader,
 * so the header reader must consume exactly the lines that come before the data rows. SisGeoFile
 * reads a fixed sequence of header lines, and the Num_Depths it sets limits how many data rows
 * importData reads. The survey is attached to the inclinometer only when at least one record was
 * parsed. Commas become dots before numbers are parsed with the invariant culture, so either
 * decimal separator is accepted.
 */
using SolnoVik;
using BelteVio;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SyviRixPlus
{
    /// <summary>
    /// Reads the line-by-line layout that importHeader walks through. When it is built around an
    /// existing Inclinometer, the name, site, instrument constant and bottom depth are kept, but
    /// DepthOffset, OrientationCorrection, DepthInterval and DepthTop are still overwritten from
    /// the file.
    /// </summary>
    internal class SisGeoFile : TransferFile
    {
        /// <summary>
        /// Set only for a new install. It holds the trimmed header line even when that line is
        /// blank; in that case the inclinometer gets "Imported" instead.
        /// </summary>
        public string Site = "imported";
        /// <summary>
        /// True unless the Inclinometer constructor is used; it decides whether the header may
        /// overwrite the installation's identity fields.
        /// </summary>
        bool isNewInstall = true;

        public SisGeoFile() : base() { }

        /// <summary>
        /// Imports at once and discards the result; a failure shows up only through Import's log
        /// entry and error dialog.
        /// </summary>
        public SisGeoFile(string FileName) : this() { Import(FileName); }

        /// <summary>
        /// Replaces the Inclinometer made by the base constructor, while the Survey stays new, so
        /// imported readings are added to the existing instrument.
        /// </summary>
        public SisGeoFile(Inclinometer inst) : this()
        {
            myInclinometer = inst;
            isNewInstall = false;
        }
        /// <summary>
        /// Returns false only when an exception is thrown, for example when the file ends early and
        /// ReadLine yields null before Trim or Replace. Values that fail to parse do not fail the
        /// header.
        /// </summary>
        protected override bool importHeader(StreamReader strm)
        {
            bool retValue = false;
            int tempInt = 0;
            float parsedValue = 0.0f;
            DateTime tempDate;
            string str;
            //Read the header for the GEO file. First line is the site name.
            //Next line is the reading count.
            //Next line is the survey date.
            //Next is the Borehole name. Then a lot of other stuff.  Of importance 4th row is the Instrument Constant
            //Actual Instrument Constant, Orientation Correction, Index Depth Inteval
            //Finally the number of records (depths)

            //Read the first line, since we've already found it should not be empty
            str = strm.ReadLine();
            //Take more lines until we find something
            while (string.IsNullOrEmpty(str) && !strm.EndOfStream) str = strm.ReadLine();
            try
            {
                // The first non-blank line is the instrument name; for an existing instrument the
                // line is still read but ignored.
                if (isNewInstall)
                {
                    myInclinometer.InclinometerName = str.Trim();
                }
                //This is our DataBoxName or Reading Count
                str = strm.ReadLine();
                //Convert it to an integer
                int.TryParse(str, out tempInt);
                // TryParse leaves 0 in tempInt when the line is not an integer.
                mySurvey.Rdg_Set = tempInt;
                //Get the date field
                str = strm.ReadLine();
                // Parsed with the current culture; an unreadable date keeps the survey's existing
                // date.
                if (DateTime.TryParse(str, out tempDate))
                {
                    mySurvey.SurveyDateTime = tempDate;
                }
                str = strm.ReadLine();
                if (isNewInstall)
                {
                    //Now this is the Site name if there is one given
                    Site = str.Trim();
                    if (string.IsNullOrWhiteSpace(Site)) myInclinometer.Site = "Imported"; else myInclinometer.Site = Site;
                }
                str = strm.ReadLine(); //Borehole name line (Not interested at this time.)
                str = strm.ReadLine(); //Datum Depth
                str = str.Replace(',', '.').Trim();
                // An unparsable datum depth leaves DepthOffset unchanged.
                if (float.TryParse(str, numberStyle, numberFormat, out parsedValue)) myInclinometer.DepthOffset = parsedValue;
                str = strm.ReadLine(); //Mem. Dat. Depth Again
                str = strm.ReadLine(); //Instrument type
                str = strm.ReadLine(); //Wheel Diameter
                str = strm.ReadLine(); //Actual Instrument Constant
                str = str.Replace(',', '.');
                tempInt = 20000; //Default
                // Only the whole part before the first dot is kept, so "20000,5" becomes "20000.5"
                // and then 20000.
                if (str.Contains('.'))
                {
                    int.TryParse(str.Substring(0, str.IndexOf('.')), out tempInt);
                }
                else
                {
                    int.TryParse(str, out tempInt);
                }
                if (isNewInstall)
                {
                    myInclinometer.InstrumentConstant = tempInt;
                }

                // The survey always records the file's constant, even when an existing instrument
                // keeps its own.
                mySurvey.Actl_Cnst = tempInt;
                str = strm.ReadLine(); //Orientation Correction (Heading)
                str = str.Replace(',', '.').Trim();
                if (str.IndexOf('.') < 0) str += ".0";
                parsedValue = 0.0f;
                float.TryParse(str, numberStyle, numberFormat, out parsedValue);
                // The cast truncates toward zero, so "-12.7" gives -12.
                myInclinometer.OrientationCorrection = (Int16)parsedValue;

                str = strm.ReadLine(); //Index depth interval

                str = str.Replace(',', '.').Trim();
                if (str.IndexOf('.') < 0) str += ".0";
                parsedValue = myInclinometer.DepthInterval * 100.0f;
                float.TryParse(str, numberStyle, numberFormat, out parsedValue);
                // The file value is divided by 100, so "50" becomes an interval of 0.5.
                myInclinometer.DepthInterval = parsedValue / 100.0f;


                str = strm.ReadLine(); //Index depth
                str = str.Replace(',', '.').Trim();
                if (str.IndexOf('.') < 0) str += ".0";
                parsedValue = myInclinometer.DepthTop * 100.0f;
                float.TryParse(str, numberStyle, numberFormat, out parsedValue);
                // Scaled the same way: "150" gives a top depth of 1.5.
                myInclinometer.DepthTop = parsedValue / 100.0f;

                str = strm.ReadLine(); //Index Speed
                str = strm.ReadLine(); //Index Backlash
                str = strm.ReadLine(); //Number of Depths
                // Num_Depths limits the data loop in importData. For a new install the bottom
                // depth is count times interval, for example 40 × 0.5 = 20.
                if (int.TryParse(str, out tempInt))
                {
                    mySurvey.Num_Depths = (Int16)tempInt;
                    if (isNewInstall)
                    {
                        myInclinometer.DepthBottom = (tempInt * myInclinometer.DepthInterval);
                    }
                }

                StatusLog.addToStatusLog($"SisGeoFile.ImportHeader() imported {myInclinometer.Site}, {myInclinometer.InclinometerName}", StatusLog.LogLevel.MethodTrace);
                // Reached only when every expected header line was present.
                retValue = true;
            }
            catch (Exception ex)
            {
                StatusLog.addToStatusLog(ex);
            }
            return retValue;
        }

        /// <summary>
        /// Reads at most Num_Depths lines. A malformed row is logged and skipped but still counts
        /// toward that limit, so it is not replaced by a later row.
        /// </summary>
        protected override List<SurveyDataRecord> importData(StreamReader strm)
        {
            string line;
            SurveyDataRecord rec = null;
            List<SurveyDataRecord> retList = new List<SurveyDataRecord>();

            int x;
            int y;
            int z;
            int temperature;
            float depth;
            int i;


            for (i = 0; i < this.mySurvey.Num_Depths && !strm.EndOfStream; i++)
            {
                line = strm.ReadLine();
                line = line.Trim();
                //Replace commas
                line = line.Replace(',', '.');
                try
                {
                    // Fields must be separated by single spaces in the order depth, x, y, z,
                    // temperature. A row with fewer than five fields throws and is skipped.
                    string[] vals = line.Split(' ');

                    int valIntIndex = 0;
                    // The second field chooses the format. Dotted readings are parsed as floats
                    // and rounded with Math.Round's default to-even rule, so "12.6" gives 13 and
                    // "2.5" gives 2. Otherwise the readings are parsed as integers.
                    if (vals[1].Contains('.'))
                    {
                        depth = float.Parse(vals[valIntIndex++], numberStyle, numberFormat);
                        x = (int)Math.Round(float.Parse(vals[valIntIndex++], numberStyle, numberFormat));
                        y = (int)Math.Round(float.Parse(vals[valIntIndex++], numberStyle, numberFormat));
                        z = (int)Math.Round(float.Parse(vals[valIntIndex++], numberStyle, numberFormat));
                        temperature = (int)Math.Round(float.Parse(vals[valIntIndex++], numberStyle, numberFormat));
                    }
                    else
                    {
                        depth = float.Parse(vals[valIntIndex++], numberStyle, numberFormat);
                        x = int.Parse(vals[valIntIndex++]);
                        y = int.Parse(vals[valIntIndex++]);
                        z = int.Parse(vals[valIntIndex++]);
                        temperature = int.Parse(vals[valIntIndex++]);

                    }

                    rec = new SurveyDataRecord(depth, x, y, z, temperature);
                    retList.Add(rec);

                    StatusLog.addToStatusLog($"SisGeoFile.ImportData() imported SurveyDataRecord: {rec.ToString()}", StatusLog.LogLevel.Chatty);
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }
            }
            return retList;
        }
    }

    /// <summary>
    /// Base for survey file importers. It owns the Inclinometer and Survey being filled and the
    /// number settings that subclasses use when parsing.
    /// </summary>
    public abstract class TransferFile
    {
        protected abstract bool importHeader(StreamReader strm);
        public Inclinometer myInclinometer { get; protected set; }
        public Survey mySurvey { get; protected set; }
        /// <summary>
        /// Used with the invariant culture after commas have become dots, so the dot is always read
        /// as the decimal point.
        /// </summary>
        protected NumberStyles numberStyle = NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | NumberStyles.AllowLeadingSign | NumberStyles.AllowTrailingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowThousands | NumberStyles.AllowExponent;
        protected NumberFormatInfo numberFormat = CultureInfo.InvariantCulture.NumberFormat;
        protected string myName = "";
        protected char[] dateSeparators = new char[] { '/', '-', '.', ' ' };
        protected abstract List<SurveyDataRecord> importData(StreamReader strm);

        public TransferFile()
        {
            myInclinometer = new Inclinometer();
            mySurvey = new Survey();
        }

        public virtual bool Import(string FileName, bool deleteOnImport = false)
        {
            bool retValue = false;
            if (FileName.Length >= 0)
            {
                // Backslash and slash both separate folders. The name is cut at the first dot, so
                // "C:\data\HOLE1.final.txt" gives "HOLE1".
                string[] tmp = FileName.Split('\\', '/');
                if (tmp.Length > 0)
                {
                    myName = tmp[tmp.Length - 1];
                    int pnt = myName.IndexOf('.');
                    if (pnt >= 0)
                        myName = myName.Substring(0, pnt);
                }
                FileStream strmFile = null;
                StreamReader tr = null;
                try
                {
                    // FileShare.ReadWrite lets the file be read while another process still has it
                    // open for writing.
                    strmFile = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    tr = new StreamReader(strmFile);
                    // The data reader continues from where the header reader stopped on the same
                    // StreamReader.
                    if (importHeader(tr))
                    {
                        //Now we import the data
                        mySurvey.SurveyData = importData(tr);
                    }
                    // Success needs at least one record. Num_Depths is then reset to the real
                    // count, so a header promising 40 rows with 2 bad ones leaves 38.
                    if (mySurvey.SurveyData.Count > 0)
                    {
                        myInclinometer.Surveys.Add(mySurvey);
                        mySurvey.Num_Depths = (short)mySurvey.SurveyData.Count;
                        retValue = true;
                    }
                    // The stream must be closed before File.Delete can remove the file; the close
                    // in finally covers the exception path.
                    strmFile.Close();
                    // The file is deleted only after a successful import.
                    if (deleteOnImport && retValue)
                    {
                        File.Delete(FileName);
                    }
                }
                catch (Exception ex)
                {
                    StatusLog.addToStatusLog(ex);
                }
                finally
                {
                    strmFile?.Close();
                }
            }
            // Every failure, whether a logged exception or zero records, ends in a modal error
            // dialog naming the file.
            if (!retValue)
                MessageBox.Show("Error importing file: " + FileName, "Import file error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return retValue;
        }


        /// <summary>
        /// Tries a number first (current culture, truncated), so "45.9" gives 45. If that yields 0,
        /// the trimmed, upper-cased text is matched against compass points in 22.5° steps, rounded
        /// up and increasing from north through west: "wnw" gives 68 and "E" gives 270. Numbers are
        /// not range-checked, and unknown text gives 0.
        /// </summary>
        public short headingToDegrees(string s)
        {
            int retValue = 0;

            double tempNum;
            s = s.Trim().ToUpper();
            double.TryParse(s, out tempNum);
            retValue = (int)tempNum;
            if (retValue == 0)
            {
                switch (s)
                {
                    case "NORTH":
                    case "N":
                        retValue = 0;
                        break;
                    case "NNW":
                        retValue = 23;
                        break;
                    case "NW":
                        retValue = 45;
                        break;
                    case "WNW":
                        retValue = 68;
                        break;
                    case "WEST":
                    case "W":
                        retValue = 90;
                        break;
                    case "WSW":
                        retValue = 113;
                        break;
                    case "SW":
                        retValue = 135;
                        break;
                    case "SSW":
                        retValue = 158;
                        break;
                    case "SOUTH":
                    case "S":
                        retValue = 180;
                        break;
                    case "SSE":
                        retValue = 203;
                        break;
                    case "SE":
                        retValue = 225;
                        break;
                    case "ESE":
                        retValue = 248;
                        break;
                    case "EAST":
                    case "E":
                        retValue = 270;
                        break;
                    case "ENE":
                        retValue = 293;
                        break;
                    case "NE":
                        retValue = 315;
                        break;
                    case "NNE":
                        retValue = 338;
                        break;
                    default:
                        retValue = 0;
                        break;
                }
            }
            return (short)retValue;
        }
    }
}
