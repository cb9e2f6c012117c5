// Stand-in for System.Data.OleDb.OleDbDataAdapter (Jet OLE DB provider): fills a DataTable from a
// select on the database of a connection string, opening and closing its own connection. Values
// come back in the CLR types of their columns' Jet types: COUNTER, INTEGER and LONG Int32,
// SMALLINT and SHORT Int16, BYTE Byte, BIT and YESNO Boolean (Jet's true is -1), REAL and SINGLE
// Single, FLOAT and DOUBLE Double, DATETIME DateTime, TEXT and MEMO String.
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        internal readonly string SelectText;
        internal readonly string DataSource;

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectText = selectCommandText;
            DataSource = OleDbConnection.DataSourceOf(selectConnectionString);
        }

        public OleDbCommand InsertCommand { get; set; }

        /// <summary>
        /// Adds the select's rows to the table, and its columns where the table lacks them; a name
        /// that comes twice (a join) gets a number. Returns the number of rows added.
        /// </summary>
        public int Fill(DataTable dataTable)
        {
            int added = 0;
            using (SqliteConnection engine = OleDbConnection.OpenEngine(DataSource))
            using (SqliteCommand command = engine.CreateCommand())
            {
                command.CommandText = SelectText;
                try
                {
                    using (SqliteDataReader reader = command.ExecuteReader())
                    {
                        var columns = new DataColumn[reader.FieldCount];
                        var types = new Type[reader.FieldCount];
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            types[i] = TypeOf(reader.GetDataTypeName(i));
                            string name = reader.GetName(i);
                            for (int n = 1; Array.Exists(columns, c => c != null && c.ColumnName == name); n++)
                                name = reader.GetName(i) + n;
                            columns[i] = dataTable.Columns.Contains(name) ? dataTable.Columns[name]
                                : dataTable.Columns.Add(name, types[i] ?? typeof(object));
                        }
                        while (reader.Read())
                        {
                            DataRow row = dataTable.NewRow();
                            for (int i = 0; i < columns.Length; i++)
                                row[columns[i]] = ValueOf(reader, i, types[i]);
                            dataTable.Rows.Add(row);
                            added++;
                        }
                    }
                }
                catch (SqliteException e)
                {
                    throw new OleDbException(e.Message, e);
                }
            }
            return added;
        }

        /// <summary>
        /// The CLR type of a Jet column type, or null for a column with none (an expression)
        /// </summary>
        private static Type TypeOf(string declared)
        {
            string name = (declared ?? "").ToLowerInvariant();
            int paren = name.IndexOf('(');
            if (paren >= 0)
                name = name.Substring(0, paren);
            switch (name.Trim())
            {
                case "": return null;
                case "counter": case "autoincrement": case "integer": case "int": case "long": return typeof(int);
                case "smallint": case "short": return typeof(short);
                case "byte": case "tinyint": return typeof(byte);
                case "bit": case "yesno": case "logical": return typeof(bool);
                case "real": case "single": return typeof(float);
                case "float": case "double": return typeof(double);
                case "datetime": case "date": case "time": return typeof(DateTime);
                case "longbinary": case "image": return typeof(byte[]);
                default: return typeof(string);
            }
        }

        private static object ValueOf(SqliteDataReader reader, int ordinal, Type type)
        {
            if (reader.IsDBNull(ordinal))
                return DBNull.Value;
            object value = reader.GetValue(ordinal);
            if (type == null)
                return value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue ? (int)(long)value : value;
            if (type == typeof(DateTime) && value is string)
                return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
