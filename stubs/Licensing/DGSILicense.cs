// Stand-in for the outside copyright/licence check that SolnoVikbase.CheckDb calls first.
// The real check cannot be had here, so this stand-in always refuses: CheckDb then skips
// its version check and schema upgrade, as it does whenever the check fails.
namespace SolnoVik
{
    public static class DGSILicense
    {
        /// <summary>
        /// Always false: no copyright licence is held by this build.
        /// </summary>
        public static bool CopyrightCheck(bool showMessage)
        {
            return false;
        }
    }
}
