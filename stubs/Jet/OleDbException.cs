// Stand-in for System.Data.OleDb.OleDbException (Jet OLE DB provider): the error the provider
// raises, here for a database file it cannot read and for the errors of the SQLite engine beneath.
using System.Data.Common;

namespace System.Data.OleDb
{
    [Serializable]
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
