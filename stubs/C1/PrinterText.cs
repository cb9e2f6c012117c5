// Part of the stand-in for the outside chart and print-preview controls (stubs/C1): text on
// Mono's printer graphics. There DrawString takes its point or layout rectangle in points while
// shapes, transforms and Font.GetHeight use the page unit (hundredths of an inch), and
// MeasureString answers in points, so printed text landed at 100/72 of its place. The chart and
// the print document draw and measure text through these, which convert on such a graphics.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace C1
{
    internal static class PrinterText
    {
        /// <summary>True for Mono's printer graphics, the one with no visible area even with its
        /// clip reset.</summary>
        internal static bool IsMonoPrinter(this Graphics g)
        {
            GraphicsState state = g.Save();
            g.ResetClip();
            bool none = g.VisibleClipBounds.IsEmpty;
            g.Restore(state);
            return none;
        }

        /// <summary>Page units a point: 100/72 on Mono's printer graphics, else 1.</summary>
        private static float Ratio(Graphics g)
        {
            return g.IsMonoPrinter() && g.PageUnit == GraphicsUnit.Display ? 100f / 72 : 1;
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
