/*
 * Prints a text stream line by line through a PrintDocument, either straight to the printer or
 * through a preview dialog. A stream is wrapped in a reader by the constructor or by
 * Print(Stream). That reader is rewound before each run. The PrintPage handler then reads lines
 * from the same reader until a page fills or the stream ends, so the page handler and both entry
 * points share this one reader.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Drawing;

namespace BelteVio
{
	public class TextPrinter
	{
		/// <summary>
		/// Each entry is an offset from the previous stop, so with a first offset of zero the ten
		/// stops fall 100 units apart.
		/// </summary>
		public float[] tabStops = { 100F, 100F, 100F, 100F, 100F, 100F, 100F, 100F, 100F, 100F };
		public System.Drawing.Printing.PrintDocument Document { get; private set; }
		public System.Drawing.Font printFont;
		StreamReader streamToPrint;

		public TextPrinter()
		{
			printFont = new Font("Arial", 12);
			Document = new PrintDocument();
			Document.BeginPrint += new PrintEventHandler(this.pd_BeginPrint);
			Document.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
		}
        public TextPrinter(Stream IOStream):this()
        {
			streamToPrint = new StreamReader(IOStream);
		}

        public void Print(Stream IOStream)
        {
			streamToPrint = new StreamReader(IOStream);
			Print();
        }

        public void PrintPreview()
        {
            PrintPreviewDialog p = new PrintPreviewDialog();

            streamToPrint.BaseStream.Position = 0;

            p.Document = Document;

            p.ShowDialog();
        }
        public void Print()
		{
			try
			{
				// The reader is closed in finally whether or not printing succeeds. Any exception,
				// including one from a reader that was never set by the default constructor, is
				// logged rather than thrown.
				streamToPrint.BaseStream.Position = 0;
				try
				{
					Document.Print();
				}
				finally
				{
					streamToPrint.Close();

				}
			}
			catch (Exception ex)
			{
                StatusLog.addToStatusLog(ex);

			}
		}

		// Rewind the stream before each print run.
		private void pd_BeginPrint(object sender, PrintEventArgs ev)
		{
			streamToPrint.BaseStream.Position = 0;
		}

		// The PrintPage event is raised for each page to be printed.
		private void pd_PrintPage(object sender, PrintPageEventArgs ev)
		{
			float linesPerPage = 0;
			float yPos = 0;
			int count = 0;
			float leftMargin = ev.MarginBounds.Left;
			float topMargin = ev.MarginBounds.Top;
			string line = null;

            System.Drawing.StringFormat tabFormat = new StringFormat();
            tabFormat.SetTabStops(0, tabStops);

            // Calculate the number of lines per page.
            linesPerPage = ev.MarginBounds.Height / printFont.GetHeight(ev.Graphics);

            // Print each line of the file.
            while (count < linesPerPage &&
			   ((line = streamToPrint.ReadLine()) != null))
			{
				yPos = topMargin + (count *
				   printFont.GetHeight(ev.Graphics));
				ev.Graphics.DrawString(line, printFont, Brushes.Black, leftMargin,
				   yPos, tabFormat);
				count++;
			}

			// If more lines exist, print another page.
			if (line != null)
				ev.HasMorePages = true;
			else
				ev.HasMorePages = false;
		}
	}
}
