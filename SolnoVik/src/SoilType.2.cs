/*
 * Describes one soil type for display in a property grid: a fixed code, a description, and the
 * color and fill pattern used to draw it on plots. ToString joins the code, known color name,
 * pattern and description with "; ", including a trailing separator.
 */
using System.Data.SqlServerCe;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace SolnoVik
{
    public class SoilType
    {
        [Category("Characteristics"), ReadOnly(true), DisplayName("Code"), Description("Alpha numberic code representing this soil type. To change, delete this record and create a new one.")]
        public string SoilTypeCode { get; set; }

        [Category("Characteristics"), ReadOnly(false), DisplayName("Description"), Description("Description of this soil type.")]
        public string Description { get; set; }

        [Category("Display"), ReadOnly(false), DisplayName("Color"), Description("Color of the display pattern on plots.")]
        public Color color { get; set; }

        [Category("Display"), ReadOnly(false), DisplayName("Pattern"), Description("Pattern to display on plots.")]
        public int FillPattern { get; set; }

        public override string ToString()
        {
            // ToKnownColor gives 0 for colors that are not predefined named colors, and a null
            // code throws here.
            return (SoilTypeCode.ToString() + "; " + color.ToKnownColor() + "; " + FillPattern + "; " + Description + "; ").ToString();
        }
    }
}
