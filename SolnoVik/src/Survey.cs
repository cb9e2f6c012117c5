/*
 * Models one survey: header fields with correction factors, plus a list of depth records that each
 * hold four integer readings. The header makes a round trip through one delimited line. The
 * separator is the culture's list separator, and the first field tags the line as format v1 or v2.
 * Each record makes its own round trip through a five-field line. The math methods sort the
 * records by depth through SurveyDataRecord.CompareTo, then turn reading differences into
 * per-depth deflections and running sums, reading sums into checksums, or spiral readings into
 * cumulative rotation. Calculate is the core, GetDeviations wraps it, and an optional second
 * Spiral survey adds to its angles.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.Globalization;

namespace SolnoVik
{
    /// <summary>
    /// Survey instances order by SurveyDateTime alone, so sorting a list of them arranges them by
    /// time, and surveys with equal times compare as 0.
    /// </summary>
    public class Survey : IComparable
    {
        /// <summary>
        /// Holds one record per depth. GetChecksums and Calculate sort this list in place by depth,
        /// so any index a caller kept into it can point at a different record afterwards.
        /// </summary>
        public List<SurveyDataRecord> SurveyData { get; set; }

        /// <summary>
        /// Category, DisplayName, Description, ReadOnly and Browsable are System.ComponentModel
        /// metadata for property-grid style editors. Browsable(false) keeps a property out of such
        /// a grid but leaves it usable from code.
        /// </summary>
        [Category("database"), ReadOnly(true), Browsable(false)]
        public int SurveyID { get; set; }

        [Category("database"), ReadOnly(true), Browsable(false)]
        public int InstID { get; set; }

        [Category("General"), ReadOnly(true), Browsable(false)]
        [DisplayName("Data Set#"), Description("Legacy value for the data set number.")]
        public int Rdg_Set { get; set; }


        [Category("General"), ReadOnly(false)]
        [DisplayName("Survey Type"), Description("The type of survey. May be inclinometer, spiral, IPI, settlement.")]
        public SensorType SurveyType { get; set; }

        /// <summary>
        /// ToCSV writes the type as its integer value and ParseCSV casts it back, so member order
        /// fixes the stored codes: Inclinometer 0, Spiral 1, IPI 2, Settlement 3. Reordering the
        /// members would change how lines written earlier are read.
        /// </summary>
        public enum SensorType { Inclinometer, Spiral, IPI, Settlement }

        [Category("General"), ReadOnly(false)]
        [DisplayName("Date and Time"),Description("Date and time the survey was taken.")]
        public DateTime SurveyDateTime { get; set; }

        [Category("General"), ReadOnly(false)]
        [DisplayName("Passes"), Description("Number of grooves the casing was read in.")]
        public short NumPasses { get; set; }

        [Category("General"), ReadOnly(false)]
        [DisplayName("Depths"), Description("Number of depths the survey contains.")]
        public short Num_Depths { get; set; }

        /// <summary>
        /// Backing field for SensorSN, written only through the truncating setter below.
        /// </summary>
        private string mSensorSN;
        [Category("General"), ReadOnly(false)]
        [DisplayName("Sensor ID"), Description("Serial Number or ID of the sensor used in the survey.")]
        public string SensorSN
        {
            get { return mSensorSN; }
            set
            {
                // A value longer than 12 characters keeps only its first 12, so a 15-character
                // serial keeps characters 0 through 11. The setter reads value.Length, so it needs
                // a non-null string.
                if (value.Length > 12)
                    mSensorSN = value.Substring(0, 12);
                else
                    mSensorSN = value;
            }
        }

        /// <summary>
        /// Calculate and GetChecksums divide by this constant to convert readings into the chosen
        /// units, so it must be nonzero. The default constructor sets it to 25000.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Instrument Const"), Description("The constant for the sensor, used to convert readings to sine.")]
        public int Actl_Cnst { get; set; }

        /// <summary>
        /// With UseRotation set, Calculate subtracts B times this factor from each A deflection.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Rotation A"), Description("Rotation Correction factor for sensor's A axis.")]
        public double Rot_Corr_A { get; set; }

        /// <summary>
        /// With UseRotation set, Calculate adds the uncorrected A times this factor to each B
        /// deflection.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Rotation B"), Description("Rotation Correction factor for sensor's B axis.")]
        public double Rot_Corr_B { get; set; }

        /// <summary>
        /// With UseOffset set, Calculate subtracts this value from every A_Diff before scaling.
        /// ToCSV in v1 form writes it truncated to an integer. CalcSpiral takes its integer part as
        /// the amount removed from each spiral average.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Offset A"), Description("Offset (bias) Correction for sensor's A axis.")]
        public double Offset_A { get; set; }

        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Offset B"), Description("Offset (bias) Correction for sensor's B axis.")]
        public double Offset_B { get; set; }

        /// <summary>
        /// With UseSensitivity set, Calculate divides the A scale by this factor. The default of 1
        /// leaves deflections unchanged.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Sensitivity A"), Description("Sensitivity Correction for sensor's A axis.")]
        public double Sensitivity_A { get; set; }

        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Sensitivity B"), Description("Sensitivity Correction for sensor's B axis.")]
        public double Sensitivity_B { get; set; }

        /// <summary>
        /// With UseSurveyOffset set, Calculate scales TranslationA and TranslationB by
        /// UnitsConversion and DepthConversion and adds them to the first cumulative A and B
        /// values. The whole running sum then shifts by that amount.
        /// </summary>
        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Translation A"), Description("A Offset for casings with no fixed reference.")]
        public double TranslationA { get; set; }

        [Category("Corrections"), ReadOnly(false)]
        [DisplayName("Translation B"), Description("B Offset for casings with no fixed reference.")]
        public double TranslationB { get; set; }

        [Category("General"), ReadOnly(false)]
        [DisplayName("Operator"), Description("Initials of the operator who took the survey.")]
        public string Operator
        {
            get { return mOperator; }
            set
            {
                // Operator has the same 12-character limit as SensorSN: longer initials keep their
                // first 12 characters, and a null value throws when Length is read.
                if (value.Length > 12)
                    mOperator = value.Substring(0, 12);
                else
                    mOperator = value;
            }
        }

        [Category("Corrections"), ReadOnly(true), Browsable(false)]
        public bool SettlementCorrected {get;set;}

        [Category("Corrections"), ReadOnly(true), Browsable(false)]
        public int ReplacesSurvey { get; set; }

        /// <summary>
        /// CutAtBottom and WaterLevel appear only in v2 lines, and ParseCSV reads them only when
        /// the first field contains "v2". Parsing a v1 line leaves both at their constructor
        /// defaults.
        /// </summary>
        [Category("Corrections"), ReadOnly(true), Browsable(false)]
        public bool CutAtBottom { get; set; }

        [Category("Corrections"), ReadOnly(false), Browsable(false)]
        public float WaterLevel { get; set; }

        /// <summary>
        /// Backing field for Operator, declared after the property that uses it. Like mSensorSN, it
        /// is written only through the truncating setter.
        /// </summary>
        private string mOperator;

        /// <summary>
        /// Compares surveys by SurveyDateTime. A null argument throws ArgumentNullException, and an
        /// object that is not a Survey throws ArgumentException instead of returning an order.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
                throw new ArgumentNullException();

            Survey otherSurvey = obj as Survey;
            if (otherSurvey != null)
                return this.SurveyDateTime.CompareTo(otherSurvey.SurveyDateTime);
            else
                throw new ArgumentException("Object is not a Survey");
        }

        // Default constructor
        public Survey()
        {
            // These defaults keep every optional correction neutral. Sensitivities of 1 and
            // rotations and offsets of 0 make Calculate return the same values whether its
            // correction flags are on or off.
            SurveyID = 0;
            InstID = 0;
            Rdg_Set = 0;
            SurveyDateTime = System.DateTime.Now;
            NumPasses = 1;
            Num_Depths = 0;
            // Assignment goes through the setters, so the 12-character check runs here; empty
            // strings pass through unchanged.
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
            WaterLevel = 0;
            ReplacesSurvey = -1;
            SurveyData = new List<SurveyDataRecord> { };
        }

        /// <summary>
        /// Chains to the default constructor, then copies the instrument's ID and constant and
        /// sizes the record list for the expected number of depths.
        /// </summary>
        public Survey(Inclinometer Inst)
            : this()
        {
            SurveyID = 0;
            InstID = Inst.InstID;
            Rdg_Set = 0;
            SurveyDateTime = System.DateTime.Now;
            NumPasses = 1;
            // The depth count is the span divided by the interval, plus one, truncated to a short
            // before Math.Abs. Top 2, bottom 100, interval 2 gives 1 + 98/2 = 50. Top 100, bottom
            // 2 gives |1 - 49| = 48.
            Num_Depths = Math.Abs((Int16)(1f + (Inst.DepthBottom - Inst.DepthTop) / Inst.DepthInterval));
            SensorSN = "";
            Actl_Cnst = Inst.InstrumentConstant;
            Rot_Corr_A = 0;
            Rot_Corr_B = 0;
            Offset_A = 0;
            Offset_B = 0;
            Sensitivity_A = 1;
            Sensitivity_B = 1;
            Operator = "";
            SurveyType = SensorType.Inclinometer;
            SettlementCorrected = false;
            ReplacesSurvey = -1;
            CutAtBottom = false;
            // Replaces the empty list from the default constructor with one whose capacity is
            // Num_Depths; it still starts with no records.
            SurveyData = new List<SurveyDataRecord>(Num_Depths);
        }

        public override string ToString()
        {
            // Produces the date and time in the current culture, a colon, then the enum name, so a
            // Spiral survey's text ends in ":Spiral".
            return SurveyDateTime.ToString() + ":" + SurveyType.ToString();
        }

        #region ToCSV Functions

        /// <summary>
        /// Get the header for the .csv line for this survey, with standard delimiters, in current culture.
        /// </summary>
        /// <returns>The .csv header line without any proceeding indicators.</returns>
        public string ToCSVHeader()
        {
            return ToCSVHeader(System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Get the header for the .csv line for this survey.
        /// </summary>
        /// <param name="culture">The culture whose list separator is used as delimiter.</param>
        /// <returns>The .csv header line without any proceeding indicators.</returns>
        public string ToCSVHeader(CultureInfo culture)
        {
            // Uses the same list-separator rule as ToCSV. "Headings" stands where ToCSV writes its
            // "Survey v1" or "Survey v2" tag, so the 17 columns line up with a v2 line.
            string delim = culture.TextInfo.ListSeparator;
            StringBuilder line = new StringBuilder("Headings");
            line.Append(delim + "Survey DateTime");
            line.Append(delim + "Num Passes");
            line.Append(delim + "Num Depths");
            line.Append(delim + "Sensor SN");
            line.Append(delim + "Actl Cnst");
            line.Append(delim + "Rotation A");
            line.Append(delim + "Rotation B");
            line.Append(delim + "Bias A");
            line.Append(delim + "Bias B");
            line.Append(delim + "Sensitivity A");
            line.Append(delim + "Sensitivity B");
            line.Append(delim + "Operator");
            line.Append(delim + "SurveyType");
            line.Append(delim + "Settlement Corrected");
            line.Append(delim + "CutAtBottom");
            line.Append(delim + "Water Level");
            return line.ToString();
        }

        /// <summary>
        /// Convert this survey to a comma delimited string
        /// </summary>
        /// <returns>A comma delimited string containing Survey header information without quoted operator and serial</returns>
        public string ToCSV()
        {
            return ToCSV(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Writes the header fields in the fixed order ParseCSV reads them. useV1 selects the
        /// shorter v1 layout, which truncates the offsets to integers and leaves out CutAtBottom
        /// and WaterLevel.
        /// </summary>
        public string ToCSV(CultureInfo culture, bool useV1 = false)
        {
            string delim = culture.TextInfo.ListSeparator;
            // The first field carries the format tag; ParseCSV only checks whether it contains
            // "v2".
            StringBuilder csv = new StringBuilder("Survey " + (useV1?"v1":"v2"));
            // Date format invariant format to make it easier to parse
            if (CultureInfo.InvariantCulture == culture)
                csv.Append(delim + SurveyDateTime.ToString("yyyy/MM/dd HH:mm:ss", culture.DateTimeFormat));
            else
                csv.Append(delim + SurveyDateTime.ToString(culture));
            csv.Append(delim + NumPasses.ToString(culture));
            csv.Append(delim + Num_Depths.ToString(culture));
            // Each occurrence of the separator inside the serial becomes "_", which keeps the
            // field count fixed for ParseCSV. With ";" as separator, "AB;12" is written as
            // "AB_12".
            csv.Append(delim + SensorSN.Replace(delim,"_"));
            csv.Append(delim + Actl_Cnst.ToString(culture));
            // Rotations keep four decimals, sensitivities three and v2 offsets one, so a value
            // that is written and parsed back can lose digits past those places. Rot_Corr_A of
            // 0.12346 is written as 0.1235.
            csv.Append(delim + Rot_Corr_A.ToString("0.0000", culture));
            csv.Append(delim + Rot_Corr_B.ToString("0.0000", culture));
            if (useV1) {
                // The (int) cast truncates toward zero, so an offset of -3.7 is written as -3.
                csv.Append(delim + ((int)Offset_A).ToString(culture));
                csv.Append(delim + ((int)Offset_B).ToString(culture));
            } else {
                csv.Append(delim + Offset_A.ToString("0.0", culture));
                csv.Append(delim + Offset_B.ToString("0.0", culture));
            }
            csv.Append(delim + Sensitivity_A.ToString("0.000", culture));
            csv.Append(delim + Sensitivity_B.ToString("0.000", culture));
            csv.Append(delim + Operator.Replace(delim, "_"));
            // The enum is written as its integer code, matching the cast in ParseCSV.
            csv.Append(delim + ((int)SurveyType).ToString(culture));
            // Boolean.ToString produces "True" or "False", and Boolean.Parse accepts both when the
            // line is read back.
            csv.Append(delim + SettlementCorrected.ToString(culture));
            if (!useV1) {
                csv.Append(delim + CutAtBottom.ToString(culture));
                csv.Append(delim + WaterLevel.ToString(culture));
            }
            return csv.ToString();
        }

        #endregion ToCSV Functions

        #region Parse Functions

        /// <summary>
        /// Parse a legacy format legacy string containing data from a single survey
        /// </summary>
        /// <param name="CSVstr">The string to be parsed as survey csv.</param>
        /// <returns>A Survey with Survey data populated.</returns>
        public static Survey Parse(string CSVstr)
        {
            // Reads with InvariantCulture, so it pairs with ToCSV(CultureInfo.InvariantCulture):
            // comma separators, period decimals and the fixed date pattern.
            return Survey.ParseCSV(CSVstr, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parse a locale string containing data from a single survey
        /// </summary>
        /// <param name="CSVstr">The locale .csv string to be parsed as survey csv.</param>
        /// <returns>A Survey with Survey data populated.</returns>
        public static Survey ParseCSV(string CSVstr)
        {
            return Survey.ParseCSV(CSVstr, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Parse a locale string containing data from a single survey
        /// </summary>
        /// <param name="CSVstr">The locale .csv string to be parsed as survey csv.</param>
        /// <param name="culture">The culture whose list separator and formats are used.</param>
        /// <returns>A Survey with Survey data populated.</returns>
        public static Survey ParseCSV(string CSVstr, CultureInfo culture)
        {
            // Starts from a default Survey, so any field a line lacks keeps its default, such as
            // CutAtBottom and WaterLevel in v1 lines.
            Survey newSurvey = new Survey();
            string delimit = culture.TextInfo.ListSeparator;
            // Splitting on the separator's characters breaks the line at each character on its
            // own. ToCSV has already replaced any separator inside the serial or operator with
            // "_".
            string[] fields = CSVstr.Split(delimit.ToCharArray());
            // index names the field being read. Each ++index runs before its parse, so when a
            // parse fails the message reports that field's position; a bad pass count reports
            // field 2.
            int index = 0;
            try
            {
                // Any first field that contains "v2" makes the parser expect the two extra
                // trailing fields; any other tag is read as v1.
                bool ifVersion2 = fields[0].Contains("v2");
                newSurvey.SurveyDateTime = DateTime.Parse(fields[++index], culture);
                // NumPasses and Num_Depths parse as 16-bit values, so numbers above 32767 fail and
                // report their field.
                newSurvey.NumPasses = Int16.Parse(fields[++index], culture);
                newSurvey.Num_Depths = Int16.Parse(fields[++index], culture);
                // Only the serial is trimmed. The operator is stored as read, apart from its
                // setter's 12-character limit.
                newSurvey.SensorSN = fields[++index].Trim();
                newSurvey.Actl_Cnst = Int32.Parse(fields[++index], culture);
                newSurvey.Rot_Corr_A = double.Parse(fields[++index], culture);
                newSurvey.Rot_Corr_B = double.Parse(fields[++index], culture);
                newSurvey.Offset_A = double.Parse(fields[++index], culture);
                newSurvey.Offset_B = double.Parse(fields[++index], culture);
                newSurvey.Sensitivity_A = double.Parse(fields[++index], culture);
                newSurvey.Sensitivity_B = double.Parse(fields[++index], culture);
                newSurvey.Operator = fields[++index];
                newSurvey.SurveyType = (SensorType)Int32.Parse(fields[++index], culture);
                newSurvey.SettlementCorrected = Boolean.Parse(fields[++index]);
                if (ifVersion2)
                {
                    newSurvey.CutAtBottom = Boolean.Parse(fields[++index]);
                    newSurvey.WaterLevel = Single.Parse(fields[++index], culture);
                }
            }
            catch (Exception e) {
                // Too few fields (IndexOutOfRangeException) and unparsable values both end up as
                // one FormatException, with the original exception kept as InnerException.
                throw new FormatException("Format error: Not a Survey CSV String; field= " + index, e);
            }
        return newSurvey;
        }

        #endregion Parse Functions

        #region Math Functions

        /// <summary>
        /// Calculates the checksums for this survey and returns an arrangement of the values.
        /// </summary>
        /// <param name="interval"> casing joint length in feet</param>
        public float[][] GetChecksums(Inclinometer.DataUnits DisplayUnits = Inclinometer.DataUnits.Sine, float interval = 1)
        {
            // cs[0] holds the depths, cs[1] the A checksums and cs[2] the B checksums, with one
            // entry per record in depth order.
            float[][] cs = new float[3][];
            float unitConversion = 1;

            cs[0] = new float[SurveyData.Count];
            cs[1] = new float[SurveyData.Count];
            cs[2] = new float[SurveyData.Count];

            // Sorting by depth before the first two depths are read makes the interval and the
            // output rows run from shallowest to deepest.
            SurveyData.Sort();

            if (Num_Depths > 0 && SurveyData.Count > 1)
            {
                // Whenever Num_Depths is positive and there are two records, the interval
                // argument is replaced by the spacing of the first two records.
                interval = (SurveyData[1].Depth - SurveyData[0].Depth);
            }


            // For inch and mm, each sum is multiplied by 12 or 1000 times the interval over
            // Actl_Cnst. Interval 2 and Actl_Cnst 25000 give 12*2/25000 = 0.00096 for inch, so a
            // checksum of 20 becomes 0.0192. Any other unit, including the default Sine, keeps the
            // raw integer sums.
            if (DisplayUnits == Inclinometer.DataUnits.inch)
            {
                unitConversion = 12f * interval / Actl_Cnst;
            }
            else if (DisplayUnits == Inclinometer.DataUnits.mm)
            {
                unitConversion = 1000f * interval / Actl_Cnst;
            }


            // With no records, the three arrays stay empty and are returned that way.
            for (int c = 0; c < SurveyData.Count; c++)
            {
                cs[0][c] = SurveyData[c].Depth;
                cs[1][c] = (SurveyData[c].A_Checksum) * unitConversion;
                cs[2][c] = (SurveyData[c].B_Checksum) * unitConversion;

            }


            return cs;
        }


        public float[] GetValidationStats()
        {
            float[] rv = new float[4];

            // Uses the default Sine units, so the statistics describe raw checksum sums, not
            // converted lengths.
            float[][] cs = this.GetChecksums();
            
            // Returns, in order, the A mean, A standard deviation, B mean and B standard
            // deviation, as given by the BelteVio.Statistics Mean and StandardDeviation calls.
            rv[0] = BelteVio.Statistics.Mean(cs[1]); rv[1] = BelteVio.Statistics.StandardDeviation(cs[1]);
            rv[2] = BelteVio.Statistics.Mean(cs[2]); rv[3] = BelteVio.Statistics.StandardDeviation(cs[2]);

            return rv;
        }

        /// <summary>
        /// Returns an array of floats, each item is completely independant from the others.
        /// The first dimension of the array represents the channel
        /// and the second dimension the depth.
        /// </summary>
        /// <returns>
        /// Returns an array of floats, each item is completely independant from the others.
        /// The first dimension of the array represents the channel
        ///        0- depth
        /// and the second dimension the depth.
        ///         1- Survey Data (arrangement of values)
        /// </returns>
        public float[][] GetSpiral(bool sumFromTop, bool asDegrees = true)
        {
            int ndx;

            float[][] data = new float[2][];
            float unitConversion = 1;
            // asDegrees divides each average by 60; otherwise the raw averages are summed.
            if (asDegrees)
            {
                unitConversion = 60;
            }

            // Only Spiral surveys with at least one record go on; other types and empty lists
            // throw InvalidOperationException.
            if (this.SurveyType != SensorType.Spiral || this.SurveyData.Count == 0)
                throw new InvalidOperationException("No Spiral data in the survey.");

            data[0] = new float[SurveyData.Count];
            data[1] = new float[SurveyData.Count];

            // Both rows stay at 0 at index 0 and the running sum begins with record 1. The records
            // are read in list order without sorting. With asDegrees, averages of 30 and 60 at
            // indexes 1 and 2 give 0.5 and 1.5.
            ndx = 1;
            for (; ndx < SurveyData.Count; ndx++)
            {
               
                data[0][ndx] = SurveyData[ndx].Depth;
                // Each entry adds this record's average over NumPasses to the previous entry.
                // NumPasses must be 1 to 4, or getAverage throws.
                data[1][ndx] = ((float)SurveyData[ndx].getAverage(this.NumPasses) / unitConversion) + data[1][ndx-1];
            }

            return data;
        }

        /// <summary>
        /// This method of calculating deviation sums from the bottom no matter what the count from top setting is
        /// </summary>
        /// <returns>[Depth, A, B, C, ampR][depth] :0 depth, 1 deflection A, 2 deflection B, 3 deflection C, 4 ampR</returns>
        public float[][] GetDeviations(double UnitsConversion)
        {
            // Same as the full overload with every correction off and orientation 0; only the five
            // per-depth rows come back.
            return GetDeviations(UnitsConversion, false, false, false, 0f);
        }

        public float[][] GetDeviations(double UnitsConversion, bool UseSensitivity, bool UseOffset, bool UseRotation, float Orientation = 0f, double DepthConversion = 1)
        {
            // Runs Calculate with no survey translation, no spiral and summing from the bottom,
            // then returns rows 0 to 4. Rows 5 to 9, the running sums, are discarded.
            float[][] results = this.Calculate(UnitsConversion, UseSensitivity, UseOffset, UseRotation, Orientation, false, false, null, DepthConversion);
            return new float[][] { results[0], results[1], results[2], results[3], results[4] };
        }

        /// <summary>
        /// Needs at least two records. Each per-depth deflection is (A_Diff - offset) *
        /// UnitsConversion / (Actl_Cnst * NumPasses * sensitivity) * w, where w is the depth span
        /// given to that record. Rotation, orientation and spiral adjustments follow. Rows 5 to 9,
        /// which have Count+1 entries, then add up the deflections, either upward from the bottom
        /// or downward from the top.
        /// </summary>
        public float[][] Calculate(double UnitsConversion, bool UseSensitivity, bool UseOffset, bool UseRotation, float Orientation, bool UseSurveyOffset, bool SumFromTop, Survey Spiral = null, double DepthConversion = 1)
        {
            int PointsCount = this.SurveyData.Count;
            // :0 depth, 1 deflection A, 2 deflection B, 3 deflection C, 4 ampR
            // 5 depth, 6 agregate A deflection, 7 agregate B deflection, 8 agregate vector dist, 9 agregate vector angle
            float[][] results = new float[10][];
            results[0] = new float[PointsCount];
            results[1] = new float[PointsCount];
            results[2] = new float[PointsCount];
            results[3] = new float[PointsCount];
            results[4] = new float[PointsCount];

            results[5] = new float[PointsCount + 1];
            results[6] = new float[PointsCount + 1];
            results[7] = new float[PointsCount + 1];
            results[8] = new float[PointsCount + 1];
            results[9] = new float[PointsCount + 1];

            double Q11 = 0, Q22 = 0, w, temp;
            int fromSurveyIndex, loopStart, loopEnd, multiplySumByMinus;

            // Summing from the top negates the scale, so every per-depth deflection changes sign.
            // It also makes the loop below step by +1 instead of -1, because the step is
            // fromSurveyIndex -= multiplySumByMinus.
            multiplySumByMinus = (SumFromTop ? -1 : 1);

            float CableOffsetA = 0, CableOffsetB = 0;

            double Constant = UnitsConversion / this.Actl_Cnst;
            this.SurveyData.Sort();  // need to sum from the bottom, so make sure its sorted.

            // Worked example: UnitsConversion 1, Actl_Cnst 25000 and NumPasses 2 give 1/25000/2 =
            // 0.00002. An A_Diff of 980 at w = 2 then gives 980*0.00002*2 = 0.0392.
            Constant = Constant / this.NumPasses * multiplySumByMinus;

            double Const_RectA = Constant;
            double Const_RectB = Constant;
            if (UseSensitivity)
            {
                Const_RectA = Constant / Sensitivity_A;
                Const_RectB = Constant / Sensitivity_B;
            }

            // Without UseRotation, Q11 and Q22 stay 0, so the cross terms below leave A and B
            // unchanged.
            if (UseRotation)
            {
                Q11 = Rot_Corr_A;
                Q22 = Rot_Corr_B;
            }

            double olA = 0, olB = 0;
            if (UseOffset)
            {
                olA = Offset_A;
                olB = Offset_B;
            }

            // The cable offsets enter only as the starting value of the cumulative A and B sums.
            // They shift every running total by the same amount but change no per-depth row.
            if (UseSurveyOffset)
            {


                CableOffsetA = (float)(TranslationA * UnitsConversion * DepthConversion);
                CableOffsetB = (float)(TranslationB * UnitsConversion * DepthConversion);
            }

            // process the bottom data point
            fromSurveyIndex = PointsCount - 1;
            // The bottom record is weighted by its spacing to the record above it, times
            // DepthConversion. With fewer than two records, the index lookup throws
            // ArgumentOutOfRangeException.
            w = (this.SurveyData[fromSurveyIndex].Depth - this.SurveyData[fromSurveyIndex - 1].Depth) * DepthConversion;
            results[0][fromSurveyIndex + 0] = (float)(this.SurveyData[fromSurveyIndex + 0].Depth * DepthConversion);
            results[1][fromSurveyIndex + 0] = (float)((this.SurveyData[fromSurveyIndex + 0].A_Diff - olA) * Const_RectA * w);
            results[2][fromSurveyIndex + 0] = (float)((this.SurveyData[fromSurveyIndex + 0].B_Diff - olB) * Const_RectB * w);

            // temp keeps the unrotated A, so B's correction uses A from before the next line
            // changes it. A 1, B 2, Q11 0.1 and Q22 0.1 give A = 1 - 0.2 = 0.8 and B = 2 + 0.1 =
            // 2.1.
            temp = (float)(results[1][fromSurveyIndex + 0]);
            results[1][fromSurveyIndex + 0] = (float)(results[1][fromSurveyIndex] - results[2][fromSurveyIndex] * Q11);
            results[2][fromSurveyIndex + 0] = (float)(results[2][fromSurveyIndex + 0] + temp * Q22);

            // Rows 3 and 4 take the magnitude and angle of this per-depth vector.
            results[3][fromSurveyIndex + 0] = (float)Math.Sqrt(results[1][fromSurveyIndex + 0] * results[1][fromSurveyIndex + 0] + results[2][fromSurveyIndex + 0] * results[2][fromSurveyIndex + 0]);
            results[4][fromSurveyIndex + 0] = CalculateAngle(results[1][fromSurveyIndex + 0], results[2][fromSurveyIndex + 0]);
            // When an orientation or a spiral survey is given, the angle is rotated and A and B
            // are rebuilt from the unchanged magnitude and the new angle.
            if ((Orientation != 0) || (Spiral != null))
            {
                double clockDiff = 0;
                results[4][fromSurveyIndex + 0] -= Orientation;
                if (Spiral != null)
                {
                    // The spiral record at the same index supplies A_0 divided by 60 as an added
                    // angle, and an index past the end of the spiral's list adds nothing. Records
                    // are matched by position, not by depth.
                    if (fromSurveyIndex < Spiral.SurveyData.Count)
                    {
                        clockDiff = ((double)Spiral.SurveyData[fromSurveyIndex].A_0 / 60);
                    }

                    results[4][fromSurveyIndex + 0] = (float)(results[4][fromSurveyIndex + 0] + clockDiff);
                    // The bottom angle is folded into the range 0 up to 360, so 350 plus 15
                    // becomes 5 and -10 becomes 350.
                    if (results[4][fromSurveyIndex + 0] >= 360)
                        results[4][fromSurveyIndex + 0] -= 360;
                    else if (results[4][fromSurveyIndex + 0] < 0)
                        results[4][fromSurveyIndex + 0] += 360;
                }
                results[1][fromSurveyIndex + 0] = results[3][fromSurveyIndex + 0] * (float)Math.Cos(results[4][fromSurveyIndex + 0] * Math.PI / 180d);
                results[2][fromSurveyIndex + 0] = results[3][fromSurveyIndex + 0] * (float)Math.Sin(results[4][fromSurveyIndex + 0] * Math.PI / 180d);
            }

            // process the top data point
            w = (this.SurveyData[1].Depth - this.SurveyData[0].Depth) * DepthConversion;
            // The top record's weight, set in w just above, is its spacing to the second record. w
            // still holds this value when the cumulative setup below runs.
            results[0][0] = (float)(this.SurveyData[0].Depth * DepthConversion);
            results[1][0] = (float)((this.SurveyData[0].A_Diff - olA) * Const_RectA * w);
            results[2][0] = (float)((this.SurveyData[0].B_Diff - olB) * Const_RectB * w);


            temp = (float)(results[1][0]);
            results[1][0] = (float)(results[1][0] - results[2][0] * Q11);
            results[2][0] = (float)(results[2][0] + temp * Q22);

            results[3][0] = (float)(Math.Sqrt(results[1][0] * results[1][0] + results[2][0] * results[2][0]));
            results[4][0] = CalculateAngle(results[1][0], results[2][0]);
            // Angles at this point and at interior points are not folded into 0 to 360 after the
            // shifts; the cosine and sine below give the same A and B either way.
            if ((Orientation != 0) || (Spiral != null))
            {
                double clockDiff = 0;
                results[4][0] -= Orientation;
                if (Spiral != null)
                {
                    if (0 < Spiral.SurveyData.Count)
                    {
                        clockDiff = ((double)Spiral.SurveyData[0].A_0 / 60);
                    }
                    results[4][0] = (float)(results[4][0] + clockDiff);
                }
                results[1][0] = results[3][0] * (float)Math.Cos(results[4][0] * Math.PI / 180d);
                results[2][0] = results[3][0] * (float)Math.Sin(results[4][0] * Math.PI / 180d);
            }


            // Top-down sums are shifted one place in rows 5 to 9: entry i+1 holds the sum through
            // record i. Entry 0 sits one spacing above the top depth and carries no sum.
            if (SumFromTop)
            {
                // Entry 0's depth is the top depth minus the top spacing, and its angle copies
                // entry 1's, so the starting point still has a direction.
                results[5][0] = (float)(SurveyData[0].Depth * DepthConversion - w);
                results[5][1] = (float)(SurveyData[0].Depth * DepthConversion);
                results[6][1] = results[1][0] + CableOffsetA;
                results[7][1] = results[2][0] + CableOffsetB;
                results[8][1] = (float)Math.Sqrt(results[6][1] * results[6][1] + results[7][1] * results[7][1]);
                results[9][1] = CalculateAngle(results[6][1], results[7][1]);
                results[9][0] = results[9][1];

                // The loop covers records 1 through Count-2 in steps of +1, and the bottom record
                // is added after it.
                loopStart = 1;
                loopEnd = SurveyData.Count - 1;
            }
            else
            {
                // Bottom-up sums start at the bottom record. The extra entry at index Count lies w
                // deeper, where w holds the top spacing computed above.
                results[5][fromSurveyIndex] = (float)(SurveyData[fromSurveyIndex].Depth * DepthConversion);
                results[5][fromSurveyIndex + 1] = (float)(results[5][fromSurveyIndex] + w);
                results[6][fromSurveyIndex] = results[1][fromSurveyIndex] + CableOffsetA;
                results[7][fromSurveyIndex] = results[2][fromSurveyIndex] + CableOffsetB;
                results[8][fromSurveyIndex] = (float)Math.Sqrt(results[6][fromSurveyIndex] * results[6][fromSurveyIndex] + results[7][fromSurveyIndex] * results[7][fromSurveyIndex]);
                results[9][fromSurveyIndex] = CalculateAngle(results[6][fromSurveyIndex], results[7][fromSurveyIndex]);
                results[9][fromSurveyIndex + 1] = results[9][fromSurveyIndex];

                // The loop covers records Count-2 down to 1 in steps of -1, and record 0 is added
                // after it. With two records the loop is skipped.
                loopStart = SurveyData.Count - 2;
                loopEnd = 0;
            }

            for (fromSurveyIndex = loopStart; fromSurveyIndex != loopEnd; fromSurveyIndex -= multiplySumByMinus)
            {
                // Each interior record is weighted by half the distance between its neighbours;
                // depths 2, 4 and 8 give |8 - 2| / 2 = 3 for the middle record.
                w = Math.Abs((double)(SurveyData[fromSurveyIndex + 1].Depth - SurveyData[fromSurveyIndex - 1].Depth) / 2 * DepthConversion);
                

                // The same offset, scaling, rotation and orientation steps used for the end points
                // repeat here for each interior record.
                results[0][fromSurveyIndex] = (float)(SurveyData[fromSurveyIndex].Depth * DepthConversion);
                results[1][fromSurveyIndex] = (float)((SurveyData[fromSurveyIndex].A_Diff - olA) * Const_RectA * w);
                results[2][fromSurveyIndex] = (float)((SurveyData[fromSurveyIndex].B_Diff - olB) * Const_RectB * w);

                temp = (float)results[1][fromSurveyIndex];
                results[1][fromSurveyIndex] = (float)(results[1][fromSurveyIndex] - results[2][fromSurveyIndex] * Q11);
                results[2][fromSurveyIndex] = (float)(results[2][fromSurveyIndex] + temp * Q22);

                results[3][fromSurveyIndex] = (float)(Math.Sqrt(results[1][fromSurveyIndex] * results[1][fromSurveyIndex] + results[2][fromSurveyIndex] * results[2][fromSurveyIndex]));
                results[4][fromSurveyIndex] = CalculateAngle(results[1][fromSurveyIndex], results[2][fromSurveyIndex]);
                if ((Orientation != 0) || (Spiral != null))
                {
                    double clockDiff = 0;
                    results[4][fromSurveyIndex] -= Orientation;
                    if (Spiral != null)
                    {
                        if (fromSurveyIndex< Spiral.SurveyData.Count)
                        {
                            clockDiff = ((double)Spiral.SurveyData[fromSurveyIndex].A_0 / 60);
                        }
                        results[4][fromSurveyIndex] = (float)(results[4][fromSurveyIndex] + clockDiff);
                    }
                    results[1][fromSurveyIndex] = results[3][fromSurveyIndex] * (float)Math.Cos(results[4][fromSurveyIndex] * Math.PI / 180d);
                    results[2][fromSurveyIndex] = results[3][fromSurveyIndex] * (float)Math.Sin(results[4][fromSurveyIndex] * Math.PI / 180d);
                }


                // Each cumulative entry adds this record's deflection to the neighbouring sum that
                // is already set: the one above when summing from the top, the one below
                // otherwise.
                if (SumFromTop)
                {
                    results[5][fromSurveyIndex + 1] = results[0][fromSurveyIndex];
                    results[6][fromSurveyIndex + 1] = results[1][fromSurveyIndex] + results[6][fromSurveyIndex];
                    results[7][fromSurveyIndex + 1] = results[2][fromSurveyIndex] + results[7][fromSurveyIndex];
                }
                else
                {
                    results[5][fromSurveyIndex] = results[0][fromSurveyIndex];
                    results[6][fromSurveyIndex] = results[1][fromSurveyIndex] + results[6][fromSurveyIndex + 1];
                    results[7][fromSurveyIndex] = results[2][fromSurveyIndex] + results[7][fromSurveyIndex + 1];
                }

                // Magnitude and angle of the running sum at this entry. When summing from the top,
                // this entry was filled on the previous pass.
                results[8][fromSurveyIndex] = (float)Math.Sqrt(results[6][fromSurveyIndex] * results[6][fromSurveyIndex] + results[7][fromSurveyIndex] * results[7][fromSurveyIndex]);
                results[9][fromSurveyIndex] = CalculateAngle(results[6][fromSurveyIndex], results[7][fromSurveyIndex]);

            }

            // After the loop, fromSurveyIndex equals loopEnd: Count-1 when summing from the top, 0
            // from the bottom. The top branch adds the bottom record into entry Count, fills
            // magnitude and angle for Count-1, then steps to Count for the final pair below.
            if (SumFromTop)
            {
                results[5][fromSurveyIndex + 1] = results[0][fromSurveyIndex];
                results[6][fromSurveyIndex + 1] = results[1][fromSurveyIndex] + results[6][fromSurveyIndex];
                results[7][fromSurveyIndex + 1] = results[2][fromSurveyIndex] + results[7][fromSurveyIndex];

                results[8][fromSurveyIndex] = (float)Math.Sqrt(results[6][fromSurveyIndex] * results[6][fromSurveyIndex] + results[7][fromSurveyIndex] * results[7][fromSurveyIndex]);
                results[9][fromSurveyIndex] = CalculateAngle(results[6][fromSurveyIndex], results[7][fromSurveyIndex]);

                fromSurveyIndex++;
            }
            else
            {
                // From the bottom, entry 0 takes record 0's deflection plus entry 1's sum, and the
                // two lines after the branch fill its magnitude and angle.
                results[5][fromSurveyIndex] = results[0][fromSurveyIndex];
                results[6][fromSurveyIndex] = results[1][fromSurveyIndex] + results[6][fromSurveyIndex + 1];
                results[7][fromSurveyIndex] = results[2][fromSurveyIndex] + results[7][fromSurveyIndex + 1];
            }


            results[8][fromSurveyIndex] = (float)Math.Sqrt(results[6][fromSurveyIndex] * results[6][fromSurveyIndex] + results[7][fromSurveyIndex] * results[7][fromSurveyIndex]);
            results[9][fromSurveyIndex] = CalculateAngle(results[6][fromSurveyIndex], results[7][fromSurveyIndex]);

            return results;
        }

        /// <summary>
        /// Returns the direction of the vector (A, B) in degrees, from 0 up to 360, measured from
        /// +A toward +B. An A of 0 gives 90 when B is zero or positive, the zero vector included,
        /// and 270 when B is negative.
        /// </summary>
        private float CalculateAngle(float A, float B)
        {
            float rv = 0;
            if (A == 0) {
                rv = (B < 0) ? 270 : 90 ;
            }
            else
                rv = (float)(Math.Atan ((double)(B / A)) * 180 / Math.PI);

            

            // Atan alone covers only -90 to 90, so a negative A adds 180 and any result still
            // negative adds 360. (-1, 1) gives -45 + 180 = 135, and (1, -1) gives -45 + 360 = 315.
            rv += ((A < 0) ? 180 : 0);
            rv += ((rv < 0) ? 360 : 0);

            return rv;
        }
        #endregion Math Functions
        /// <summary>
        /// Returns three arrays of Count+1 entries: depths shifted by CableOffset, the running sum
        /// of each record's average minus the integer part of Offset_A, and that sum divided by 60.
        /// The sums start at 0, and the last depth is extrapolated.
        /// </summary>
        public float[][] CalcSpiral (float CableOffset)
        {
            // A null list and a non-spiral type both raise ArgumentNullException, each with a
            // message naming its cause.
            if (this.SurveyData == null)
                throw new ArgumentNullException("CalcSpiral(): SurveyData is null");
            if (this.SurveyType != SensorType.Spiral)
                throw new ArgumentNullException("CalcSpiral(): SurveyData is not spiral");

            int Passes = this.NumPasses;
            int SensorCircumference = (int)this.Offset_A;
            int ReadingCount = this.SurveyData.Count;
            float[][] results = new float[3][];
            float[] depths = new float[this.SurveyData.Count+1];
            float[] sumRot = new float[this.SurveyData.Count + 1];
            float[] sumDeg = new float[this.SurveyData.Count + 1];
            int i = 1;
            // Records are read in list order without sorting. Sum entry i covers records 0 to i-1,
            // while depth i-1 belongs to record i-1. With Offset_A 100 and averages 130 then 90,
            // the sums are 0, 30, 20 and the degrees 0, 0.5, 0.333.
            foreach (SurveyDataRecord data in this.SurveyData)
            {
                depths[i-1] = data.Depth - CableOffset;
                sumRot[i] = (data.getAverage(Passes) - SensorCircumference) + sumRot[i-1] ;
                sumDeg[i] = sumRot[i] / 60;
                i++;
            }

            // The final depth repeats the last spacing once more, so at least two records are
            // needed; depths 10 and 12 with CableOffset 0 give 14.
            depths[ReadingCount] = SurveyData[ReadingCount - 1].Depth + (SurveyData[ReadingCount - 1].Depth - SurveyData[ReadingCount - 2].Depth) - CableOffset;

            results[0] = depths;
            results[1] = sumRot;
            results[2] = sumDeg;

            return results;
        }
    }


    /// <summary>
    /// Holds one depth's four integer readings. Their differences feed Calculate and their sums
    /// give the checksums, while ordering by Depth lets Survey sort its list.
    /// </summary>
    public class SurveyDataRecord : IComparable
    {
        int SurveyID { get; set; }
        public float Depth { get; set; }
        public int A_0 { get; set; }
        public int A_180 { get; set; }
        /// <summary>
        /// A_0 + A_180; 500 and -480 give 20. GetChecksums reports this sum for each depth.
        /// </summary>
        public int A_Checksum
        {
            get
            {
                return A_0 + A_180;
            }
        }
        /// <summary>
        /// A_0 - A_180; the same 500 and -480 give 980, the value Calculate scales into a
        /// deflection.
        /// </summary>
        public int A_Diff
        {
            get
            {
                return A_0 - A_180;
            }
        }

        public int B_0 { get; set; }
        public int B_180 { get; set; }
        /// <summary>
        /// B counterparts of the A sum and difference above, with the same arithmetic.
        /// </summary>
        public int B_Checksum
        {
            get
            {
                return B_0 + B_180;
            }
        }
        public int B_Diff
        {
            get
            {
                return B_0 - B_180;
            }
        }

        public SurveyDataRecord()
        { }

        public SurveyDataRecord(float depth, int a0, int a180, int b0, int b180)
        {
            this.Depth = depth;
            this.A_0 = a0;
            this.A_180 = a180;
            this.B_0 = b0;
            this.B_180 = b180;
        }

        /// <summary>
        /// Orders by Depth. A null argument counts as smaller, so this record sorts after it, and
        /// an object that is not a record throws ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (obj == null)
            {
                return 1;
            }

            SurveyDataRecord otherDataRecord = obj as SurveyDataRecord;
            if (otherDataRecord != null)
                return this.Depth.CompareTo(otherDataRecord.Depth);
            else
                throw new ArgumentException("Object is not a SurveyDataRecord");
        }

        public override string ToString()
        {
            // Always uses the invariant culture, so the text has comma separators and a period
            // decimal point whatever the current culture is.
            return ToCSV(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Averages the first NumPasses readings in the fixed order A_0, A_180, B_0, B_180; 3
        /// passes over 10, 20, 30, 40 give (10+20+30)/3 = 20. Values outside 1 to 4 throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public float getAverage (int NumPasses)
        {
            float rv = A_0;

            if ((NumPasses < 1) || (NumPasses > 4))
                throw new ArgumentOutOfRangeException("Value must be 1-4");

            if (NumPasses == 2)
            {
                rv += A_180;
            }
            else if (NumPasses == 3)
            {
                rv += A_180 + B_0;
            }
            else if (NumPasses == 4)
            {
                rv += A_180 + B_0 + B_180;
            }

            return (rv / NumPasses);
        }

        #region To CSV functions

        /// <summary>
        /// Always uses the current culture's separator, so it lines up with ToCSV() but may not
        /// line up with ToCSV(culture) for another culture.
        /// </summary>
        public string ToCSVHeader()
        {
            string delim = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            StringBuilder line = new StringBuilder(("Depth"));
            line.Append(delim + "A0");
            line.Append(delim + "A180");
            line.Append(delim + "B0");
            line.Append(delim + "B180");
            return line.ToString();
        }

        public string ToCSV()
        {
            return ToCSV(CultureInfo.CurrentCulture);
        }

        public string ToCSV(CultureInfo culture)
        {
            string delim = culture.TextInfo.ListSeparator;
            // The field order Depth, A0, A180, B0, B180 is the order ParseCSV reads back.
            StringBuilder line = new StringBuilder(Depth.ToString(culture));
            line.Append(delim + A_0.ToString(culture));
            line.Append(delim + A_180.ToString(culture));
            line.Append(delim + B_0.ToString(culture));
            line.Append(delim + B_180.ToString(culture));
            return line.ToString();
        }

        #endregion To CSV functions

        #region Parse Functions

        /// <summary>
        /// Parses with the invariant culture, which pairs it with ToString's output.
        /// </summary>
        public static SurveyDataRecord Parse(string dataString)
        {
            return ParseCSV(dataString, CultureInfo.InvariantCulture);
        }
        public static SurveyDataRecord ParseCSV(string CSVstr)
        {
            return SurveyDataRecord.ParseCSV(CSVstr, CultureInfo.CurrentCulture);
        }
        public static SurveyDataRecord ParseCSV(string CSVstr, CultureInfo culture)
        {
            SurveyDataRecord newSurveyDataRecord = new SurveyDataRecord();
            string delim = culture.TextInfo.ListSeparator;
            // As in Survey.ParseCSV, each character of the separator splits the line; fields after
            // the fifth are ignored.
            string[] fields = CSVstr.Split(delim.ToCharArray());
            try
            {
                // Depth uses the given culture's number format. The four readings are parsed
                // without a culture, so they follow the current culture.
                newSurveyDataRecord.Depth = Single.Parse(fields[0], System.Globalization.NumberStyles.Float, culture.NumberFormat);
                newSurveyDataRecord.A_0 = Int32.Parse(fields[1]);
                newSurveyDataRecord.A_180 = Int32.Parse(fields[2]);
                newSurveyDataRecord.B_0 = Int32.Parse(fields[3]);
                newSurveyDataRecord.B_180 = Int32.Parse(fields[4]);
            }
            catch (Exception e) {
                // Missing fields and bad numbers both end here as one FormatException that wraps
                // the original exception.
                throw new FormatException("Format error: Not a Survey Data CSV String", e); ;
            }
        return newSurveyDataRecord;
        }

        #endregion Parse Functions
    }
}
