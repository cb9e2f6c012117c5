// Stand-in for System.Data.SqlServerCe.SqlCeCommandBuilder (SQL Server Compact): makes the insert,
// update and delete commands of a SqlCeDataAdapter from the key columns its select reports.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommandBuilder : DbCommandBuilder
    {
        public SqlCeCommandBuilder()
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
        }

        public SqlCeCommandBuilder(SqlCeDataAdapter adapter) : this()
        {
            DataAdapter = adapter;
        }

        public new SqlCeDataAdapter DataAdapter
        {
            get { return (SqlCeDataAdapter)base.DataAdapter; }
            set { base.DataAdapter = value; }
        }

        public new SqlCeCommand GetInsertCommand()
        {
            return (SqlCeCommand)base.GetInsertCommand();
        }

        public new SqlCeCommand GetUpdateCommand()
        {
            return (SqlCeCommand)base.GetUpdateCommand();
        }

        public new SqlCeCommand GetDeleteCommand()
        {
            return (SqlCeCommand)base.GetDeleteCommand();
        }

        /// <summary>
        /// Empty, so generated parameters get no type from the schema row, where SQL Server
        /// Compact's builder sets each from its column's type.
        /// </summary>
        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
        }

        protected override string GetParameterName(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override string GetParameterName(string parameterName)
        {
            return "@" + parameterName;
        }

        protected override string GetParameterPlaceholder(int parameterOrdinal)
        {
            return "@p" + parameterOrdinal;
        }

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            if (adapter == base.DataAdapter)
                ((SqlCeDataAdapter)adapter).RowUpdating += OnRowUpdating;
            else
                ((SqlCeDataAdapter)adapter).RowUpdating -= OnRowUpdating;
        }

        private void OnRowUpdating(object sender, RowUpdatingEventArgs e)
        {
            RowUpdatingHandler(e);
        }
    }
}
