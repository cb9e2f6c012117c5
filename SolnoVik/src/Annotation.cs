using System.Drawing;
using System.Windows.Forms;

namespace SolnoVik
{
    /// <summary>
    /// A text or picture block of a report's title block or on a plot (a row of
    /// ReportAnnotations or PlotAnnotations). Location and size are in percent of the page
    /// for title block items and in pixels for chart labels. BorderStyle is the chart label's
    /// border style number and is not stored.
    /// </summary>
    public class Annotation
    {
        public int AnnotationID { get; set; }
        public int ParentID { get; set; }
        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public Font font { get; set; } = new Font("Arial", 12);
        public Image image { get; set; }
        public Point Location { get; set; }
        public Size size { get; set; }
        public int Rotation { get; set; }
        public Color BackColor { get; set; }
        public HorizontalAlignment TextAlign { get; set; }
        public bool Visible { get; set; }
        public int BorderStyle { get; set; }
    }
}
