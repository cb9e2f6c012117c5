using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;

namespace SolnoVik
{
    /// <summary>
    /// This class holds Survey information, not specifics to
    /// the survey data points.  Applies to inclinometer and spirals.
    /// Generally parsed from a .CSV header record.
    /// </summary>
    public class Survey : IComparable
    {
        /// <summary>
        /// Types of surveys.
        /// Inclinometer and Spiral surveys can be for Analog or Digital. 
        /// </summary>
        public enum SensorType
        {
            /// <summary>
            /// If survey type is an inclinometer,
            /// we care about actual checks, rotation, offset, and sensitivity.
            /// </summary>
            Inclinometer = 0,
            /// <summary>
            /// If it's a spiral... we show angular information instead.
            /// </summary>
            Spiral,
            /// <summary>
            /// If a survey was taken by an IPI probe.
            /// </summary>
            IPI,
            /// <summary>
            /// Settlement stations are not fixed
            /// </summary>
            Settlement,
            /// <summary>
            /// Humidity readings; the report window never lists them.
            /// </summary>
            Humidity
        } // end enum SensorType

        #region Properties

        /// <summary>
        /// Actual survey data points.
        /// Depth, angles in both directions...
        /// </summary>
        public List<SurveyDataRecord> SurveyData
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field for SensorSN.
        /// </summary>
        private String mSensorSN;

        /// <summary>
        /// Backing field for Operator.
        /// </summary>
        private String mOperator;

        /// <summary>
        /// Unique identifier for this Survey.
        /// </summary>
        [Browsable(false), Category("database")]
        [ReadOnly(true)]
        public int SurveyID { get; set; }

        /// <summary>
        /// The installation the survey belongs to.
        /// </summary>
        [Browsable(false), ReadOnly(true)]
        [Category("database")]
        public int InstID { get; set; }


        /// <summary>
        /// Data Set number. Legacy from Rev.xx laptop software.
        /// Increments each time we take a data set for the 
        /// same hole on the same day. Typically reset to 0
        /// for new date, but can increment past it.
        /// </summary>
        [Description("Legacy value for the data set number."),
        DisplayName("Data Set#"), Category("General"), ReadOnly(true)]
        [Browsable(false)]
        public int Rdg_Set { get; set; }

        /// <summary>
        /// Flag for the type of survey, drives what values 
        /// we display, and how they're calculated.
        /// </summary>
        [ReadOnly(false)]
        [Description("The type of survey. May be inclinometer, spiral, IPI, settlement."),
        DisplayName("Survey Type"), Category("General")]
        public SensorType SurveyType { get; set; }

        /// <summary>
        /// This is the date and time of when our data was taken.
        /// </summary>
        [Category("General"), ReadOnly(false)]
        [DisplayName("Date and Time")]
        [Description("Date and time the survey was taken.")]
        public DateTime SurveyDateTime { get; set; }

        /// <summary>
        /// One pass = group of 2 survey data records.
        /// (2 sets of axial reference lines), Up and Down.
        /// </summary>
        [DisplayName("Passes"), Category("General"), ReadOnly(false)]
        [Description("Number of grooves the casing was read in.")]
        public short NumPasses { get; set; }

        /// <summary>
        /// Number of survey data records.  Number of &lt;RECORD&gt;
        /// in our CSV File.
        /// </summary>
        [Description("Number of depths the survey contains."),
        Category("General"), ReadOnly(false),
        DisplayName("Depths")]
        public short Num_Depths { get; set; }

        /// <summary>
        /// This is the serial number of the probe at survey time.
        /// </summary>
        [Category("General"), Description("Serial Number or ID of the sensor used in the survey."),
        ReadOnly(false), DisplayName("Sensor ID")]
        public String SensorSN
        {
            get { return mSensorSN; }
            set
            {
                // Longer values are cut to 12 characters. A null value throws here because of the
                // Length call.
                if (12 < value.Length)
                    mSensorSN = value.Substring(0, 12);
                else
                    mSensorSN = value;
            }
        }

        /// <summary>
        /// Operator Name/ID who took this survey.
        /// </summary>
        [ReadOnly(false), Description("Initials of the operator who took the survey."),
        Category("General"), DisplayName("Operator")]
        public String Operator
        {
            get { return mOperator; }
            set
            {
                // Same 12-character cut as SensorSN, and a null value throws here as well.
                if (12 < value.Length)
                    mOperator = value.Substring(0, 12);
                else
                    mOperator = value;
            }
        }

        /// <summary>
        /// Inclinometer constant.  
        /// Used to convert from analog to sine-equiv.
        /// </summary>
        [Category("Corrections"), ReadOnly(false), DisplayName("Instrument Const"),
        Description("The constant for the sensor, used to convert readings to sine.")]
        public int Actl_Cnst { get; set; }

        /// <summary>
        /// These next lines are the general corrections that are applied
        /// to readings at each survey.
        /// </summary>
        /// <remarks>Typically to make sensors have the same sensitivity, 
        /// or to convert readings to inches or milimeters.</remarks>
        [Description("Rotation Correction factor for sensor's A axis."),
        DisplayName("Rotation A"), Category("Corrections"), ReadOnly(false)]
        public double Rot_Corr_A { get; set; }

        /// <summary>
        /// Rotation Correction factor for sensor's B axis. See Rot_Corr_A
        /// </summary>
        [Category("Corrections"), DisplayName("Rotation B"),
        Description("Rotation Correction factor for sensor's B axis."), ReadOnly(false)]
        public double Rot_Corr_B { get; set; }

        /// <summary>
        /// Offset (bias) Correction for sensor's A axis.  
        /// Typically to center the reference values of ~ 2048.
        /// </summary>
        [Category("Corrections"), Description("Offset (bias) Correction for sensor's A axis."), 
        ReadOnly(false), DisplayName("Offset A")]
        public double Offset_A { get; set; }

        /// <summary>
        /// Offset (bias) Correction for sensor's B axis.  
        /// Typically to center the reference values of ~ 2048.
        /// </summary>
        [DisplayName("Offset B"), Description("Offset (bias) Correction for sensor's B axis."),
        Category("Corrections"), ReadOnly(false)]
        public double Offset_B { get; set; }

        /// <summary>
        /// Sensitivity Correction for sensor's A axis.  Typically to make both
        /// sensors have the same sensitivity.
        /// </summary>
        [ReadOnly(false), Description("Sensitivity Correction for sensor's A axis."),
        DisplayName("Sensitivity A"), Category("Corrections")]
        public double Sensitivity_A { get; set; }

