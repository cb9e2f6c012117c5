// Stand-in for the SQL Server Compact engine's typed reading (System.Data.SqlServerCe): reads a
// SQLite result and gives each value the CLR type of its declared column type, as the engine
// does: int and integer Int32, smallint Int16, tinyint Byte, bit Boolean, real Single, float
// Double, datetime DateTime, image byte[]. An untyped result (MAX(...), @@IDENTITY) that is a
// whole number within Int32 is read as int.
using System.Collections;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    internal sealed class SqlCeDataReader : DbDataReader
    {
        private static readonly DateTime DayZero = new DateTime(1900, 1, 1);
        private const double MillisecondsPerDay = 86400000.0;

        private readonly SqliteDataReader reader;
        private readonly SqliteCommand command;

        internal SqlCeDataReader(SqliteDataReader reader, SqliteCommand command)
        {
            this.reader = reader;
            this.command = command;
        }

        /// <summary>
        /// A value as SQLite stores it: a datetime becomes its days since 1900-01-01, to the
        /// millisecond.
        /// </summary>
        internal static object ToStorage(object value)
        {
            if (value is DateTime)
                return Math.Round(((DateTime)value - DayZero).TotalMilliseconds) / MillisecondsPerDay;
            return value ?? DBNull.Value;
        }

        /// <summary>
        /// The CLR type of a declared column type, or null for a column with none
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
                case "int": case "integer": return typeof(int);
                case "bigint": return typeof(long);
                case "smallint": return typeof(short);
                case "tinyint": return typeof(byte);
                case "bit": return typeof(bool);
                case "real": return typeof(float);
                case "float": return typeof(double);
                case "datetime": return typeof(DateTime);
                case "image": case "varbinary": case "binary": return typeof(byte[]);
                // Any other declared type, such as uniqueidentifier, numeric or money, comes back
                // as a string, where SQL Server Compact gives Guid or decimal.
                default: return typeof(string);
            }
        }

        public override Type GetFieldType(int ordinal)
        {
            Type type = TypeOf(reader.GetDataTypeName(ordinal));
            if (type != null)
                return type;
            Type stored = reader.GetFieldType(ordinal);
            return stored == typeof(long) ? typeof(int) : stored;
        }

        public override object GetValue(int ordinal)
        {
            if (reader.IsDBNull(ordinal))
                return DBNull.Value;
            Type type = TypeOf(reader.GetDataTypeName(ordinal));
            if (type == typeof(DateTime))
                return DayZero.AddMilliseconds(Math.Round(reader.GetDouble(ordinal) * MillisecondsPerDay));
            if (type == typeof(byte[]))
                return (byte[])reader.GetValue(ordinal);
            object value = reader.GetValue(ordinal);
            if (type == null)
            {
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    return (int)(long)value;
                return value;
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        public override DataTable GetSchemaTable()
        {
            DataTable schema = reader.GetSchemaTable();
            if (schema == null)
                return null;
            DataColumn dataType = schema.Columns[SchemaTableColumn.DataType];
            dataType.ReadOnly = false;
            for (int i = 0; i < schema.Rows.Count; i++)
                schema.Rows[i][dataType] = GetFieldType(i);
            return schema;
        }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        public override int FieldCount { get { return reader.FieldCount; } }

        public override bool HasRows { get { return reader.HasRows; } }

        public override bool IsClosed { get { return reader.IsClosed; } }

        public override int RecordsAffected { get { return reader.RecordsAffected; } }

        public override int Depth { get { return 0; } }

        public override object this[int ordinal] { get { return GetValue(ordinal); } }

        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override string GetName(int ordinal) { return reader.GetName(ordinal); }

        public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }

        public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }

        public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }

        public override bool Read() { return reader.Read(); }

        public override bool NextResult() { return reader.NextResult(); }

        public override void Close()
        {
            reader.Close();
            command.Dispose();
        }

        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override bool GetBoolean(int ordinal) { return (bool)GetValue(ordinal); }

        public override byte GetByte(int ordinal) { return (byte)GetValue(ordinal); }

        public override char GetChar(int ordinal) { return GetString(ordinal)[0]; }

        public override DateTime GetDateTime(int ordinal) { return (DateTime)GetValue(ordinal); }

        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetValue(ordinal)); }

        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetValue(ordinal)); }

        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetValue(ordinal)); }

        public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }

        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetValue(ordinal)); }

        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetValue(ordinal)); }

        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetValue(ordinal)); }

        public override string GetString(int ordinal) { return (string)GetValue(ordinal); }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
        }
    }
}
