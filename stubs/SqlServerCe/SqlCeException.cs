// Stand-in for System.Data.SqlServerCe.SqlCeException (SQL Server Compact): the error the engine
// raises, here for the errors of the SQLite engine beneath it.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    [Serializable]
    public sealed class SqlCeException : DbException
    {
        internal SqlCeException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }
}