        /// <summary>
        /// Sensitivity Correction for sensor's B axis.  Typically to make both
        /// sensors have the same sensitivity.
        /// </summary>
        [Category("Corrections"), ReadOnly(false), DisplayName("Sensitivity B"),
        Description("Sensitivity Correction for sensor's B axis.")]
        public double Sensitivity_B { get; set; }

        /// <summary>
        /// A Offset for casings with no fixed reference.
        /// </summary>
        [Category("Corrections"), Description("A Offset for casings with no fixed reference."),
        ReadOnly(false), DisplayName("Translation A")]
        public double TranslationA { get; set; }
        /// <summary>
        /// B Offset for casings with no fixed reference.
        /// </summary>
        [Category("Corrections"), DisplayName("Translation B"),
        Description("B Offset for casings with no fixed reference."),
        ReadOnly(false)]
        public double TranslationB { get; set; }

        /// <summary>
        /// Let's us know if we have already 
        /// applied settlement correction to the data.
        /// </summary>
        [Category("Corrections"), Browsable(false), ReadOnly(true)]
        public Boolean SettlementCorrected { get; set; }

        /// <summary>
        /// This survey may replace an errant survey from a previous
        /// day.  This value should be the old survey ID.
        /// </summary>
        [Browsable(false), Category("Corrections"), ReadOnly(true)]
        public int ReplacesSurvey { get; set; }

        /// <summary>
        /// Was the hole cut at the bottom like a settlement gage?
        /// If yes, then don't try to follow bottom around.
        /// </summary>
        [ReadOnly(true), Category("Corrections"), Browsable(false)]
        public bool CutAtBottom { get; set; }

        /// <summary>
        /// Height between base and where survey was taken.
        /// </summary>
        [Browsable(false), Category("Corrections"), ReadOnly(false)]
        public float WaterLevel { get; set; }
        #endregion Properties

        /// <summary>
        /// Csescade-sort by SurveyDateTime.
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>-1, 1, or 0 based on evaluation of SurveyDateTime.</returns>
        public int CompareTo(object obj)
        {
            // Null is rejected with an exception here, whereas SurveyDataRecord.CompareTo returns
            // 1 for null.
            if (obj == null)
            {
                throw new ArgumentNullException();
            }
            Survey Other = obj as Survey;
            if (Other != null)
            {
                return SurveyDateTime.CompareTo(Other.SurveyDateTime);
            }
            else
            {
                throw new ArgumentException("Object is not a Survey");
            }
        }

        /// <summary>
        /// Default constructor. New Survey taken today, for a 
        /// Digital Inclinometer of new default form.
        /// </summary>
        public Survey()
        {
            SurveyID = 0;
            InstID = 0;
            Rdg_Set = 0;
            SurveyDateTime = DateTime.Now;
            NumPasses = 1;
            Num_Depths = 0;
            SensorSN = "";
            Actl_Cnst = 25000;
            Rot_Corr_A = 0;
            Rot_Corr_B = 0;
            Offset_A = 0;
            Offset_B = 0;
            Sensitivity_A = 1;
            Sensitivity_B = 1;
            Operator = "";
            SurveyType = SensorType.Inclinometer;
            SettlementCorrected = false;
            CutAtBottom = false;
            WaterLevel = 0.0f;
            // -1 marks that this survey replaces nothing, since 0 is the ID of a survey that has
            // not been saved.
            ReplacesSurvey = -1;
            SurveyData = new List<SurveyDataRecord>();
        }

        /// <summary>
        /// Prep a Survey for this instrument... gathers
        /// the defaults that are stored with the instrument from the 
        /// database.
        /// </summary>
        /// <param name="Inst">The Inclinometer to create a survey from.</param>
        public Survey(Inclinometer Inst) : this()
        {
            SurveyID = 0;
            InstID = Inst.InstID;
            Rdg_Set = 0;
            SurveyDateTime = DateTime.Now;
            NumPasses = 1;
            // The cast to short happens before Abs, so a reversed top and bottom still give a
            // positive count. For example, top 0, bottom 100 and interval 2 give 1 + 50 = 51.
            Num_Depths = Math.Abs((short)(1 + ((Inst.DepthBottom - Inst.DepthTop) / Inst.DepthInterval)));
            SensorSN = "";
            Actl_Cnst = Inst.InstrumentConstant;
            Rot_Corr_A = 0.0;
            Rot_Corr_B = 0.0;
            Offset_A = 0.0;
            Offset_B = 0.0;
            Sensitivity_A = 1.0;
            Sensitivity_B = 1.0;
            Operator = "";
            SurveyType = SensorType.Inclinometer;
            SettlementCorrected = false;
            ReplacesSurvey = -1;
            CutAtBottom = false;

            // Num_Depths only sets the list's starting capacity; the list is empty until records
            // are added.
            SurveyData = new List<SurveyDataRecord>(Num_Depths);
        }

        /// <summary>
        /// Make Survey more human readible... if for some reason we try to output in
        /// to a control such as a text viewer or something.
        /// </summary>
        /// <returns>Returns a text name for this Survey.</returns>
        public override string ToString()
        {
            return SurveyDateTime.ToString() + ":" + SurveyType.ToString();
        }

