using System;

namespace SolnoVik.Licensing
{
    /// <summary>
    /// Exception for signaling license errors.
    /// </summary>
    public class LicenseException : ApplicationException
    {
        /// <summary>
        /// Construct a License Exception without message
        /// </summary>
        public LicenseException()
            : base()
        {
        }

        /// <summary>
        /// Construct a License Exception with a message
        /// </summary>
        public LicenseException(string strMessage)
            : base(strMessage)
        {
        }

        /// <summary>
        /// Construct a License Exception with a message and an inner exception
        /// </summary>
        public LicenseException(string strMessage, Exception inner)
            : base(strMessage, inner)
        {
        }
    }
}
