// Part of the stand-in for the outside chart and print-preview controls (stubs/C1): text on
// Mono's printer graphics. There DrawString takes its point or layout rectangle in points while
// shapes, transforms and Font.GetHeight use the page unit (hundredths of an inch), and
// MeasureString answers in points, so printed text landed at 100/72 of its place. The chart and
// the print document draw and measure text through these, which convert on such a graphics.
using System.Drawing;

namespace C1
{
    internal static class PrinterText
    {
        /// <summary>Page units a point: 100/72 on Mono's printer graphics (the one that reports no
        /// visible area), else 1.</summary>
        private static float Ratio(Graphics g)
        {
            return g.VisibleClipBounds.IsEmpty && g.PageUnit == GraphicsUnit.Display ? 100f / 72 : 1;
        }

        internal static void DrawPrinterString(this Graphics g, string s, Font f, Brush b, RectangleF r, StringFormat sf)
        {
            float k = Ratio(g);
            g.DrawString(s, f, b, new RectangleF(r.X / k, r.Y / k, r.Width / k, r.Height / k), sf);
        }

        internal static void DrawPrinterString(this Graphics g, string s, Font f, Brush b, float x, float y, StringFormat sf = null)
        {
            float k = Ratio(g);
            g.DrawString(s, f, b, x / k, y / k, sf);
        }

        internal static SizeF MeasurePrinterString(this Graphics g, string s, Font f, int width = 0)
        {
            float k = Ratio(g);
            SizeF m = width > 0 ? g.MeasureString(s, f, (int)(width / k)) : g.MeasureString(s, f);
            return new SizeF(m.Width * k, m.Height * k);
        }
    }
}