        /// <summary>
        /// Prepare to create a Survey object from a CSV file.
        /// As such, the three first things we do is "unpack"
        /// the CSV header line (Survey).
        /// </summary>
        /// <returns>Column headings for CSV</returns>
        public string ToCSVHeader()
        {
            return ToCSVHeader(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Prepare to create a Survey object from a CSV file.
        /// As such, the three first things we do is "unpack"
        /// the CSV header line (Survey).
        /// </summary>
        /// <returns>Column headings for CSV</returns>
        public string ToCSVHeader(CultureInfo culture)
        {
            String delimiter = culture.TextInfo.ListSeparator;
            StringBuilder sb = new StringBuilder("Headings");
            sb.Append(delimiter + "Survey DateTime");
            sb.Append(delimiter + "Num Passes");
            sb.Append(delimiter + "Num Depths");

            sb.Append(delimiter + "Sensor SN");
            sb.Append(delimiter + "Actl Cnst");
            sb.Append(delimiter + "Rotation A");
            sb.Append(delimiter + "Rotation B");
            sb.Append(delimiter + "Bias A");
            sb.Append(delimiter + "Bias B");
            sb.Append(delimiter + "Sensitivity A");
            sb.Append(delimiter + "Sensitivity B");

            sb.Append(delimiter + "Operator");
            sb.Append(delimiter + "SurveyType");
            sb.Append(delimiter + "Settlement Corrected");
            sb.Append(delimiter + "CutAtBottom");
            sb.Append(delimiter + "Water Level");
            return sb.ToString();
        }

        /// <summary>
        /// Insert survey information in to the first line of the survey CSV component.
        /// Assumes there is one Survey, and will not delimit multiple,
        /// like ToCSV does when we use lists.
        /// </summary>
        /// <returns>A CSV compatible string, for import later.</returns>
        public string ToCSV()
        {
            return ToCSV(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Prepare to create a specific CSV file to use... as
        /// such we don't need things like SurveyID or InstID
        ///  since it pertains
        /// to survey data, not a specific instrument.
        /// </summary>
        /// <param name="culture">The regional format to use.</param>
        /// <returns>CSV survey data.</returns>
        public string ToCSV(CultureInfo culture, bool useV1 = false)
        {
            String delimiter = culture.TextInfo.ListSeparator;
            // The first token carries the format tag. ParseCSV checks for "v2" to decide whether
            // the CutAtBottom and WaterLevel fields follow.
            StringBuilder sb = new StringBuilder("Survey " + (useV1 ? "v1" : "v2"));
            // This is a reference comparison, so only the InvariantCulture instance itself takes
            // the fixed yyyy/MM/dd layout. Any other culture uses its own default date text.
            if (CultureInfo.InvariantCulture == culture)
            {
                sb.Append(delimiter + SurveyDateTime.ToString("yyyy/MM/dd HH:mm:ss", culture.DateTimeFormat));
                //Invariant culture is the .net equivalent of the old "Legacy" format.
            }
            else
            {
                sb.Append(delimiter + SurveyDateTime.ToString(culture));
            }
            sb.Append(delimiter + NumPasses.ToString(culture));
            sb.Append(delimiter + Num_Depths.ToString(culture));

            // A delimiter inside the free text would split the field on reading back, so it is
            // replaced by an underscore.
            sb.Append(delimiter + SensorSN.Replace(delimiter, "_"));
            sb.Append(delimiter + Actl_Cnst.ToString(culture));
            sb.Append(delimiter + Rot_Corr_A.ToString("0.0000", culture));
            sb.Append(delimiter + Rot_Corr_B.ToString("0.0000", culture));

            // Legacy Laptop app (v1 of Spiral) only supports integer bias adjust
            if (useV1)
            {
                // The v1 layout writes offsets as integers truncated toward zero, so 3.7 becomes
                // 3.
                sb.Append(delimiter + ((int)Offset_A).ToString(culture));
                sb.Append(delimiter + ((int)Offset_B).ToString(culture));
            }
            else
            {
                sb.Append(delimiter + Offset_A.ToString("0.0", culture));
                sb.Append(delimiter + Offset_B.ToString("0.0", culture));
            }
            sb.Append(delimiter + Sensitivity_A.ToString("0.000", culture));
            sb.Append(delimiter + Sensitivity_B.ToString("0.000", culture));
            sb.Append(delimiter + Operator.Replace(delimiter, "_"));
            sb.Append(delimiter + ((int)SurveyType).ToString(culture));
            sb.Append(delimiter + SettlementCorrected.ToString(culture));

            if (!useV1)
            {
                sb.Append(delimiter + CutAtBottom.ToString(culture));
                sb.Append(delimiter + WaterLevel.ToString(culture));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Shortcut method to parse a string of data 
        /// into a survey object.
        /// </summary>
        /// <param name="CSVstr"></param>
        /// <returns></returns>
        public static Survey Parse(String CSVstr)
        {
            return ParseCSV(CSVstr, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prepare to create a Survey object from a CSV file.
        /// As such, the three first things we do is "unpack"
        /// the CSV line (Survey).
        /// </summary>
        /// <param name="CSVstr">A string containing the CSV details for the survey.</param>
        /// <returns>Returns a Survey object built from the CSV data.</returns>
        public static Survey ParseCSV(string CSVstr)
        {
            return ParseCSV(CSVstr, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Prepare to create a Survey object from a CSV file.
        /// As such, the three first things we do is "unpack"
        /// the CSV line (Survey).
        /// </summary>
        /// <param name="CSVstr">A string containing the CSV details for the survey.</param>
        /// <returns>Returns a Survey object built from the CSV data.</returns>
        public static Survey ParseCSV(string CSVstr, CultureInfo culture)
        {
            Survey newSurvey = new Survey();
            String delimiter = culture.TextInfo.ListSeparator;
            // does not take in to account ", and " or any other ugly stuff. A Better way to do it
            // is to use the tokenizer and parse when we encounter the delimiter.
            String[] tokens = CSVstr.Split(delimiter.ToCharArray());
            int i = 0;
            Boolean NewForm = true; // allow us to goto the old form if necessary
            try
            {
                // Any header without "v2", including v1, stops after SettlementCorrected. This
                // must mirror the field order written by ToCSV.
                NewForm = tokens[0].Contains("v2");
                // i is pre-incremented before each read, so on failure the message reports the
                // index of the field that could not be parsed or was missing.
                newSurvey.SurveyDateTime = DateTime.Parse(tokens[++i], culture);
                newSurvey.NumPasses = Int16.Parse(tokens[++i], culture);
                newSurvey.Num_Depths = Int16.Parse(tokens[++i], culture);

                newSurvey.SensorSN = tokens[++i].Trim();
                newSurvey.Actl_Cnst = Int32.Parse(tokens[++i], culture);
                newSurvey.Rot_Corr_A = Double.Parse(tokens[++i], culture);
                newSurvey.Rot_Corr_B = Double.Parse(tokens[++i], culture);
                newSurvey.Offset_A = Double.Parse(tokens[++i], culture);
                newSurvey.Offset_B = Double.Parse(tokens[++i], culture);
                newSurvey.Sensitivity_A = Double.Parse(tokens[++i], culture);
                newSurvey.Sensitivity_B = Double.Parse(tokens[++i], culture);
                newSurvey.Operator = tokens[++i];
                newSurvey.SurveyType = (SensorType)Int32.Parse(tokens[++i], culture);
                // Boolean.Parse accepts only "True"/"False" text, which matches the form written
                // by ToCSV.
                newSurvey.SettlementCorrected = Boolean.Parse(tokens[++i]);
                if (NewForm)
                {
                    newSurvey.CutAtBottom = Boolean.Parse(tokens[++i]);
                    newSurvey.WaterLevel = Single.Parse(tokens[++i], culture);
                }
            }
            catch (Exception ex)
            {
                throw new FormatException("Format error: Not a Survey CSV String; field= " + i, ex);
            }

            return newSurvey;
        }

        #region Calculate methods

        /// <summary>
        /// Get a series of values that represent the survey
        /// data checksums... you can then use that data
        /// to generate the stats for each depth.  Also,
        /// this function converts the raw data in to
        /// depth units.
        /// </summary>
        /// <param name="DisplayUnits">The type of value we want</param>
        /// <param name="interval">The Interval between each depth</param>
        /// <returns>The depths and respective checksums.</returns>
        public float[][] GetChecksums(Inclinometer.DataUnits DisplayUnits = Inclinometer.DataUnits.Sine,
            float interval = 1.0f)
        {
            float[][] stats = new float[3][];
            float UnitConversion = 1.0f;
            stats[0] = new float[SurveyData.Count];
            stats[1] = new float[SurveyData.Count];
            stats[2] = new float[SurveyData.Count];

            // Sort runs in place on SurveyData, so callers see the records reordered by depth
            // afterwards.
            SurveyData.Sort();
            // Uses the first two records to set the spacing whenever Num_Depths is positive and
            // SurveyData holds two or more records.
            if (0 < Num_Depths && 1 < SurveyData.Count)
                interval = SurveyData[1].Depth - SurveyData[0].Depth;

            if (DisplayUnits == Inclinometer.DataUnits.inch)
                UnitConversion = (12.0f * interval) / Actl_Cnst;
            else if (DisplayUnits == Inclinometer.DataUnits.mm)
                UnitConversion = (1000.0f * interval) / Actl_Cnst;

            for (int i = 0; i < SurveyData.Count; ++i)
            {
                stats[0][i] = SurveyData[i].Depth; // always record the depth
                stats[1][i] = SurveyData[i].A_Checksum * UnitConversion;
                stats[2][i] = SurveyData[i].B_Checksum * UnitConversion;

            }
            // we now have a fully populated set of data point lists
            return stats;
        }

        /// <summary>
        /// Step through each data point, and calculate the total and SD 
        /// for the A and B axis, when complete return the values.
        /// </summary>
        /// <returns>The calculated A and B axis data in sine</returns>
        public float[] GetValidationStats()
        {
            // Slots are A mean, A standard deviation, B mean and B standard deviation, all in sine
            // units with no unit conversion.
            float[] stats = new float[4];

            // the extracted checksum data in sine
            float[][] checksums = GetChecksums();

            stats[0] = BelteVio.Statistics.Mean(checksums[1]);
            stats[1] = BelteVio.Statistics.StandardDeviation(checksums[1]);
            stats[2] = BelteVio.Statistics.Mean(checksums[2]);
            stats[3] = BelteVio.Statistics.StandardDeviation(checksums[2]);
            return stats;
        }


        /// <summary>
        /// Get a series of values that represent the angle and sum
        /// of each depth point in a series.
        /// </summary>
        /// <param name="sumFromTop">Weither we sum against the defined depth or if we sum to the defined depth "inverting"
        /// the survey</param>
        /// <returns>The depths and a sum of the angles as float[N][] where N=0 is the depth and N=1 is the angle</returns>
        /// <remarks>Designed to traverse the survey in to an arrayt, in a manner smiilar to <br/>
        /// <code>
        /// [x,y] = sum of [(a180-a0)/in1 [(x[i]+x[i+1]) / in6] + ((y[i] + y[i+1]) / in6] / 2] from 0 to n where
        /// x[i] = a0 - a180 and y[i] = b0 - b180 from this survey
        /// </code>
        /// </remarks>
        public float[][] GetSpiral(bool sumFromTop, bool asDegrees = true)
        {
            int start = 0;
            float[][] result = new float[2][];
            float DegreeConversion = 1.0f;

            // With asDegrees the readings are divided by 60 before they are added to the running
            // sum.
            if (asDegrees) DegreeConversion = 60.0f;
            if (SurveyType != SensorType.Spiral || 0 == SurveyData.Count)
                throw new InvalidOperationException("No Spiral data in the survey.");

            result[0] = new float[SurveyData.Count];
            result[1] = new float[SurveyData.Count];
            // Slot 0 is left at zero depth and zero angle as the starting point; the loop fills
            // from index 1.
            start = 1;

            for (; start < SurveyData.Count; ++start)
            {
                result[0][start] = SurveyData[start].Depth;
                result[1][start] = SurveyData[start].getAverage(NumPasses) / DegreeConversion + result[1][start - 1];
            }


            return result;
        }

        /// <summary>
        /// Step through each data point, and calculate the deviation for each
        /// direction.
        /// </summary>
        /// <param name="UnitsConversion">The Conversion to use (number of inches, or number of milimeters (bottom must be calculated beforehand.)</param>
        /// <returns>The calculated Deviation in the 5 parts of this survye (Depth, x, y, Total, Angle)</returns>
        public float[/*5*/][/*N*/] GetDeviations(double UnitsConversion)
        {
            return GetDeviations(UnitsConversion, false, false, false);
        }

        /// <summary>
        /// Step through each data point, and calculate the deviation for each
        /// direction.
        /// </summary>
        /// <param name="UnitsConversion">The Conversion to use (number of inches, or number of milimeters (bottom must be calculated beforehand.)</param>
        /// <param name="UseSensitivity">Adjust the calculation using the sensitivity parameters recorded with each survey.</param>
        /// <param name="UseOffset">Adjust the calulation using the offset paramiters recorded with each survey</param>
        /// <param name="UseRotation">Adjust the calulation using the rotation paramiters recorded with each survey</param>
        /// <param name="Orientation">Angle of the A axis as seen from the top with the bottom towards the viewer.</param>
        /// <param name="DepthConversion"></param>
        /// <returns>The calculated Deviation in the 5 parts of this survye [Depth, x, y, Total, Angle][n]</returns>
        public float[/*5*/][/*N*/] GetDeviations(double UnitsConversion, bool UseSensitivity, bool UseOffset, bool UseRotation,
                                                 float Orientation = 0.0f, double DepthConversion = 1.0)
        {
            // Summing from the bottom with no spiral; only the five per-depth arrays are returned
            // and the cumulative ones are dropped.
            float[/*10*/][/*N*/] stats = Calculate(UnitsConversion, UseSensitivity, UseOffset, UseRotation, Orientation, false, false, null, DepthConversion);
            return new float[/*5*/][/*N*/] { stats[0], stats[1], stats[2], stats[3], stats[4] };
        }

        /// <summary>
        /// Step through each data point, and calculate the deviation for each
        /// direction. This method allows for you to add a spiral to the mix. Doing this
        /// effectively moved the plot to an East-West/North-South orientation
        /// </summary>
        /// <param name="UnitsConversion">The Conversion to use (number of inches, or number of milimeters (bottom must be calculated beforehand.)</param>
        /// <param name="UseSensitivity">Adjust the calculation using the sensitivity parameters recorded with each survey.</param>
        /// <param name="UseOffset">Adjust the calulation using the offset paramiters recorded with each survey</param>
        /// <param name="UseRotation">Adjust the calulation using the rotation paramiters recorded with each survey</param>
        /// <param name="Orientation">Angle of the A axis as seen from the top with the bottom towards the viewer.</param>
        /// <param name="UseSurveyOffset">Use the A and B offsets that may be stored with the survey data</param>
        /// <param name="SumFromTop">If the plot should be ploted as if we are viewing it from the "bottom" from the top.</param>
        /// <param name="Spiral">A spiral survey to use when recording the data as North-South and East-West</param>
        /// <param name="DepthConversion">A conversion to be applied to the depths (i.e. 1.0 for feet, 0.3048 for meters)</param>
        /// <returns>The calculated values [Depth, x, y, Total, Angle, SumDepth, SumX, SumY, SumTotal, SumAngle][n]</returns>
        /// <remarks>A Good example of this can be found in the algorith outlined by the method. 
        /// <code>
        ///	X = X - Y * Rot_Corr_A; 
        ///	Y = Y + X * Rot_Corr_B;
        /// </code>
        /// </remarks>
        public float[/*10*/][/*N*/] Calculate(double UnitsConversion, bool UseSensitivity, bool UseOffset, bool UseRotation,
                               float Orientation, bool UseSurveyOffset, bool SumFromTop, Survey Spiral = null, 
                               double DepthConversion = 1.0)
        {
            int Rows = SurveyData.Count;
            float[][] result = new float[10][];

            float[] Depths = new float[Rows];
            float[] positionX = new float[Rows];
            float[] positionY = new float[Rows];
            float[] Deviation = new float[Rows];
            float[] Angle = new float[Rows];

            // The Sum arrays hold one more slot than the rows so that an extra depth can sit above
            // the first reading (from the top) or below the last (from the bottom). That gives a
            // zero-start point for the cumulative plot.
            float[] SumRow = new float[Rows + 1];
            float[] SumX = new float[Rows + 1];
            float[] SumY = new float[Rows + 1];
            float[] SumT = new float[Rows + 1];
            float[] SumA = new float[Rows + 1];

            double corrFactorA = 0.0, corrFactorB = 0.0, offsetA = 0.0;
            double offsetB = 0.0, DepthInterval = 0.0, WorkRS = 0.0;
            // incZ drives both the sign of conversionFactor and the loop step. The middle loop
            // runs z -= incZ, so it climbs when summing from the top and descends otherwise.
            int z = 0, firstZ = 0, lastZ = 0, incZ = (SumFromTop) ? -1 : 1;
            float TransA = 0.0f, TransB = 0.0f;

            // Integer Actl_Cnst promotes to double here. A zero constant gives infinity rather
            // than an exception.
            double conversionFactor = UnitsConversion / Actl_Cnst;

            SurveyData.Sort();

            // Dividing by NumPasses spreads the summed passes over one pass. Multiplying by incZ
            // (-1 when summing from the top) flips the sign of every deviation so the plot is
            // inverted.
            conversionFactor = conversionFactor / NumPasses * incZ;
            double CorrX = conversionFactor; // Burr-Brown adjustment factor
            double CorrY = conversionFactor;

            if (UseSensitivity)
            {
                CorrX = (conversionFactor) / Sensitivity_A;
                CorrY = (conversionFactor) / Sensitivity_B;
            }

            if (UseRotation)
            {
                corrFactorA = Rot_Corr_A;
                corrFactorB = Rot_Corr_B;
            }

            if (UseOffset)
            {
                offsetA = Offset_A;
                offsetB = Offset_B;
            }
            if (UseSurveyOffset)
            {
                TransA = (float)((TranslationA * UnitsConversion) * DepthConversion);
                TransB = (float)((TranslationB * UnitsConversion) * DepthConversion);
            }



            // Get last set first
            z = SurveyData.Count - 1;
            // Reads the two last records, so this needs at least two entries in SurveyData; with
            // one or none the index is out of range. The last depth's interval is the spacing to
            // the record above it, for example (100 - 98) * 1.0 = 2.
            DepthInterval = (SurveyData[z].Depth - SurveyData[z - 1].Depth) * DepthConversion;

            Depths[z] = (float)(SurveyData[z].Depth * DepthConversion);
            // Reading difference minus the bias, scaled to units per depth step. For example, with
            // A_Diff 500, no offset, UnitsConversion 12, Actl_Cnst 25000 and one pass, CorrX is
            // 0.00048; over an interval of 2 this gives 0.48.
            positionX[z] = (float)((SurveyData[z].A_Diff - offsetA) * CorrX * DepthInterval);
            positionY[z] = (float)((SurveyData[z].B_Diff - offsetB) * CorrY * DepthInterval);

            // go through these 3 steps to adjust data point... so we can 
            // use the W+ read direction as ground truth.
            WorkRS = positionX[z];
            positionX[z] = (float)(positionX[z] - positionY[z] * corrFactorA);
            positionY[z] = (float)(positionY[z] + WorkRS * corrFactorB);

            Deviation[z] = (float)Math.Sqrt((positionX[z] * positionX[z]) + (positionY[z] * positionY[z]));
            Angle[z] = CalculateAngle(positionX[z], positionY[z]);

            // If we are adjusting A+ to be north... then go ahead and 
            if (0 != Orientation || null != Spiral)
            {
                double spiral = 0.0;
                Angle[z] -= Orientation;
                if (null != Spiral)
                {
                    if (z < Spiral.SurveyData.Count)
                        spiral = Spiral.SurveyData[z].A_0 / 60.0;
                    Angle[z] = (float)(Angle[z] + spiral);
                    // Only the last depth wraps the angle into 0..360. The first and middle depths
                    // can leave it outside that range; cos/sin still give the same position.
                    if (360 <= Angle[z])
                        Angle[z] -= 360.0f;
                    else if (0 > Angle[z])
                        Angle[z] += 360.0f;

                }
                positionX[z] = Deviation[z] * (float)Math.Cos((Angle[z] * 3.1415927) / 180.0);
                positionY[z] = Deviation[z] * (float)Math.Sin((Angle[z] * 3.1415927) / 180.0);

            }

#region First Set
            // Go ahead and do the first set (only!)
            DepthInterval = (SurveyData[1].Depth - SurveyData[0].Depth) * DepthConversion;
            Depths[0] = (float)(SurveyData[0].Depth * DepthConversion);
            positionX[0] = (float)((SurveyData[0].A_Diff - offsetA) * CorrX * DepthInterval);
            positionY[0] = (float)((SurveyData[0].B_Diff - offsetB) * CorrY * DepthInterval);

            // go through these 3 steps to adjust data point... so we can 
            // use the W+ read direction as ground truth.
            WorkRS = positionX[0];
            positionX[0] = (float)(positionX[0] - positionY[0] * corrFactorA);
            positionY[0] = (float)(positionY[0] + WorkRS * corrFactorB);

            Deviation[0] = (float)Math.Sqrt((positionX[0] * positionX[0]) + (positionY[0] * positionY[0]));

            Angle[0] = CalculateAngle(positionX[0], positionY[0]);

            if (0 != Orientation || null != Spiral)
            {
                double spiral = 0.0;
                Angle[0] -= Orientation;
                // if we are limiting the total deviation to East West only
                if (null != Spiral)
                {
                    if (0 < Spiral.SurveyData.Count)
                        spiral = Spiral.SurveyData[0].A_0 / 60.0;
                    Angle[0] = (float)(Angle[0] + spiral);
                }
                positionX[0] = Deviation[0] * (float)Math.Cos((Angle[0] * 3.1415927) / 180.0);
                positionY[0] = Deviation[0] * (float)Math.Sin((Angle[0] * 3.1415927) / 180.0);

            }
            // From the top, slot 0 is a virtual depth one interval above the first reading with
            // zero displacement. Slot 1 carries the first reading, so Sum arrays are offset by one
            // from the row arrays.
            if (SumFromTop)
            {
                // now that we have set up array sizeX+1 accomadate more data in first bit
                SumRow[0] = (float)(SurveyData[0].Depth * DepthConversion - DepthInterval);
                SumRow[1] = (float)(SurveyData[0].Depth * DepthConversion);

                SumX[1] = positionX[0] + TransA;
                SumY[1] = positionY[0] + TransB;
                SumT[1] = (float)Math.Sqrt((SumX[1] * SumX[1]) + (SumY[1] * SumY[1]));
                SumA[1] = CalculateAngle(SumX[1], SumY[1]);
                // The virtual top row reuses the first angle so the plotted line does not jump to
                // 0 degrees.
                SumA[0] = SumA[1];
                firstZ = 1;
                lastZ = SurveyData.Count - 1;
            }
            else
            {
                // From the bottom, the last reading stays in slot z and slot z+1 becomes a virtual
                // depth one interval deeper. Accumulation then runs upward from index Count-2 down
                // to 1.
                SumRow[z] = (float)(SurveyData[z].Depth * DepthConversion);
                SumRow[z + 1] = (float)(SumRow[z] + DepthInterval);

                SumX[z] = positionX[z] + TransA;
                SumY[z] = positionY[z] + TransB;
                SumT[z] = (float)Math.Sqrt((SumX[z] * SumX[z]) + (SumY[z] * SumY[z]));
                SumA[z] = CalculateAngle(SumX[z], SumY[z]);
                SumA[z + 1] = SumA[z];
                // Now Set the other bits.
                lastZ = 0;
                // With exactly two records, firstZ equals 0 = lastZ, so the middle loop is
                // skipped. Only the tail block below combines the two points.
                firstZ = SurveyData.Count - 2;
            }
#endregion First Set

            // Go through the "Middle" if any and "add" to the measurements taken from the "Top" or "Bottom".
            z = firstZ;
            while (z != lastZ)
            {
                // Interior depths use half the span to both neighbours. Depths 2, 4 and 6 give
                // (6-2)/2 = 2. Abs keeps the interval positive whatever the sort direction.
                DepthInterval = Math.Abs((SurveyData[z+1].Depth - SurveyData[z-1].Depth) / 2.0f * DepthConversion);

                Depths[z] = (float)(SurveyData[z].Depth * DepthConversion);
                positionX[z] = (float)((SurveyData[z].A_Diff - offsetA) * CorrX * DepthInterval);
                positionY[z] = (float)((SurveyData[z].B_Diff - offsetB) * CorrY * DepthInterval);

                // go through these 3 steps to adjust data point... so we can 
                // use the W+ read direction as ground truth.
                WorkRS = positionX[z];
                positionX[z] = (float)(positionX[z] - positionY[z] * corrFactorA);
                positionY[z] = (float)(positionY[z] + WorkRS * corrFactorB);

                Deviation[z] = (float)Math.Sqrt((positionX[z] * positionX[z]) + (positionY[z] * positionY[z]));

                Angle[z] = CalculateAngle(positionX[z], positionY[z]);

                if (0 != Orientation || null != Spiral)
                {
                    double spiral = 0.0;
                    Angle[z] -= Orientation;
                    // Mathmatically we have given our 
                    // "recorded --we hope-- the W+ and W- direction sof the probe.
                    // "Theortically our plotted points represent the actual deviations from "Vertical"
                    // What we are suggesting is to when perspective. Calculate the "Angular Deviations" from
                    // the A+ and A- direcitons. This way we can see what the "front" of the casing looks like,
                    // from the front. Remember the Orientation is in fact a point plotted just like 
                    // every subsequent point is plotted. So the angle since it's "relative" can be subtracted
                    // from the other angles. This way, the A+ survey is treated as if it was in the direction
                    // of "North" or "0 Degrees".
                    // if we are limiting the total deviation to East West only
                    if (null != Spiral)
                    {
                        if (z < Spiral.SurveyData.Count)
                            spiral = Spiral.SurveyData[z].A_0 / 60.0;
                        Angle[z] = (float)(Angle[z] + spiral);
                    }
                    positionX[z] = Deviation[z] * (float)Math.Cos((Angle[z] * 3.1415927) / 180.0);
                    positionY[z] = Deviation[z] * (float)Math.Sin((Angle[z] * 3.1415927) / 180.0);

                }

                if (SumFromTop)
                {

                    // From the top, Sum index z+1 holds row z because slot 0 is the virtual head.
                    // Each total adds this row onto the one above.
                    SumRow[z + 1] = Depths[z];
                    // On second pass... we add the prior displacement to the current displacement to get the total displacement
                    SumX[z + 1] = positionX[z] + SumX[z];
                    SumY[z + 1] = positionY[z] + SumY[z];
                }
                else
                {
                    SumRow[z] = Depths[z];
                    // A(n) = A (n-1) + A(n)
                    SumX[z] = positionX[z] + SumX[z + 1];
                    SumY[z] = positionY[z] + SumY[z + 1];
                }
                // SumT and SumA use index z, which from the top is one slot behind the SumX
                // written this pass. Slot z holds the previous total there.
                SumT[z] = (float)Math.Sqrt((SumX[z] * SumX[z]) + (SumY[z] * SumY[z]));
                SumA[z] = CalculateAngle(SumX[z], SumY[z]);
                z -= incZ;
            }
#region Inverted Stuff (Last)
            // The loop stops before lastZ, so that final row is summed here in the same way as the
            // loop body before the closing total and angle.
            if (SumFromTop)
            {

                SumRow[z + 1] = Depths[z];
                // On second pass... we add the prior displacement to the current displacement to get the total displacement
                SumX[z + 1] = positionX[z] + SumX[z];
                SumY[z + 1] = positionY[z] + SumY[z];
                SumT[z] = (float)Math.Sqrt((SumX[z] * SumX[z]) + (SumY[z] * SumY[z]));
                SumA[z] = CalculateAngle(SumX[z], SumY[z]);
                z++;
            }
            else
            {
                SumRow[z] = Depths[z];
                // A(n) = A (n-1) + A(n)
                SumX[z] = positionX[z] + SumX[z + 1];
                SumY[z] = positionY[z] + SumY[z + 1];

            }
#endregion Inverted Stuff
            // After the tail block, z points at the slot last written for Sum, so the final total
            // and angle are taken there.
            SumT[z] = (float)Math.Sqrt((SumX[z] * SumX[z]) + (SumY[z] * SumY[z]));
            SumA[z] = CalculateAngle(SumX[z], SumY[z]);

            result[0] = Depths; result[1] = positionX;
            result[2] = positionY; result[3] = Deviation;
            result[4] = Angle; result[5] = SumRow;
            result[6] = SumX; result[7] = SumY;
            result[8] = SumT; result[9] = SumA;
            return result;
        }

        /// <summary>
        /// Calculates angle... Uses the U function ATn... 
        /// </summary>
        /// <param name="A">The "positionX" parameter as found in calculate()</param>
        /// <param name="B">The "positionY" parameter as found in calculate()</param>
        /// <returns>An angle in Degrees from the two directions of coordinant provided.</returns>
        private float CalculateAngle(float A, float B)
        {
            float Angle = 0.0f;
            // Atan is undefined when A is zero, so a straight angle is picked from the sign of B.
            // The second line repeats the first with the same result.
            if (A == 0.0f)
            {
                Angle = (B < 0.0f) ? 270 : 90;
                Angle = (B < 0.0f) ? 270 : 90;
            }
            else
            {
                Angle = (float)(Math.Atan(B / A) * 180.0 / 3.1415927);
            }
            // Atan only spans -90..90. Adding 180 for negative A moves the result to the left
            // half, and adding 360 lifts any remaining negative angle. For example, A = -1, B = -1
            // gives 45 + 180 = 225.
            Angle += (A < 0.0f) ? 180 : 0;
            Angle += (Angle < 0.0f) ? 360 : 0;

            return Angle;
        }

        /// <summary>
        /// After we calculate all of our points, we need to essentially add them up.
        /// This returns the spiral data pre-caclulated and summed.
        /// </summary>
        /// <param name="CableOffset">Distance from head of probe to center of wheels.</param>
        /// <returns>An array of floats like Calculate() contains...</returns>
        public float[/*3*/][/*N*/] CalcSpiral(float CableOffset)
        {
            const int Depth = 0;
            const int NorthSouth = 1;
            const int EastWest = 2;

            if (null == SurveyData)
                throw new ArgumentNullException("CalcSpiral(): SurveyData is null");

            if (SensorType.Spiral != SurveyType)
                throw new ArgumentNullException("CalcSpiral(): SurveyData is not spiral");


            int numPasses = NumPasses;
            // The bias is truncated to an integer, so any fraction in Offset_A is dropped here.
            int bias = (int)Offset_A;
            int numDepths = SurveyData.Count;
            float[][] Result = new float[3][];

            float[] spiral_d = new float[SurveyData.Count + 1];
            float[] spiral_ns = new float[SurveyData.Count + 1];
            float[] spiral_ew = new float[SurveyData.Count + 1];

            int i = 1;
            foreach (SurveyDataRecord o in SurveyData)
            {
                // Depths are stored one slot behind the angles. spiral_d[i-1] pairs with
                // spiral_ns[i], so each cumulative twist lines up with the gauge depth below it,
                // after the cable offset is removed.
                spiral_d[i - 1] = o.Depth - CableOffset;  //gageDepth
                // A running sum of the averaged reading minus the integer bias. Slot 0 stays zero
                // as the starting twist, and the next slot adds to the previous one.
                spiral_ns[i] = o.getAverage(numPasses) - bias + spiral_ns[i - 1]; //Working Value
                // Same accumulated value divided by 60. A sum of 120 gives 2.
                spiral_ew[i] = spiral_ns[i] / 60.0f;
                ++i;
            }
            // The closing depth extrapolates one spacing past the deepest reading. This needs at
            // least two records, otherwise the index is out of range.
            spiral_d[numDepths] = SurveyData[numDepths - 1].Depth + (SurveyData[numDepths - 1].Depth - SurveyData[numDepths - 2].Depth) - CableOffset;

            Result[Depth] = spiral_d;
            Result[NorthSouth] = spiral_ns;
            Result[EastWest] = spiral_ew;
            return Result;
        }
        #endregion Calculate Methods
    } // end public class Survey

    
    /// <summary>
    /// class for getting reading data from Inclinometer.
    /// just the A+, A-, B+, B- readings without the rest of the Survey data
    /// </summary>
    public class SurveyDataRecord : IComparable
    {
        #region Properties

        /// <summary>
        /// For validation into the SurveyData Database table
        /// </summary>
        private int SurveyID { get; set; } // Done like this to clarify what this is for

        /// <summary>
        /// Unitless, but typically feet
        /// </summary>
        public Single Depth { get; set; }

        /// <summary>
        /// A axis, clockwise flip.
        /// </summary>
        public int A_0 { get; set; }

        /// <summary>
        /// A axis, counterclockwise flip.
        /// </summary>
        public int A_180 { get; set; }

        /// <summary>
        /// see "Checksums" sometimes called "full bridge checking"
        /// </summary>
        public int A_Checksum { get { return A_0 + A_180; } }

        /// <summary>
        /// For calculations on forward/backward pass
        /// </summary>
        public int A_Diff { get { return A_0 - A_180; } }

        /// <summary>
        /// B axis, clockwise flip.
        /// </summary>
        public int B_0 { get; set; }

        /// <summary>
        /// B axis, counterclockwise flip.
        /// </summary>
        public int B_180 { get; set; }

        /// <summary>
        /// see "Checksums" sometimes called "full bridge checking"
        /// </summary>
        public int B_Checksum { get { return B_0 + B_180; } }

        /// <summary>
        /// For calculations on forward/backward pass
        /// </summary>
        public int B_Diff { get { return B_0 - B_180; } }
        #endregion Properties

        /// <summary>
        /// Constructor. Fills everything to default.
        /// </summary>
        public SurveyDataRecord()
        {
        }

        /// <summary>
        /// Create a data point from the A0, A180, B0, B180 jots. 
        /// </summary>
        /// <param name="depth">Depth/height of this reading</param>
        /// <param name="a0">A axis, clockwise flip.</param>
        /// <param name="a180">A axis, counterclockwise flip.</param>
        /// <param name="b0">B axis, clockwise flip.</param>
        /// <param name="b180">B axis, counterclockwise flip.</param>
        public SurveyDataRecord(float depth, int a0, int a180, int b0, int b180)
        {
            Depth = depth;
            A_0 = a0;
            A_180 = a180;
            B_0 = b0;
            B_180 = b180;
        }


        /// <summary>
        /// Cascade-sort by depth
        /// </summary>
        /// <param name="obj">Object to compare against.</param>
        /// <returns>-1, 0, or 1</returns>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                // Null sorts before every record, which follows the usual IComparable rule.
                return 1;
            }
            SurveyDataRecord Other = obj as SurveyDataRecord;
            if (Other != null)
            {
                return Depth.CompareTo(Other.Depth);
            }
            else
            {
                throw new ArgumentException("Object is not a SurveyDataRecord");
            }
        }

        /// <summary>
        /// Make things nice and readible for log records
        /// and things like that.
        /// </summary>
        /// <returns>String representation of our Survey Data record</returns>
        public override string ToString()
        {
            return ToCSV(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Get the "averaged Value for the 4 directions.  Used to figure out the
        /// angles for calibration spirals.
        /// </summary>
        /// <param name="NumPasses">Number of grooves cased.</param>
        /// <returns>The averaged value of this data point's A0-A180, and B0-B180</returns>
        public float getAverage(int NumPasses)
        {
            float result = A_0;
            // Only 1 to 4 passes are accepted. Each pass adds one more reading in the order A_0,
            // A_180, B_0, B_180 before averaging. For example, 2 passes with 100 and 110 give 105.
            if (NumPasses < 1 || NumPasses > 4)
                throw new System.ArgumentOutOfRangeException("Value must be 1-4");
            
            if (2 == NumPasses)  result += A_180;
            else if (3 == NumPasses) result += (A_180 + B_0); //invalid
            else if (4 == NumPasses) result += (A_180 + B_0 + B_180);
            
            return result / NumPasses;
        }


        /// <summary>
        /// Prepare a CSV string suitable for exporting survey data
        /// to another program, on another machine, in a CSV file.
        /// </summary>
        /// <returns>A header for the Survey Data part of the CSV file.</returns>
        public string ToCSVHeader()
        {
            String delimiter = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            StringBuilder sb = new StringBuilder("Depth");
            sb.Append(delimiter + "A0"); sb.Append(delimiter + "A180");
            sb.Append(delimiter + "B0"); sb.Append(delimiter + "B180");
            return sb.ToString();
        }

        /// <summary>
        /// Prepare a CSV string suitable for exporting survey data
        /// to another program, on another machine, in a CSV file.
        /// </summary>
        /// <returns>A header for the Survey Data part of the CSV file.</returns>
        public string ToCSV()
        {
            return ToCSV(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Prepare a CSV string suitable for exporting survey data
        /// to another program, on another machine, in a CSV file.
        /// </summary>
        /// <param name="culture">The formating region to use</param>
        /// <returns>Data in CSV format for import elsewhere.</returns>
        public string ToCSV(CultureInfo culture)
        {
            String delimiter = culture.TextInfo.ListSeparator;
            StringBuilder sb = new StringBuilder(Depth.ToString(culture));
            sb.Append(delimiter + A_0.ToString(culture));
            sb.Append(delimiter + A_180.ToString(culture));
            sb.Append(delimiter + B_0.ToString(culture));
            sb.Append(delimiter + B_180.ToString(culture));
            return sb.ToString();
        }

        /// <summary>
        /// For object oriented programs... 
        /// </summary>
        /// <param name="dataString">CSV String</param>
        /// <returns>SurveyDataRecord</returns>
        public static SurveyDataRecord Parse(string dataString)
        {
            return ParseCSV(dataString, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Prepare to create a new instance of this class from
        /// an existing text file.
        /// </summary>
        /// <param name="CSVstr">The line from the CSV file that represents this class.</param>
        /// <returns>Returns a Well Formed Survey Data Object.</returns>
        public static SurveyDataRecord ParseCSV(string CSVstr)
        {
            return ParseCSV(CSVstr, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Prepare to create a new instance of this class from
        /// an existing text file.
        /// </summary>
        /// <param name="CSVstr">The line from the CSV file that represents this class.</param>
        /// <returns>Returns a Well Formed Survey Data Object.</returns>
        public static SurveyDataRecord ParseCSV(string CSVstr, CultureInfo culture)
        {
            // Based on the grid layout, we parse this into the following items
            // DataRecord see: grdPoints.
            // Col 0 - Depth -> Survey Depth(N)
            // Col 1 - A0 Reading -> Survey X1(N)
            // Col 2 - A180 Reading -> Survey X2(N)
            // Col 3 - B0 Reading -> Survey Y1(N)
            // Col 4 - B180 Reading -> Survey Y2(N)

            SurveyDataRecord newSurveyData = new SurveyDataRecord();
            String delimiter = culture.TextInfo.ListSeparator;
            // Fewer than five tokens cause an index error, which is caught and rethrown as a
            // FormatException.
            String[] tokens = CSVstr.Split(delimiter.ToCharArray());
            try
            {
                newSurveyData.Depth = float.Parse(tokens[0], 
                    NumberStyles.Float, culture.NumberFormat);
                // The readings are parsed with the current culture rather than the passed one;
                // only the depth uses that culture.
                newSurveyData.A_0 = Int32.Parse(tokens[1]);
                newSurveyData.A_180 = Int32.Parse(tokens[2]);
                newSurveyData.B_0 = Int32.Parse(tokens[3]);
                newSurveyData.B_180 = Int32.Parse(tokens[4]);
            }
            catch (Exception ex)
            {
                throw new FormatException("Format error: Not a Survey Data CSV String", ex);
            }

            // Now we have selected the different pieces, and broken them out
            // we can begin manipulating, modifying or inserting it.

            return newSurveyData;
        }
    } // end public class SurveyDataRecord
} // end namespace SolnoVik
