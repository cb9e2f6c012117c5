// Stand-in for System.Data.OleDb.OleDbCommandBuilder and OleDbCommand (Jet OLE DB provider): makes
// the insert command of an OleDbDataAdapter's single-table select from the columns the database
// reports for it, with Jet's positional ? parameters. Nothing here runs the command.
using System.Collections.Generic;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbCommand
    {
        public OleDbCommand(string commandText)
        {
            CommandText = commandText;
        }

        public string CommandText { get; set; }
    }

    public sealed class OleDbCommandBuilder
    {
        private readonly OleDbDataAdapter adapter;

        public OleDbCommandBuilder(OleDbDataAdapter adapter)
        {
            this.adapter = adapter;
        }

        /// <summary>
        /// Reads the select's schema: a missing table, or a select over more than one table, fails.
        /// </summary>
        public OleDbCommand GetInsertCommand()
        {
            string table = null;
            var columns = new List<string>();
            using (SqliteConnection engine = OleDbConnection.OpenEngine(adapter.DataSource))
            using (SqliteCommand command = engine.CreateCommand())
            {
                command.CommandText = adapter.SelectText;
                try
                {
                    using (SqliteDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
                    {
                        foreach (DataRow column in reader.GetSchemaTable().Rows)
                        {
                            string baseTable = column["BaseTableName"] as string;
                            if (string.IsNullOrEmpty(baseTable) || (table != null && table != baseTable))
                                throw new InvalidOperationException("An insert command can be made only for a select from one table.");
                            table = baseTable;
                            // the engine numbers a COUNTER column itself
                            if (!(column["DataTypeName"] as string ?? "").StartsWith("COUNTER", StringComparison.OrdinalIgnoreCase))
                                columns.Add("[" + column["BaseColumnName"] + "]");
                        }
                    }
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e.Message, e);
                }
            }
            if (table == null)
                throw new InvalidOperationException("The select returns no columns.");
            return new OleDbCommand("INSERT INTO [" + table + "] (" + string.Join(", ", columns)
                + ") VALUES (" + string.Join(", ", columns.ConvertAll(c => "?")) + ")");
        }
    }
}
