using System;
using System.Windows.Forms;

using SolnoVik;

namespace SyviRixPlus
{
    static class Program
    {
        /// <summary>
        /// The licence is checked before any window, plot or report is made, since those read
        /// the licence level when they are built.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            DigiLicense.CheckLicense();
            Application.Run(new frmMain());
        }
    }
}
