/*
 * Wraps a BoringRecord so a property grid can edit one soil zone of a boring log, and converts it
 * to and from a DataRow. Setting row, directly or through the DataRow constructor, copies the
 * row's columns into rec. Reading row trims and truncates the text fields and writes rec back into
 * the stored row. Every property reads and writes rec directly, so rec must exist before any of
 * them is used.
 */
using C1.Win.C1Chart;
using SolnoVik;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;

namespace SyviRixPlus
{
    class c1BoringRecord
    {
        /// <summary>
        /// The DataRow last assigned through row; parseDataRow reads from it and fillDataRow writes
        /// into it.
        /// </summary>
        private DataRow mRow;

        [Browsable(false)]
        public BoringRecord rec { get; set; }
        [Browsable(false)]
        public int BoringLogID { get { return rec.BoringLogID; } set { rec.BoringLogID = value; } }
        [Browsable(false)]
        public int InstID { get { return rec.InstID; } set { rec.InstID = value; } }

        /// <summary>
        /// Hidden from the grid. The number prefixes in DisplayName set the order in which the grid
        /// lists properties within a category, since the grid sorts them by name.
        /// </summary>
        [Category("General")]
        [ReadOnly(false)]
        [Browsable(false)]
        [DisplayName("2. Soil Type")]
        [Description("Abbreviated code label representing this soil type.")]
        public string SoilTypeCode { get { return rec.SoilTypeCode; } set { rec.SoilTypeCode = value; } }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("1. Legend")]
        [Description("Label to display on chart legend.")]
        public string Label {get { return rec.Label; } set { rec.Label = value; } }

        [Category("General")]
        [ReadOnly(false)]
        [Browsable(false)]
        [DisplayName("3. Description")]
        [Description("Description of this soil type.")]
        public string Description { get { return rec.Description; } set { rec.Description = value; } }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("2. Zone Top Depth")]
        [Description("The upper depth of this soil zone.")]
        public float DepthTop { get { return rec.DepthTop; } set { rec.DepthTop = value; } }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("3. Zone Bottom Depth")]
        [Description("The lower depth of this soil zone.")]
        public float DepthBottom { get { return rec.DepthBottom; } set { rec.DepthBottom = value; } }

        [Category("Plot")]
        [ReadOnly(false)]
        [DisplayName("Color")]
        [Description("Color of the display pattern on plots.")]
        public Color color { get { return rec.color; } set { rec.color = value; } }

        /// <summary>
        /// Kept as an int in rec and cast to the chart library's hatch enum, so a saved value comes
        /// back unchanged.
        /// </summary>
        [Category("Plot")]
        [ReadOnly(false)]
        [DisplayName("Fill Pattern")]
        [Description("Pattern to display on plots.")]
        public HatchStyleEnum FillPattern { get { return (HatchStyleEnum) rec.FillPattern; } set { rec.FillPattern = (int) value; } }

        /// <summary>
        /// Each read calls fillDataRow on the stored row, so rec's current, trimmed values are
        /// written into that row. Setting replaces the row and reloads rec from it.
        /// </summary>
        [Browsable(false)]
        public DataRow row { get { mRow = fillDataRow(mRow); return mRow; } set { mRow = value; parseDataRow(); } }

        public c1BoringRecord()
        {
            rec = new BoringRecord();
        }
        /// <summary>
        /// rec is created first because parseDataRow, run by the row setter, fills its fields.
        /// </summary>
        public c1BoringRecord(DataRow r)
        {
            rec = new BoringRecord();
            row = r;
        }
        /// <summary>
        /// The colour part comes from ToKnownColor. A colour built by FromArgb, as parseDataRow
        /// does, is not a known colour and prints as 0.
        /// </summary>
        public override string ToString()
        {
            return this.SoilTypeCode.ToString() + "; " + color.ToKnownColor().ToString() + "; " + this.FillPattern.ToString()+ "; "+ this.Description;
        }

        /// <summary>
        /// Field&lt;int&gt; and Field&lt;float&gt; need those exact column types. Pattern is read
        /// as a short and widened to int. Color holds a packed ARGB int, so -65536 loads as opaque
        /// red.
        /// </summary>
        private void parseDataRow()
        {
            rec.BoringLogID = mRow.Field<int>("BoringLogID");
            rec.InstID =  mRow.Field<int>("InstID");
            rec.DepthTop =  mRow.Field<float>("DepthTop");
            rec.DepthBottom = mRow.Field<float>("DepthBottom");
            rec.Label = mRow["Label"].ToString();
            rec.SoilTypeCode = mRow["SoilTypeCode"].ToString();
            rec.Description = mRow["Description"].ToString();
            rec.color = Color.FromArgb(mRow.Field<int>("Color"));
            rec.FillPattern = (int)mRow.Field<short>("Pattern");
        }

        /// <summary>
        /// transform the c1 data object into a DataTables DataRow to be put back into the database
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        internal DataRow fillDataRow(DataRow row)
        {
            // Adopts the given row only when none is stored yet. Either way, the argument is the
            // row that gets written and returned.
            if (mRow == null)
            {
                mRow = row;
            }

            // strip off trailing white space
            rec.SoilTypeCode = rec.SoilTypeCode.Trim();
            rec.Label = rec.Label.Trim();
            rec.Description = rec.Description.Trim();

            // database fix field lengths
            int maxLength = 4;
            // Cutting keeps the leading characters: "CLAYEY" becomes "CLAY", a label keeps its
            // first 14 characters and a description its first 64. The cut is stored in rec as
            // well, so the grid shows the shortened text afterwards.
            if (rec.SoilTypeCode.Length > maxLength)
            { rec.SoilTypeCode = rec.SoilTypeCode.Substring(0, maxLength); }
            maxLength = 14;
            if (rec.Label.Length > maxLength)
            { rec.Label = rec.Label.Substring(0, maxLength); }
            maxLength = 64;
            if (rec.Description.Length > maxLength)
            { rec.Description = rec.Description.Substring(0, maxLength); }

            // BoringLogID is not written, so the row keeps whatever that column already holds.
            row["InstID"] = rec.InstID;
            row["DepthTop"] = rec.DepthTop;
            row["DepthBottom"] = rec.DepthBottom;
            row["Label"] = rec.Label;
            row["SoilTypeCode"] = rec.SoilTypeCode;
            row["Description"] = rec.Description;
            // ToArgb is the inverse of the FromArgb in parseDataRow, so a colour round-trips
            // through the int column.
            row["Color"] = rec.color.ToArgb();
            row["Pattern"] = rec.FillPattern;

            return row;
        }
    }
}
