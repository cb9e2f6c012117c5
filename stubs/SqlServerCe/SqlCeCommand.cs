// Stand-in for System.Data.SqlServerCe.SqlCeCommand, SqlCeParameter and SqlCeParameterCollection
// (SQL Server Compact): a SQL statement run on the SQLite engine of its connection. The engine's
// own dialect is kept: SELECT @@IDENTITY gives the identity of the connection's last insert, and
// datetime values are kept as days since 1900-01-01, so a datetime compares with such a number.
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private SqlCeConnection connection;
        private readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

        public SqlCeCommand()
        {
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
        {
            CommandText = commandText;
            this.connection = connection;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        /// <summary>
        /// CommandType is kept but never read, so only text is run: a TableDirect command, which
        /// SQL Server Compact opens as a whole table, is run here as SQL.
        /// </summary>
        public override CommandType CommandType { get; set; } = CommandType.Text;

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new SqlCeConnection Connection
        {
            get { return connection; }
            set { connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; }
        }

        public new SqlCeParameterCollection Parameters { get { return parameters; } }

        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        /// <summary>
        /// The transaction set here is kept but never passed to the engine command, where SQL
        /// Server Compact runs the command inside it.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        public new SqlCeParameter CreateParameter()
        {
            return new SqlCeParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        public override int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToEngine())
            {
                try
                {
                    return command.ExecuteNonQuery();
                }
                catch (SqliteException e)
                {
                    throw new SqlCeException(e.Message, e);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                return reader.Read() ? reader.GetValue(0) : null;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            SqliteCommand command = ToEngine();
            // The schema of a statement is known before its parameters are given values.
            if ((behavior & CommandBehavior.SchemaOnly) != 0)
            {
                foreach (Match name in Regex.Matches(command.CommandText, @"(?<!@)@\w+"))
                    if (!command.Parameters.Contains(name.Value))
                        command.Parameters.Add(new SqliteParameter(name.Value, DBNull.Value));
            }
            try
            {
                return new SqlCeDataReader(command.ExecuteReader(behavior), command);
            }
            catch (SqliteException e)
            {
                command.Dispose();
                throw new SqlCeException(e.Message, e);
            }
        }

        /// <summary>
        /// The statement as SQLite runs it, with the parameter values in its storage form
        /// </summary>
        private SqliteCommand ToEngine()
        {
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command needs an open connection.");
            SqliteCommand command = connection.Engine.CreateCommand();
            command.CommandText = Regex.Replace(CommandText ?? "", "@@identity", "last_insert_rowid()", RegexOptions.IgnoreCase);
            foreach (SqlCeParameter p in parameters)
                command.Parameters.Add(new SqliteParameter(p.ParameterName, SqlCeDataReader.ToStorage(p.Value)));
            return command;
        }
    }

    public sealed class SqlCeParameter : DbParameter
    {
        public SqlCeParameter()
        {
        }

        public SqlCeParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        /// <summary>
        /// DbType, Size and Direction are kept but never read when the statement runs; only
        /// ParameterName and Value reach the engine, where SQL Server Compact types the value by
        /// its parameter's type.
        /// </summary>
        public override DbType DbType { get; set; } = DbType.Object;

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; } = "";

        public override int Size { get; set; }

        public override string SourceColumn { get; set; } = "";

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }
    }

    public sealed class SqlCeParameterCollection : DbParameterCollection
    {
        private readonly List<SqlCeParameter> items = new List<SqlCeParameter>();

        public SqlCeParameter AddWithValue(string parameterName, object value)
        {
            var p = new SqlCeParameter(parameterName, value);
            items.Add(p);
            return p;
        }

        public override int Count { get { return items.Count; } }

        public override object SyncRoot { get { return ((ICollection)items).SyncRoot; } }

        public override int Add(object value)
        {
            items.Add((SqlCeParameter)value);
            return items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
                Add(value);
        }

        public override void Clear()
        {
            items.Clear();
        }

        public override bool Contains(object value)
        {
            return items.Contains(value as SqlCeParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            return items[IndexOf(parameterName)];
        }

        public override int IndexOf(object value)
        {
            return items.IndexOf(value as SqlCeParameter);
        }

        public override int IndexOf(string parameterName)
        {
            return items.FindIndex(p => string.Equals(p.ParameterName, parameterName, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value)
        {
            items.Insert(index, (SqlCeParameter)value);
        }

        public override void Remove(object value)
        {
            items.Remove(value as SqlCeParameter);
        }

        public override void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            items[index] = (SqlCeParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            items[IndexOf(parameterName)] = (SqlCeParameter)value;
        }
    }
}
