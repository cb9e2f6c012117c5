/*
 * Describes one soil type: its code, its description, and the color and fill pattern used to draw
 * it on plots, with property-grid attributes that keep the code read-only.
 */
using System.ComponentModel;
using System.Drawing;
using System.Data.SqlServerCe;

namespace SolnoVik {
    public class SoilType {
        [Category("Characteristics"), ReadOnly(true), DisplayName("Code"), Description("Alpha numberic code representing this soil type. To change, delete this record and create a new one.")]
        public string SoilTypeCode { get; set; }

        [Category("Characteristics"), ReadOnly(false), DisplayName("Description"), Description("Description of this soil type.")]
        public string Description { get; set; }

        [Category("Display"), ReadOnly(false), DisplayName("Color"), Description("Color of the display pattern on plots.")]
        public Color color { get; set; }

        [Category("Display"), ReadOnly(false), DisplayName("Pattern"), Description("Pattern to display on plots.")]
        public int FillPattern { get; set; }

        /// <summary>
        /// Joins the code, the known-color name, the pattern number and the description, each
        /// followed by "; ". A color not created from a known color gives KnownColor 0 and prints
        /// as "0". SoilTypeCode must be non-null, since ToString is called on it.
        /// </summary>
        public override string ToString() {
            return this.SoilTypeCode.ToString() + "; " +
                this.color.ToKnownColor().ToString() + "; " +
                this.FillPattern.ToString() + "; " +
                this.Description + "; ";
        }
    }
}
