using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Globalization;

namespace SolnoVik
{
    /// <summary>
    /// Inclinometer is the primary object for providing inclinometer data
    /// </summary>
    public class Inclinometer
    {
        #region Properties
        /// <summary>
        /// used to set up unit systems
        /// </summary>
        public enum MeasurementUnits
        {
            Meters,
            Feet
        }

        /// <summary>
        /// used to set display units
        /// </summary>
        public enum DataUnits
        {
            Sine,
            mm,
            inch
        }


        #region Identification Group

        /// <summary>
        /// List of surveys that make up the data portion of the inclinometer
        /// </summary>
        private List<Survey> mSurveys;
        /// <summary>
        /// Gets the list of surveys that comprise the data for this inclinometer
        /// </summary>
        public List<Survey> Surveys
        {
            get { return mSurveys; }
        }

        /// <summary>
        /// A settable list, so callers may replace it or set it to null.
        /// </summary>
        public List<BoringRecord> BoringLog { get; set; }

        // has a copy of InstID to support easy copy functions
        // surveys must maintain same value
        private int mInstID;

        /// <summary>
        /// Gets the InstID (Database key_ field) of this inclinometer.
        /// Sets the Surveys list's InstID field to this value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int InstID
        {
            // The same value is pushed into every survey on set, so the inclinometer and its
            // surveys keep one InstID.
            get { return mInstID; }
            set
            {
                mInstID = value;
                // Surveys is null only until the constructor builds the list, so this guards sets
                // made during object initialisation.
                if (Surveys != null)
                {
                    foreach (Survey s in Surveys)
                    {
                        // Only surveys already in the list are updated; surveys added later keep
                        // whatever InstID they had.
                        s.InstID = mInstID;
                    }
                }

            }

        }

        /// <summary>
        /// has surveys flags that the Inclinometer has completed surveys
        /// </summary>
        public bool hasSurveys
        {
            get
            {
                // Throws if mSurveys is null; the constructor always creates the list, so this
                // holds for objects built by it.
                return (mSurveys.Count > 0);
            }
        }

        /// <summary>
        /// used to store the mSite property
        /// </summary>
        private string mSite;

        /// <summary>
        /// Gets or sets the Site.  
        /// Site is used in the type and discription for database fields so must be 
        /// truncated at 12 charecters.
        /// </summary>
        [
            System.ComponentModel.Category("1. Identification"),
            System.ComponentModel.DisplayName("Site:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Site the Inclinometer is located on."),
            System.ComponentModel.ReadOnly(false)
        ]
        public string Site
        {
            get { return mSite; }
            set
            {
                // Longer values are cut to their first 12 characters. A null value throws
                // NullReferenceException.
                mSite = (value.Length > 12) ? value.Substring(0, 12) : value;
            }
        }

        private string mInclinometer;
        /// <summary>
        /// Gets or sets the Inclinometer Name.  
        /// Name/Description is used in the type and discription for database fields so must be 
        /// truncated at 12 charecters.
        /// </summary>
        [
            System.ComponentModel.Category("1. Identification"),
            System.ComponentModel.DisplayName("Inclinometer Name:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Name used to identify this Inclinometer."),
            System.ComponentModel.ReadOnly(false)
        ]
        public string InclinometerName
        {
            get { return mInclinometer; }
            set
            {
                // Same 12-character limit as Site; for example "BoreholeNorth" (13 characters)
                // becomes "BoreholeNort".
                mInclinometer = (value.Length > 12) ? value.Substring(0, 12) : value;
            }
        }

        /// <summary>
        /// Gets or sets a full description of the inclinometer.
        /// </summary>
        [
            System.ComponentModel.Category("1. Identification"),
            System.ComponentModel.DisplayName("Description:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Description of this Inclinometer."),
            System.ComponentModel.ReadOnly(false)
        ]
        public string Description { get; set; }
        #endregion
        #region Installation Group
        /// <summary>
        /// Direction of the A0 groove.
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("A0 Direction:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Direction of the A0 groove."),
            System.ComponentModel.ReadOnly(false)
        ]
        public short A0Dir { get; set; }

