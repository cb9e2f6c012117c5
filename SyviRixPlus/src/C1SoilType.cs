/*
 * Lets a property grid edit one soil type row: a code of up to four characters, a description, a
 * colour and a hatch pattern. The constructor loads the DataRow into a SoilType through
 * parseDataRow. Reading row writes the SoilType back into that same row before returning it. The
 * row's SoilType column holds what this class calls Description.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using SolnoVik;
using C1.Win.C1Chart;

namespace SyviRixPlus
{
    class C1SoilType
    {
        private DataRow mRow;

        [Browsable(false)]
        public SoilType soil { get; set; }

        /// <summary>
        /// The setter trims and keeps at most 4 characters, so " SANDY " becomes "SAND".
        /// ReadOnly(true) keeps the grid from editing it.
        /// </summary>
        [Category("General")]
        [ReadOnly(true)]
        [DisplayName("Code")]
        [Description("Alpha numberic code representing this soil type. To change, delete this record and create a new one.")]
        public string SoilTypeCode { get { return soil.SoilTypeCode; } set { string code = value.Trim(); soil.SoilTypeCode = code.Substring(0, Math.Min(4, code.Length)); } }

        /// <summary>
        /// Trims and keeps at most 64 characters, so a longer description loses its tail.
        /// </summary>
        [Category("General")]
        [ReadOnly(false)]        
        [DisplayName("Description")]
        [Description("Description of this soil type.")]
        public string Description { get { return soil.Description; } set { string desc = value.Trim(); soil.Description = desc.Substring(0, Math.Min(64, desc.Length)); } }

        [Category("Display")]
        [ReadOnly(false)]
        
        [DisplayName("Color")]
        [Description("Color of the display pattern on plots.")]
        public Color color { get { return soil.color; } set { soil.color = value; } }

        [Category("Display")]
        [ReadOnly(false)]
        
        [DisplayName("Pattern")]
        [Description("Pattern to display on plots.")]
        public HatchStyleEnum HatchStyle { get { return (HatchStyleEnum)soil.FillPattern; } set { soil.FillPattern = (int)value; } }

        /// <summary>
        /// Every read rewrites the stored row from soil, so grid edits reach the DataRow as soon as
        /// row is read.
        /// </summary>
        [Browsable(false)]
        public DataRow row { get { fillDataRow(mRow); return mRow; } set { mRow = value; parseDataRow(value); } }

        public C1SoilType(DataRow r)
        {
            soil = new SoilType();
            row = r;
        }

        public override string ToString()
        {
            return this.SoilTypeCode.ToString() + "; " + color.ToKnownColor().ToString() + "; " + this.HatchStyle.ToString() + "; " + this.Description;
        }

        /// <summary>
        /// transform the c1 data object into a DataTables DataRow to be put back into the database
        /// </summary>
        /// <param name="row"></param>
        private void fillDataRow(DataRow row)
        {
            row["SoilTypeCode"] = this.soil.SoilTypeCode;
            row["SoilType"] = this.soil.Description;
            row["Color"] = this.soil.color.ToArgb();
            row["Pattern"] = this.soil.FillPattern;
        }

        /// <summary>
        /// get values from data table row
        /// </summary>
        /// <param name="row"></param>
        private void parseDataRow(DataRow row)
        {
            // Pattern is read as an int here, so the column must hold Int32 values; Field<int>
            // throws on any other type.
            soil.FillPattern = row.Field<int>("Pattern");
            soil.color = Color.FromArgb(row.Field<int>("Color"));
            soil.SoilTypeCode = row["SoilTypeCode"].ToString();
            soil.Description = row["SoilType"].ToString();
        }
    }
}
