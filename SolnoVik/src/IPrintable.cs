/*
 * Declares printing, print preview and saving operations that an implementing class must provide.
 */
using System.Drawing.Printing;

namespace SolnoVik {
    public interface IPrintable {
        void Print( PrinterSettings printer );
        /// <summary>
        /// Takes no printer settings, so which printer is used is left to each implementation.
        /// </summary>
        void PrintWithPreview();
        void PrintWithPreview( PrinterSettings printer );
        void Save();
        void SaveAs();
    }
}
