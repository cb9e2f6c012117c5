// Stand-in for System.Data.SqlServerCe.SqlCeDataAdapter (SQL Server Compact): fills and updates
// DataSets and DataTables through SqlCeCommands.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataAdapter : DbDataAdapter
    {
        public SqlCeDataAdapter()
        {
        }

        public SqlCeDataAdapter(SqlCeCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlCeDataAdapter(string selectCommandText, SqlCeConnection selectConnection)
            : this(new SqlCeCommand(selectCommandText, selectConnection))
        {
        }

        /// <summary>
        /// Raised before each row is written; the command builder fills in its commands here.
        /// </summary>
        public event EventHandler<RowUpdatingEventArgs> RowUpdating;

        public new SqlCeCommand SelectCommand
        {
            get { return (SqlCeCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCeCommand InsertCommand
        {
            get { return (SqlCeCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCeCommand UpdateCommand
        {
            get { return (SqlCeCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCeCommand DeleteCommand
        {
            get { return (SqlCeCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }

        /// <summary>
        /// This stub raises RowUpdating with the base RowUpdatingEventArgs and has no RowUpdated
        /// event, unlike SQL Server Compact, whose adapter passes SqlCeRowUpdatingEventArgs and
        /// also raises RowUpdated.
        /// </summary>
        protected override void OnRowUpdating(RowUpdatingEventArgs value)
        {
            RowUpdating?.Invoke(this, value);
        }
    }
}
