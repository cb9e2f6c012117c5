// Stand-in for the outside 3D chart control C1.Win.C1Chart3D.C1Chart3D. The 004 forms only pass
// one to SaveChartDialog (which nothing calls that way): it saves, copies and prints what it
// shows, an empty chart surface, through the same image and print code as the 2D chart.
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using C1.Win.C1Chart;

namespace C1.Win.C1Chart3D
{
    public class C1Chart3D : Control
    {
        private PageSettings pageSettings;

        public void SaveImage(string file, ImageFormat f, Size s)
        {
            ChartImage.Save(this.Draw, s.IsEmpty ? this.Size : s, file, f);
        }

        /// <summary>Copies the chart to the clipboard.</summary>
        public void SaveImage(ImageFormat f, Size s)
        {
            ChartImage.ToClipboard(this.Draw, s.IsEmpty ? this.Size : s, f);
        }

        /// <summary>Asks for the page settings PrintChart uses.</summary>
        public void PrintSetup()
        {
            using (PageSetupDialog d = new PageSetupDialog())
            {
                d.PageSettings = this.pageSettings ?? new PageSettings();
                if (d.ShowDialog(this) == DialogResult.OK)
                    this.pageSettings = d.PageSettings;
            }
        }

        public void PrintChart(PrintScaleEnum scale)
        {
            using (PrintDocument doc = new PrintDocument())
            {
                if (this.pageSettings != null)
                    doc.DefaultPageSettings = this.pageSettings;
                ChartImage.Print(this.Draw, this.Size, scale, doc);
            }
        }

        private void Draw(Graphics g, Rectangle bounds)
        {
            using (Brush b = new SolidBrush(this.BackColor))
                g.FillRectangle(b, bounds);
        }
    }
}
