// Stand-in for System.Data.OleDb with the Jet Excel driver (Provider=Microsoft.Jet.OLEDB.4.0), which exists on
// Windows only. Compiled into CAP.dll, where these types take precedence over the framework's (CS0436).
// Only what the imports call: "select * from [Name$]" on the workbook named by "data source=" (.xls or .xlsx,
// read through ExcelDataReader); the first row gives the column names, every value is text, empty cells DBNull.
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using ExcelDataReader;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        public OleDbConnection(string connectionString)
        {
            FileName = Regex.Match(connectionString, "data source=([^;]*)", RegexOptions.IgnoreCase).Groups[1].Value.Trim();
        }

        public string FileName { get; private set; }

        public void Open()
        {
            if (!File.Exists(FileName))
                throw new FileNotFoundException("The workbook " + FileName + " does not exist.", FileName);
        }

        public void Close() { }

        public void Dispose() { }
    }

    public class OleDbCommand
    {
        public OleDbCommand() { }

        public OleDbCommand(string commandText, OleDbConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
    }

    public class OleDbDataAdapter
    {
        readonly OleDbCommand command;

        public OleDbDataAdapter(OleDbCommand selectCommand) { command = selectCommand; }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) : this(new OleDbCommand(selectCommandText, connection)) { }

        public int Fill(DataSet dataSet)
        {
            DataTable table = new DataTable("Table");
            dataSet.Tables.Add(table);
            return Fill(table);
        }

        /// <summary>Reads the sheet named in [Name$] of the command into the table.</summary>
        public int Fill(DataTable table)
        {
            string sheet = Regex.Match(command.CommandText, @"\[(.*)\$\]").Groups[1].Value;
            using (FileStream stream = File.Open(command.Connection.FileName, FileMode.Open, FileAccess.Read))
            using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
            {
                while (!string.Equals(reader.Name, sheet, StringComparison.OrdinalIgnoreCase))
                    if (!reader.NextResult())
                        throw new InvalidOperationException("The sheet '" + sheet + "' does not exist in the workbook.");
                if (!reader.Read())
                    return 0;
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(Text(reader.GetValue(i)) ?? "F" + (i + 1), typeof(string));
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < table.Columns.Count; i++)
                        row[i] = (object)Text(reader.GetValue(i)) ?? DBNull.Value;
                    table.Rows.Add(row);
                }
                return table.Rows.Count;
            }
        }

        /// <summary>A cell as text (dates as yyyy-MM-dd, numbers in the invariant culture); null when empty.</summary>
        static string Text(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            string text = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
            return text == "" ? null : text;
        }
    }
}