        /// <summary>
        /// Depth of the top reading.  
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("Top Depth:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Depth of the top reading."),
            System.ComponentModel.ReadOnly(false)
        ]
        public float DepthTop { get; set; }

        /// <summary>
        /// Depth of the Bottom reading. 
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("Bottom Depth:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Depth of the Bottom reading."),
            System.ComponentModel.ReadOnly(false)
        ]
        public float DepthBottom { get; set; }


        /// <summary>
        /// Interval readings will be recorded at. 
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("Depth Interval:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Interval readings will be recorded at."),
            System.ComponentModel.ReadOnly(false)
        ]
        public float DepthInterval { get; set; }

        /// <summary>
        /// The units (meters or feet) used for depths. 
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("Depth Units:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("The units (meters or feet) used for depths."),
            System.ComponentModel.ReadOnly(false)
        ]
        public MeasurementUnits DepthUnits { get; set; }

        /// <summary>
        /// The units (sine, millimeters, or inches) used for displaying data. 
        /// </summary>
        [
            System.ComponentModel.Category("2. Installation Details"),
            System.ComponentModel.DisplayName("Display Units:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("The units (sine, millimeters, or inches) used for displaying data."),
            System.ComponentModel.ReadOnly(false)
        ]
        public DataUnits DisplayUnits { get; set; }
        #endregion
        #region CorrectionsGroup

        /// <summary>
        /// Divide a reading by this constant to get the sine of the angle of inclination.
        /// </summary>
        [
            System.ComponentModel.Category("3. Corrections"),
            System.ComponentModel.DisplayName("Instrument Constant:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Divide a reading by this constant to get the sine of the angle of inclination."),
            System.ComponentModel.ReadOnly(false)
        ]
        public int InstrumentConstant { get; set; }


        /// <summary>
        /// An offset between recorded and actual depths.
        /// </summary>
        [
            System.ComponentModel.Category("3. Corrections"),
            System.ComponentModel.DisplayName("Depth Offset:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("An offset between recorded and actual depths."),
            System.ComponentModel.ReadOnly(false)
        ]
        public double DepthOffset { get; set; }


        /// <summary>
        /// The clockwise angle between the actual A0 direction and the desired A0 direction.
        /// </summary>
        [
            System.ComponentModel.Category("3. Corrections"),
            System.ComponentModel.DisplayName("Orientation Correction:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("The clockwise angle between the actual A0 direction and the desired A0 direction."),
            System.ComponentModel.ReadOnly(false)
        ]
        public short OrientationCorrection { get; set; }
        #endregion
        #region Location


        /// <summary>
        /// Latitude of the inclinometer in decimal values.  Positive is north Latitude, negative is South Latitude.
        /// </summary>
        [
            System.ComponentModel.Category("4. Location"),
            System.ComponentModel.DisplayName("Latitude:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Latitude of the inclinometer in decimal values.  Positive is north Latitude, negative is South Latitude."),
            System.ComponentModel.ReadOnly(false)
        ]
        public double Latitude { get; set; }


        /// <summary>
        /// Longitude of the inclinometer in decimal values.  Positive is West Longitude, negative is East Longitude.
        /// </summary>
        [
            System.ComponentModel.Category("4. Location"),
            System.ComponentModel.DisplayName("Longitude:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Longitude of the inclinometer in decimal values.  Positive is West Longitude, negative is East Longitude."),
            System.ComponentModel.ReadOnly(false)
        ]
        public double Longitude { get; set; }


        /// <summary>
        /// Elevation above sea level at the top of the casing.
        /// </summary>
        [
            System.ComponentModel.Category("4. Location"),
            System.ComponentModel.DisplayName("Elevation:"),
            System.ComponentModel.Browsable(true),
            System.ComponentModel.Description("Elevation above sea level at the top of the casing."),
            System.ComponentModel.ReadOnly(false)
        ]
        public double Elevation { get; set; }
        #endregion // Location

        /// <summary>
        /// Database Key of the Initial Survey.  0 means none are set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int InitialSurveyID { get; set; }
        #endregion
        #region Constructors                                              

        /// <summary>
        /// Inclinometer Default Constructor
        /// </summary>
        public Inclinometer()
        {
            //initialize strings
            Site = "";
            // Empty strings rather than null, so ToCSV can call Replace and Trim on these fields
            // without null checks.
            InclinometerName = "";
            Description = "";

            mSurveys = new List<Survey>();

            // set default survey depths
            DepthTop = 1;
            // Defaults describe a 1 to 30 survey at a 1 interval, which gives 30 reading depths.
            DepthBottom = 30;
            DepthInterval = 1;

            // set instrument constant to standard instrument constant
            InstrumentConstant = 25000;

            DepthUnits = MeasurementUnits.Meters;
            
            BoringLog = new List<BoringRecord>();

            // Sine display is the default and is also the fallback that ParseCSV uses when no
            // display field is given.
            DisplayUnits = DataUnits.Sine;
        }
        #endregion // Constructors

        /// <summary>
        /// ToString implementation gives CSV version of fields in invariant culture.
        /// </summary>
        /// <returns>CSV format of public fields</returns>
        public override string ToString()
        {
            // Invariant culture gives a comma separator and a dot decimal point, matching what the
            // static Parse expects.
            return ToCSV(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Header row for Installation list file in CSV format for current culture
        /// </summary>
        /// <returns> values to fill in in CSV</returns>
        /// <remarks>This is done to ensure that the user can write it in Excel
        /// and have it be readable.</remarks>
        /// <seealso cref="ToCSVHeader(CultureInfo)"/>
        /// <seealso ref="ToString"/>
        public string ToCSVHeader()
        {
            return ToCSVHeader(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Header row for Installation list file in CSV format for given culture
        /// </summary>
        /// <returns> values to fill in in CSV</returns>
        /// <param name="culture">Culture to use when formatting values</param>
        /// <remarks>This is done to ensure that the user can write it in Excel
        /// and have it be readable.</remarks>
        public string ToCSVHeader(CultureInfo culture)
        {
            // Replace comma with local separator
            string del = culture.TextInfo.ListSeparator;

            // The first column holds a row-type label, so the header and data rows line up with
            // ToCSV, whose first column is "Installation v1".
            StringBuilder csv = new StringBuilder("Headings");

            csv.Append(del + "Site");
            csv.Append(del + "Installation");
            csv.Append(del + "Description");
            csv.Append(del + "A0Dir");
            csv.Append(del + "Depth Top");
            csv.Append(del + "Depth Bottom");
            csv.Append(del + "Depth Interval");
            csv.Append(del + "Depth Offset");
            csv.Append(del + "Latitude");
            csv.Append(del + "Longitude");
            csv.Append(del + "Elevation");
            csv.Append(del + "Instrument Constant");
            csv.Append(del + "Orientation Correction");
            csv.Append(del + "DepthUnits");
            csv.Append(del + "DisplayUnits");
            
            return csv.ToString();
        }

        /// <summary>
        /// Returns Installation list file in CSV format for current culture
        /// </summary>
        /// <returns> values to fill in in CSV</returns>
        /// <remarks>This is done to ensure that the user can write it in Excel
        /// and have it be readable.</remarks>
        /// <seealso cref="ToCSV(CultureInfo)"/>
        /// <seealso ref="ToString"/>
        public string ToCSV()
        {
            return ToCSV(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns Installation list file in CSV format for given culture
        /// </summary>
        /// <returns> Installation in CSV</returns>
        /// <param name="culture">CultureInfo object for formatting</param>
        /// <remarks>
        /// If the text fields in the Installation contain the delimiter,
        /// it is replaced with an underscore '_'.
        /// </remarks>
        public string ToCSV(CultureInfo culture)
        {
            // Replace comma with local separator
            string del = culture.TextInfo.ListSeparator;

            // Token 0 is this label; ParseCSV skips it and never checks its value.
            StringBuilder csv = new StringBuilder("Installation v1");

            // Replace CSV delimiter with underscore and cut off extra whitespace
            csv.Append(del + Site.Replace(del, "_").Trim());
            csv.Append(del + InclinometerName.Replace(del, "_").Trim());
            csv.Append(del + Description.Replace(del, "_").Trim());
            // A0Dir, InstrumentConstant and OrientationCorrection are written with the culture and
            // read back by ParseCSV with it.
            csv.Append(del + A0Dir.ToString(culture));
            csv.Append(del + DepthTop.ToString(culture));
            csv.Append(del + DepthBottom.ToString(culture));
            csv.Append(del + DepthInterval.ToString(culture));
            csv.Append(del + DepthOffset.ToString(culture));
            csv.Append(del + Latitude.ToString(culture));
            csv.Append(del + Longitude.ToString(culture));
            csv.Append(del + Elevation.ToString(culture));
            csv.Append(del + InstrumentConstant.ToString(culture));
            csv.Append(del + OrientationCorrection.ToString(culture));
            // The enum name is written; ParseCSV only checks whether the field contains "Feet", so
            // anything else reads back as meters.
            csv.Append(del + DepthUnits.ToString());


            // The display field doubles as a depth-unit hint for sine display: "de" with feet and
            // "dm" with meters. ParseCSV reads both of them as Sine.
            if (DisplayUnits == DataUnits.inch)
            {
                csv.Append(del + "in");
            }
            else if (DisplayUnits == DataUnits.mm)
            {
                csv.Append(del + "mm");
            }
            else if (DepthUnits == MeasurementUnits.Feet)
            {
                csv.Append(del + "de");
            }
            else
            {
                csv.Append(del + "dm");
            }

            return csv.ToString();
        }

        /// <summary>
        /// Parses values in CSV string encoded for InvariantCulture
        /// into an Installation
        /// </summary>
        /// <param name="CSVstr">Installation as CSV that's not multiline</param>
        /// <returns>Installation</returns>
        public static Inclinometer Parse(string CSVstr)
        {
            // Uses the invariant culture so it reads what ToString writes, whatever the machine's
            // culture.
            return Inclinometer.ParseCSV(CSVstr, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses values in CSV string encoded for CurrentCulture
        /// into an Installation
        /// </summary>
        /// <param name="CSVstr">Installation as CSV that's not multiline</param>
        /// <returns>Installation</returns>
        public static Inclinometer ParseCSV(string CSVstr)
        {
            return Inclinometer.ParseCSV(CSVstr, CultureInfo.CurrentCulture);
        }
        /// <summary>
        /// Parses values in CSV string encoded for given culture
        /// into an Installation
        /// </summary>
        /// <param name="CSVstr">Installation as CSV that's not multiline</param>
        /// <param name="culture">CultureInfo that was used to create the string</param>
        /// <returns>Installation</returns>
        public static Inclinometer ParseCSV(string CSVstr, CultureInfo culture)
        {
            // get object to return
            Inclinometer Installation = new Inclinometer(); // default to empty installation
            // set to culture separator
            string sep = culture.TextInfo.ListSeparator;
            // tokenize to string array
            string[] stokens = CSVstr.Split(sep.ToCharArray());
            // set counter
            short i = 0;

            try
            {
                // Read in installation fields
                Installation.Site = stokens[++i];   // 1
                Installation.InclinometerName = stokens[++i];   // 2
                Installation.Description = stokens[++i];   // 3
                // Parsed with the given culture, matching how ToCSV writes it.
                Installation.A0Dir = short.Parse(stokens[++i], culture.NumberFormat); // 4
                Installation.DepthTop = float.Parse(stokens[++i], culture.NumberFormat);   // 5
                Installation.DepthBottom = float.Parse(stokens[++i], culture.NumberFormat);   // 6
                Installation.DepthInterval = float.Parse(stokens[++i], culture.NumberFormat);   // 7
                Installation.DepthOffset = Double.Parse(stokens[++i], culture.NumberFormat);   // 8
                Installation.Latitude = Double.Parse(stokens[++i], culture.NumberFormat);   // 9
                Installation.Longitude = Double.Parse(stokens[++i], culture.NumberFormat);   // 10
                Installation.Elevation = Double.Parse(stokens[++i], culture.NumberFormat);   // 11
                Installation.InstrumentConstant = int.Parse(stokens[++i], culture.NumberFormat);  // 12
                Installation.OrientationCorrection = short.Parse(stokens[++i], culture.NumberFormat); // 13
                // A missing token here throws IndexOutOfRangeException, which is reported below as
                // a format error at field 14.
                if (stokens[++i].Contains(MeasurementUnits.Feet.ToString())) // 14
                {
                    Installation.DepthUnits = MeasurementUnits.Feet;
                }
                else
                {
                    Installation.DepthUnits = MeasurementUnits.Meters;
                }

                // The display field is optional, so rows with only 14 data fields still parse,
                // with sine display.
                Installation.DisplayUnits = DataUnits.Sine;

                if  (++i < stokens.Length)
                {
                    // "mm" is tested before "in" so the order of checks decides matches, and "de",
                    // "dm" or any other text fall through to Sine.
                    if (stokens[i].Contains("mm"))
                    {
                        Installation.DisplayUnits = DataUnits.mm;
                    }
                    else if (stokens[i].Contains("in"))
                    {
                        Installation.DisplayUnits = DataUnits.inch;
                    }
                }
            }
            catch (Exception exc)
            {
                // The whole input row is logged before the exception is rethrown.
                BelteVio.StatusLog.addToStatusLog(
                    "Inclinometer.ParseCSV() Error. Data = \"" + CSVstr + "\"",
                    BelteVio.StatusLog.LogLevel.ERROR);

                // i holds the index of the token being read when parsing failed, so the message
                // names the failing field by its position.
                FormatException fe = new FormatException(
                    "Format error: Not an Installation CSV String, field " + i, exc);
                throw fe;
            }
            return Installation;
        }
    }
}
