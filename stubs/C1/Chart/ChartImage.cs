// Stand-in for the image and print output of the outside chart controls (C1.Win.C1Chart and
// C1.Win.C1Chart3D): pictures to a file or the clipboard, and printing with a scale choice.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    internal static class ChartImage
    {
        /// <summary>The chart drawn on white at size s.</summary>
        internal static Bitmap Picture(Action<Graphics, Rectangle> draw, Size s)
        {
            Bitmap b = new Bitmap(Math.Max(1, s.Width), Math.Max(1, s.Height), PixelFormat.Format32bppArgb);
            using (Graphics g = Graphics.FromImage(b))
            {
                g.Clear(Color.White);
                draw(g, new Rectangle(Point.Empty, b.Size));
            }
            return b;
        }

        internal static void ToClipboard(Action<Graphics, Rectangle> draw, Size s, ImageFormat f)
        {
            // The clipboard keeps the picture, so it is not disposed here.
            Clipboard.SetImage(Picture(draw, s));
        }

        /// <summary>Saves to a file: the bitmap formats through Image.Save, EMF as a metafile.</summary>
        internal static void Save(Action<Graphics, Rectangle> draw, Size s, string file, ImageFormat f)
        {
            if (!f.Equals(ImageFormat.Emf))
            {
                using (Bitmap b = Picture(draw, s))
                    b.Save(file, f);
                return;
            }
            using (Bitmap refBmp = new Bitmap(1, 1))
            using (Graphics rg = Graphics.FromImage(refBmp))
            {
                IntPtr hdc = rg.GetHdc();
                try
                {
                    using (Metafile mf = new Metafile(file, hdc, new Rectangle(Point.Empty, s), MetafileFrameUnit.Pixel, EmfType.EmfPlusDual))
                    using (Graphics g = Graphics.FromImage(mf))
                        draw(g, new Rectangle(Point.Empty, s));
                }
                finally
                {
                    rg.ReleaseHdc(hdc);
                }
            }
            // Where GDI+ records no metafile (Mono's libgdiplus leaves the file empty), the
            // picture goes into the EMF as one bitmap record.
            if (new FileInfo(file).Length == 0)
            {
                using (Bitmap b = Picture(draw, s))
                    WriteBitmapEmf(b, file);
            }
        }

        /// <summary>An EMF of three records: header, the picture as a 32-bit DIB (StretchDIBits), end.</summary>
        private static void WriteBitmapEmf(Bitmap b, string file)
        {
            int w = b.Width, h = b.Height, bits = w * h * 4, dib = 80 + 40 + bits, total = 108 + dib + 20;
            using (BinaryWriter o = new BinaryWriter(File.Create(file)))
            {
                // EMR_HEADER: bounds in pixels, frame in 0.01 mm at 96 dpi, " EMF", version.
                foreach (int v in new[] { 1, 108, 0, 0, w - 1, h - 1, 0, 0, w * 2540 / 96, h * 2540 / 96,
                    0x464D4520, 0x10000, total, 3 })
                    o.Write(v);
                o.Write((short)1);
                o.Write((short)0);
                // description, palette, reference device 1000 px = 265 mm, pixel format, micrometres
                foreach (int v in new[] { 0, 0, 0, 1000, 1000, 265, 265, 0, 0, 0, 264583, 264583 })
                    o.Write(v);
                // EMR_STRETCHDIBITS: bounds, destination, source, bitmap header and bits, SRCCOPY.
                foreach (int v in new[] { 81, dib, 0, 0, w - 1, h - 1, 0, 0, 0, 0, w, h, 80, 40, 120, bits,
                    0, 0x00CC0020, w, h })
                    o.Write(v);
                foreach (int v in new[] { 40, w, h })
                    o.Write(v);
                o.Write((short)1);
                o.Write((short)32);
                foreach (int v in new[] { 0, bits, 3780, 3780, 0, 0 })
                    o.Write(v);
                BitmapData d = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                byte[] row = new byte[w * 4];
                for (int y = h - 1; y >= 0; y--)
                {
                    System.Runtime.InteropServices.Marshal.Copy(d.Scan0 + y * d.Stride, row, 0, row.Length);
                    o.Write(row);
                }
                b.UnlockBits(d);
                // EMR_EOF
                foreach (int v in new[] { 14, 20, 0, 16, 20 })
                    o.Write(v);
            }
        }

        /// <summary>
        /// Prints the chart inside the page margins: NotScaled at its screen size (96 dpi),
        /// FitImage as large as fits keeping its shape, FullPage filling the margins, FitToWidth
        /// and FitToHeight filling one direction keeping its shape.
        /// </summary>
        internal static void Print(Action<Graphics, Rectangle> draw, Size s, PrintScaleEnum scale, PrintDocument doc)
        {
            doc.PrintPage += (o, e) =>
            {
                Rectangle m = e.MarginBounds;
                float w = Math.Max(1, s.Width) * 100f / 96, h = Math.Max(1, s.Height) * 100f / 96;
                float k = Math.Min(m.Width / w, m.Height / h);
                SizeF d = scale == PrintScaleEnum.NotScaled ? new SizeF(w, h)
                    : scale == PrintScaleEnum.FitImage ? new SizeF(w * k, h * k)
                    : scale == PrintScaleEnum.FullPage ? (SizeF)m.Size
                    : scale == PrintScaleEnum.FitToHeight ? new SizeF(w * m.Height / h, m.Height)
                    : new SizeF(m.Width, h * m.Width / w);
                draw(e.Graphics, new Rectangle(m.Left, m.Top, (int)d.Width, (int)d.Height));
            };
            doc.Print();
        }
    }
}
