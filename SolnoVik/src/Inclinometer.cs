/*
 * Holds one inclinometer installation: its identification, installation geometry, reading
 * corrections and location, plus its list of surveys and its boring log. The browsable properties
 * carry category, display-name and description attributes for a property grid, while the ID
 * properties are hidden from it. ToCSV and ParseCSV turn the settings into a single
 * separator-delimited record and back. Both sides use the culture's list separator, and the field
 * order written by ToCSV is the order ParseCSV reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Globalization;
using BelteVio;

namespace SolnoVik
{
    public class Inclinometer
    {
        #region Enumerations
        public enum MeasurementUnits { Meters, Feet };
        public enum DataUnits { Sine, mm, inch };
        #endregion

        private List<Survey> mSurveys;
        public List<Survey> Surveys
        {
            get { return mSurveys; }
        }

        public List<BoringRecord> BoringLog { get; set; }

        /// <summary>
        /// True once the survey list holds at least one entry; the list is created in the
        /// constructor and has no setter, so it is never null here.
        /// </summary>
        public bool hasSurveys
        {
            get
            {
                return (mSurveys.Count > 0);
            }
        }

        private int mInstID;

        [Browsable(false)]
        public int InstID
        {
            get { return mInstID; }
            // Pushes the new ID down to every survey already in the list, so existing surveys stay
            // tied to this instrument; surveys added afterwards keep whatever InstID they carry.
            set
            {
                mInstID = value;

                if (Surveys != null)
                {
                    foreach (Survey sv in Surveys)
                        sv.InstID = mInstID;
                }
            }
        }

        private string mSite;

        [Category("1. Identification"), ReadOnly(false), Browsable(true)]
        [DisplayName("Site:")]
        [Description("Site the Inclinometer is located on.")]
        public string Site
        {
            get { return mSite; }
            // Stores at most the first 12 characters, e.g. "NorthSlopeSiteA" becomes
            // "NorthSlopeSi"; the value's Length is read first, so a null value throws instead of
            // being stored.
            set { mSite = value.Length > 12 ? value.Substring(0, 12) : value; }
        }

        private string mInclinometer;

        [Category("1. Identification"), ReadOnly(false), Browsable(true)]
        [DisplayName("Inclinometer Name:")]
        [Description("Name used to identify this Inclinometer.")]
        public string InclinometerName
        {
            get { return mInclinometer; }
            // Same 12-character limit as Site.
            set { mInclinometer = value.Length > 12 ? value.Substring(0, 12) : value; }
        }

        [Category("1. Identification"), ReadOnly(false), Browsable(true)]
        [DisplayName("Description:")]
        [Description("Description of this Inclinometer.")]
        public string Description { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("A0 Direction:"), Description("Direction of the A0 groove.")]
        public short A0Dir { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("Top Depth:"), Description("Depth of the top reading.")]
        public float DepthTop { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("Bottom Depth:"), Description("Depth of the Bottom reading.")]
        public float DepthBottom { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("Depth Interval:"), Description("Interval readings will be recorded at.")]
        public float DepthInterval { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("Depth Units:"), Description("The units (meters or feet) used for depths.")]
        public MeasurementUnits DepthUnits { get; set; }

        [Category("2. Installation Details"), ReadOnly(false), Browsable(true)]
        [DisplayName("Display Units:"), Description("The units (sine, millimeters, or inches) used for displaying data.")]
        public DataUnits DisplayUnits { get; set; }

        /// <summary>
        /// With the default of 25000, a reading of 12500 gives 12500 / 25000 = 0.5 as the sine of
        /// the inclination.
        /// </summary>
        [Category("3. Corrections"), ReadOnly(false), Browsable(true)]
        [DisplayName("Instrument Constant:"), Description("Divide a reading by this constant to get the sine of the angle of inclination.")]
        public int InstrumentConstant { get; set; }

        [Category("3. Corrections"), ReadOnly(false), Browsable(true)]
        [DisplayName("Depth Offset:"), Description("An offset between recorded and actual depths.")]
        public double DepthOffset { get; set; }

        [Category("3. Corrections"), ReadOnly(false), Browsable(true)]
        [DisplayName("Orientation Correction:"), Description("The clockwise angle between the actual A0 direction and the desired A0 direction.")]
        public short OrientationCorrection { get; set; }

        [Category("4. Location"), ReadOnly(false), Browsable(true)]
        [DisplayName("Latitude:"), Description("Latitude of the inclinometer in decimal values.  Positive is north Latitude, negative is South Latitude.")]
        public double Latitude { get; set; }

        [Category("4. Location"), ReadOnly(false), Browsable(true)]
        [DisplayName("Longitude:"), Description("Longitude of the inclinometer in decimal values.  Positive is West Longitude, negative is East Longitude.")]
        public double Longitude { get; set; }

        [Category("4. Location"), ReadOnly(false), Browsable(true)]
        [DisplayName("Elevation:"), Description("Elevation above sea level at the top of the casing.")]
        public double Elevation { get; set; }

        [Browsable(false)]
        public int InitialSurveyID { get; set; }

        #region Constructors
        /// <summary>
        /// Sets the string fields to empty rather than null, so the truncating setters and the
        /// Replace calls in ToCSV never meet a null. Default geometry is readings from depth 1 to
        /// 30 every 1 meter, shown as sine.
        /// </summary>
        public Inclinometer()
        {
            Site = "";
            InclinometerName = "";
            Description = "";
            mSurveys = new List<Survey>();
            DepthTop = 1;
            DepthBottom = 30;
            DepthInterval = 1;
            InstrumentConstant = 25000;
            DepthUnits = MeasurementUnits.Meters;
            BoringLog = new List<BoringRecord>();
            DisplayUnits = DataUnits.Sine;
        }
        #endregion

        #region Converters
        /// <summary>
        /// Uses the invariant culture so the text round-trips through Parse, which reads with the
        /// same culture.
        /// </summary>
        public override string ToString()
        {
            return ToCSV(CultureInfo.InvariantCulture);
        }

        public string ToCSVHeader()
        { return ToCSVHeader(CultureInfo.CurrentCulture); }

        /// <summary>
        /// Column names follow the same order as the fields written by ToCSV. The first column is
        /// labelled "Headings" where a data row carries its record tag.
        /// </summary>
        public string ToCSVHeader(CultureInfo culture)
        {
            string sep = culture.TextInfo.ListSeparator;
            StringBuilder buf = new StringBuilder("Headings");
            buf.Append(sep + "Site");
            buf.Append(sep + "Installation");
            buf.Append(sep + "Description");
            buf.Append(sep + "A0Dir");
            buf.Append(sep + "Depth Top");
            buf.Append(sep + "Depth Bottom");
            buf.Append(sep + "Depth Interval");
            buf.Append(sep + "Depth Offset");
            buf.Append(sep + "Latitude");
            buf.Append(sep + "Longitude");
            buf.Append(sep + "Elevation");
            buf.Append(sep + "Instrument Constant");
            buf.Append(sep + "Orientation Correction");
            buf.Append(sep + "DepthUnits");
            buf.Append(sep + "DisplayUnits");
            return buf.ToString();
        }

        public string ToCSV() { return ToCSV(CultureInfo.CurrentCulture); }

        /// <summary>
        /// The separator is the culture's list separator, e.g. "," for the invariant culture and
        /// ";" for many European cultures. Any separator inside the three text fields becomes "_",
        /// so a name cannot split into extra fields when parsed.
        /// </summary>
        public string ToCSV(CultureInfo culture)
        {
            string sep = culture.TextInfo.ListSeparator;
            StringBuilder buf = new StringBuilder("Installation v1");
            buf.Append(sep + Site.Replace(sep, "_").Trim());
            buf.Append(sep + InclinometerName.Replace(sep, "_").Trim());
            buf.Append(sep + Description.Replace(sep, "_").Trim());
            buf.Append(sep + A0Dir.ToString(culture));
            buf.Append(sep + DepthTop.ToString(culture));
            buf.Append(sep + DepthBottom.ToString(culture));
            buf.Append(sep + DepthInterval.ToString(culture));
            buf.Append(sep + DepthOffset.ToString(culture));
            buf.Append(sep + Latitude.ToString(culture));
            buf.Append(sep + Longitude.ToString(culture));
            buf.Append(sep + Elevation.ToString(culture));
            buf.Append(sep + InstrumentConstant.ToString(culture));
            buf.Append(sep + OrientationCorrection.ToString(culture));
            // Writes the enum name "Meters" or "Feet", which ParseCSV checks for the substring
            // "Feet".
            buf.Append(sep + DepthUnits.ToString());
            // The last field is a short code: "in" or "mm" for those display units; otherwise "de"
            // or "dm", depending on whether depths are in feet. ParseCSV finds neither "mm" nor
            // "in" in the last two codes, so they read back as Sine.
            if (DisplayUnits == DataUnits.inch)
                buf.Append(sep + "in");
            else if (DisplayUnits == DataUnits.mm)
                buf.Append(sep + "mm");
            else if (DepthUnits == MeasurementUnits.Feet)
                buf.Append(sep + "de");
            else
                buf.Append(sep + "dm");
            return buf.ToString();
        }

        /// <summary>
        /// Reads with the invariant culture, matching ToString.
        /// </summary>
        public static Inclinometer Parse(string CSVstr) { return ParseCSV(CSVstr, CultureInfo.InvariantCulture); }

        public static Inclinometer ParseCSV(string CSVstr) { return ParseCSV(CSVstr, CultureInfo.CurrentCulture); }

        /// <summary>
        /// Splits on each character of the list separator, so a multi-character separator splits on
        /// any one of its characters. The counter starts at 0 and is pre-incremented, so field 0,
        /// the record tag, is skipped and never checked. Text fields are taken as they stand, and
        /// the 12-character limit applies again through the setters.
        /// </summary>
        public static Inclinometer ParseCSV(string CSVstr, CultureInfo culture)
        {
            Inclinometer inst = new Inclinometer();
            string sep = culture.TextInfo.ListSeparator;
            string[] values = CSVstr.Split(sep.ToCharArray());

            int i = 0;
            try
            {
                inst.Site = values[++i];
                inst.InclinometerName = values[++i];
                inst.Description = values[++i];
                inst.A0Dir = Int16.Parse(values[++i], culture.NumberFormat);
                inst.DepthTop = Single.Parse(values[++i], culture.NumberFormat);
                inst.DepthBottom = Single.Parse(values[++i], culture.NumberFormat);
                inst.DepthInterval = Single.Parse(values[++i], culture.NumberFormat);
                inst.DepthOffset = Double.Parse(values[++i], culture.NumberFormat);
                inst.Latitude = Double.Parse(values[++i], culture.NumberFormat);
                inst.Longitude = Double.Parse(values[++i], culture.NumberFormat);
                inst.Elevation = Double.Parse(values[++i], culture.NumberFormat);
                inst.InstrumentConstant = Int32.Parse(values[++i], culture.NumberFormat);
                inst.OrientationCorrection = Int16.Parse(values[++i], culture.NumberFormat);
                // Any depth-unit field without "Feet" in it, including an empty one, becomes
                // Meters.
                if (values[++i].Contains(MeasurementUnits.Feet.ToString()))
                    inst.DepthUnits = MeasurementUnits.Feet;
                else
                    inst.DepthUnits = MeasurementUnits.Meters;
                // The display-unit field is optional: a record that ends after the depth units
                // keeps Sine.
                inst.DisplayUnits = DataUnits.Sine;
                if (++i < values.Length)
                {
                    if (values[i].Contains("mm"))
                        inst.DisplayUnits = DataUnits.mm;
                    else if (values[i].Contains("in"))
                        inst.DisplayUnits = DataUnits.inch;
                }
            }

            catch (Exception ex)
            {
                // Any failure, from too few fields or an unparsable number, is logged with the raw
                // record and rethrown as a FormatException naming the field index reached. For
                // example, a record with only 5 fields fails when the index becomes 5, giving
                // "field 5".
                StatusLog.addToStatusLog("Inclinometer.ParseCSV() Error. Data = \"" + CSVstr + "\"", StatusLog.LogLevel.Warning);
                throw new FormatException("Format error: Not an Installation CSV String, field " + i, ex);
            }

            return inst;
        }

        #endregion
    }
}
