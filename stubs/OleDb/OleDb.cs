// Stand-in for the Jet OLE DB provider (System.Data.OleDb), which Mono lacks: Mono's own
// System.Data.OleDb only throws "OleDb is not implemented". These types are compiled into the
// site assembly, where they take precedence over Mono's (warning CS0436, suppressed in the csproj).
// They carry only the members the pages call, and hand on by the connection string
// "Provider=Microsoft.Jet.OLEDB.4.0; Data Source=...[; Extended Properties=...]":
//  - an .mdb path (no Extended Properties): a SQLite database file at that path, through
//    Mono.Data.Sqlite. "SELECT TOP n" (also in subqueries) becomes "LIMIT n"; "?" parameters bind
//    in order. Declare Jet's Yes/No columns as YESNO (BIT is read the same): they come back as
//    System.Boolean, whether stored as 1/0 or as the text True/False. Columns whose declared type
//    contains DATE or TIME (DATETIME, DATE, ...) come back as DateTime when the stored text parses
//    (server culture, then invariant), else as that text.
//  - Extended Properties "text;...": Data Source is a folder, each comma-separated UTF-8 file in it
//    a table named by its file name, first line the column names. Only "select * from [file]".
//  - Extended Properties "Excel 8.0": Data Source is an .xls workbook, read and written with NPOI.
//    Each sheet is a table [Name$]; first row the column names, blank ones F1, F2, ... by position.
//    Only "select * from [Sheet$]" and "update [Sheet$] set [Fx]='v' where [Fy]=w"; an update that
//    changes cells writes the workbook back.
// Any other statement to a text or Excel source throws, as Jet would have refused it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbException : Exception
    {
        public OleDbException(string message) : base(message) { }
    }

    // Rows read in full by a statement, shared by the adapter and the reader.
    internal class OleDbResult
    {
        public string[] Names;
        public Type[] Types;
        public List<object[]> Rows = new List<object[]>();
        public int Affected = -1;

        public DataTable ToTable(string name)
        {
            var table = new DataTable(name);
            for (int i = 0; i < Names.Length; i++)
            {
                string col = Names[i];
                for (int k = 1; table.Columns.Contains(col); k++) col = Names[i] + k;
                table.Columns.Add(col, Types[i]);
            }
            foreach (object[] row in Rows)
            {
                var values = (object[])row.Clone();
                for (int i = 0; i < values.Length; i++)
                    if (Types[i] == typeof(string) && !(values[i] is DBNull)) values[i] = Convert.ToString(values[i]);
                table.Rows.Add(values);
            }
            return table;
        }

        // A column's type is that of all its values; mixed columns become strings (DataGrid shows
        // no typeof(object) columns); all-null columns take the fallback.
        public static Type ColumnType(List<object[]> rows, int i, Type fallback)
        {
            Type t = null;
            foreach (object[] row in rows)
            {
                if (row[i] is DBNull) continue;
                if (t == null) t = row[i].GetType();
                else if (t != row[i].GetType()) return typeof(string);
            }
            return t ?? fallback;
        }
    }

    public class OleDbConnection : IDisposable
    {
        enum Kind { Mdb, Text, Excel }

        readonly Kind kind;
        readonly string source;
        SqliteConnection db;

        public ConnectionState State { get; private set; }

        public OleDbConnection(string connectionString)
        {
            string extended = "";
            foreach (Match m in Regex.Matches(connectionString, @"([^=;]+)=\s*('[^']*'|""[^""]*""|[^;]*)"))
            {
                string key = m.Groups[1].Value.Trim().ToLowerInvariant();
                string value = m.Groups[2].Value.Trim().Trim('\'', '"');
                if (key == "data source") source = value.Replace('\\', Path.DirectorySeparatorChar);
                else if (key == "extended properties") extended = value.ToLowerInvariant();
            }
            if (source == null) throw new ArgumentException("No Data Source in the connection string.");
            kind = extended.StartsWith("text") ? Kind.Text : extended.StartsWith("excel") ? Kind.Excel : Kind.Mdb;
        }

        public void Open()
        {
            if (State == ConnectionState.Open) return;
            if (kind == Kind.Mdb)
            {
                // Jet fails on a missing file; SQLite would create an empty one.
                if (!File.Exists(source)) throw new OleDbException("Could not find file '" + source + "'.");
                db = new SqliteConnection("Data Source=" + source);
                db.Open();
            }
            State = ConnectionState.Open;
        }

        public void Close()
        {
            if (db != null) db.Dispose();
            db = null;
            State = ConnectionState.Closed;
        }

        public void Dispose() { Close(); }

        internal OleDbResult Execute(string sql, List<object> args, bool query)
        {
            if (State != ConnectionState.Open)
                throw new InvalidOperationException("The connection's current state is closed.");
            if (kind == Kind.Mdb) return ExecuteSqlite(sql, args, query);
            Match select = Regex.Match(sql, @"^\s*select\s+\*\s+from\s+\[([^\]]+)\]\s*$", RegexOptions.IgnoreCase);
            if (kind == Kind.Text && select.Success) return ReadText(Path.Combine(source, select.Groups[1].Value));
            if (kind == Kind.Excel && select.Success) return ReadSheet(select.Groups[1].Value);
            if (kind == Kind.Excel) return UpdateSheet(sql);
            throw new OleDbException("Syntax error or statement not supported by this text source: " + sql);
        }

        // ---- .mdb: SQLite ----

        OleDbResult ExecuteSqlite(string sql, List<object> args, bool query)
        {
            using (SqliteCommand cmd = db.CreateCommand())
            {
                cmd.CommandText = JetToSqlite(sql);
                foreach (object arg in args) cmd.Parameters.Add(new SqliteParameter { Value = arg ?? DBNull.Value });
                var result = new OleDbResult();
                if (!query)
                {
                    result.Affected = cmd.ExecuteNonQuery();
                    return result;
                }
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    int n = r.FieldCount;
                    result.Names = new string[n];
                    var decl = new string[n];
                    var fallback = new Type[n];
                    for (int i = 0; i < n; i++)
                    {
                        result.Names[i] = r.GetName(i);
                        decl[i] = (r.GetDataTypeName(i) ?? "").ToUpperInvariant();
                        fallback[i] = IsBool(decl[i]) ? typeof(bool) : IsDate(decl[i]) ? typeof(DateTime) : r.GetFieldType(i);
                    }
                    while (r.Read())
                    {
                        var row = new object[n];
                        for (int i = 0; i < n; i++) row[i] = SqliteValue(r, i, decl[i]);
                        result.Rows.Add(row);
                    }
                    result.Types = new Type[n];
                    for (int i = 0; i < n; i++) result.Types[i] = OleDbResult.ColumnType(result.Rows, i, fallback[i]);
                }
                return result;
            }
        }

        static bool IsDate(string decl) { return decl.Contains("DATE") || decl.Contains("TIME"); }

        static bool IsBool(string decl) { return decl == "YESNO" || decl == "BIT"; }

        // Mono.Data.Sqlite converts by declared type: it fails on dates the pages wrote as text in
        // the server culture, and reads a Yes/No stored as the text 'True' as false. So such columns
        // are read as stored (each getter below throws only when the storage class differs).
        static object SqliteValue(SqliteDataReader r, int i, string decl)
        {
            if (r.IsDBNull(i)) return DBNull.Value;
            if (IsDate(decl))
            {
                string s;
                try { s = r.GetString(i); }
                catch (InvalidCastException) { return r.GetValue(i); } // stored as a number
                DateTime d;
                if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d) ||
                    DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                return s;
            }
            if (IsBool(decl))
            {
                try { return r.GetInt64(i) != 0; }
                catch (InvalidCastException) { }
                try
                {
                    string s = r.GetString(i).Trim();
                    return s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("yes", StringComparison.OrdinalIgnoreCase) || s == "-1" || s == "1";
                }
                catch (InvalidCastException) { return r.GetValue(i); } // stored as a real number
            }
            return r.GetValue(i);
        }

        // Jet's "SELECT TOP n ..." is SQLite's "SELECT ... LIMIT n", at the end of that select (the
        // closing parenthesis of a subquery, or the end). Innermost/last first; string literals masked.
        internal static string JetToSqlite(string sql)
        {
            string masked = Regex.Replace(sql, "'(?:[^']|'')*'", m => "'" + new string('_', m.Length - 2) + "'");
            var top = new Regex(@"\bselect\s+(?:distinct\s+)?(top\s+(\d+)\b\s*)", RegexOptions.IgnoreCase | RegexOptions.RightToLeft);
            for (Match m = top.Match(masked); m.Success; m = top.Match(masked))
            {
                Group g = m.Groups[1];
                int end = masked.Length, depth = 0;
                for (int i = g.Index + g.Length; i < masked.Length; i++)
                {
                    if (masked[i] == '(') depth++;
                    else if (masked[i] == ')' && depth-- == 0) { end = i; break; }
                }
                string limit = " LIMIT " + m.Groups[2].Value;
                sql = sql.Insert(end, limit).Remove(g.Index, g.Length);
                masked = masked.Insert(end, limit).Remove(g.Index, g.Length);
            }
            return sql;
        }

        // ---- text: comma-separated files in a folder ----

        static OleDbResult ReadText(string file)
        {
            if (!File.Exists(file)) throw new OleDbException("The Microsoft Jet database engine could not find the object '" + Path.GetFileName(file) + "'.");
            List<List<string>> lines = ParseCsv(File.ReadAllText(file, Encoding.UTF8));
            var result = new OleDbResult();
            List<string> header = lines.Count > 0 ? lines[0] : new List<string> { "" };
            result.Names = new string[header.Count];
            result.Types = new Type[header.Count];
            for (int i = 0; i < header.Count; i++)
            {
                result.Names[i] = header[i].Trim() == "" ? "F" + (i + 1) : header[i].Trim();
                result.Types[i] = typeof(string);
            }
            for (int l = 1; l < lines.Count; l++)
            {
                if (lines[l].Count == 1 && lines[l][0] == "") continue; // blank line
                var row = new object[header.Count];
                for (int i = 0; i < row.Length; i++) row[i] = i < lines[l].Count && lines[l][i] != "" ? (object)lines[l][i] : DBNull.Value;
                result.Rows.Add(row);
            }
            return result;
        }

        static List<List<string>> ParseCsv(string text)
        {
            var lines = new List<List<string>>();
            var line = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c != '"') field.Append(c);
                    else if (i + 1 < text.Length && text[i + 1] == '"') { field.Append('"'); i++; }
                    else quoted = false;
                }
                else if (c == '"') quoted = true;
                else if (c == ',') { line.Add(field.ToString()); field.Clear(); }
                else if (c == '\r' || c == '\n')
                {
                    if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                    line.Add(field.ToString()); field.Clear();
                    lines.Add(line); line = new List<string>();
                }
                else field.Append(c);
            }
            if (field.Length > 0 || line.Count > 0) { line.Add(field.ToString()); lines.Add(line); }
            return lines;
        }

        // ---- Excel 8.0: an .xls workbook through NPOI ----

        HSSFWorkbook LoadWorkbook()
        {
            using (FileStream fs = File.OpenRead(source)) return new HSSFWorkbook(fs);
        }

        static ISheet FindSheet(IWorkbook wb, string table)
        {
            if (table.EndsWith("$"))
                for (int i = 0; i < wb.NumberOfSheets; i++)
                    if (string.Equals(wb.GetSheetName(i), table.TrimEnd('$'), StringComparison.OrdinalIgnoreCase)) return wb.GetSheetAt(i);
            throw new OleDbException("The Microsoft Jet database engine could not find the object '" + table + "'.");
        }

        static string[] SheetColumns(ISheet sheet)
        {
            int count = 1;
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row != null && row.LastCellNum > count) count = row.LastCellNum;
            }
            IRow head = sheet.GetRow(sheet.FirstRowNum);
            var names = new string[count];
            for (int c = 0; c < count; c++)
            {
                object v = head == null ? DBNull.Value : CellValue(head.GetCell(c));
                string name = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
                names[c] = name == "" ? "F" + (c + 1) : name;
            }
            return names;
        }

        static object CellValue(ICell cell)
        {
            if (cell == null) return DBNull.Value;
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric: return DateUtil.IsCellDateFormatted(cell) ? (object)cell.DateCellValue : cell.NumericCellValue;
                case CellType.String: return cell.StringCellValue == "" ? (object)DBNull.Value : cell.StringCellValue;
                case CellType.Boolean: return cell.BooleanCellValue;
                default: return DBNull.Value;
            }
        }

        OleDbResult ReadSheet(string table)
        {
            ISheet sheet = FindSheet(LoadWorkbook(), table);
            var result = new OleDbResult { Names = SheetColumns(sheet) };
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null) continue;
                var values = new object[result.Names.Length];
                for (int c = 0; c < values.Length; c++) values[c] = CellValue(row.GetCell(c));
                result.Rows.Add(values);
            }
            result.Types = new Type[result.Names.Length];
            for (int i = 0; i < result.Types.Length; i++) result.Types[i] = OleDbResult.ColumnType(result.Rows, i, typeof(string));
            return result;
        }

        const string Literal = @"('(?:[^']|'')*'|-?\d+(?:\.\d+)?)";

        static object ParseLiteral(string s)
        {
            if (s.StartsWith("'")) return s.Substring(1, s.Length - 2).Replace("''", "'");
            return double.Parse(s, CultureInfo.InvariantCulture);
        }

        OleDbResult UpdateSheet(string sql)
        {
            Match m = Regex.Match(sql, @"^\s*update\s+\[([^\]]+)\]\s+set\s+\[?(\w+)\]?\s*=\s*" + Literal +
                @"\s+where\s+\[?(\w+)\]?\s*=\s*" + Literal + @"\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) throw new OleDbException("Syntax error or statement not supported by this Excel source: " + sql);
            HSSFWorkbook wb = LoadWorkbook();
            ISheet sheet = FindSheet(wb, m.Groups[1].Value);
            string[] names = SheetColumns(sheet);
            int set = Array.FindIndex(names, n => string.Equals(n, m.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
            int where = Array.FindIndex(names, n => string.Equals(n, m.Groups[4].Value, StringComparison.OrdinalIgnoreCase));
            if (set < 0 || where < 0) throw new OleDbException("No value given for one or more required parameters.");
            object value = ParseLiteral(m.Groups[3].Value), key = ParseLiteral(m.Groups[5].Value);
            var result = new OleDbResult { Affected = 0 };
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || !Matches(CellValue(row.GetCell(where)), key)) continue;
                ICell cell = row.GetCell(set) ?? row.CreateCell(set);
                double number;
                if (value is double) cell.SetCellValue((double)value);
                else if (cell.CellType == CellType.Numeric && double.TryParse((string)value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) cell.SetCellValue(number);
                else cell.SetCellValue((string)value);
                result.Affected++;
            }
            if (result.Affected > 0)
                using (var fs = new FileStream(source, FileMode.Create, FileAccess.Write)) wb.Write(fs);
            return result;
        }

        // Numeric compare where the literal is a number and the cell holds one (or numeric text).
        static bool Matches(object cell, object key)
        {
            if (cell is DBNull) return false;
            double number;
            if (key is double)
                return cell is double ? (double)cell == (double)key
                    : cell is string && double.TryParse((string)cell, NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number == (double)key;
            return Convert.ToString(cell, CultureInfo.InvariantCulture) == (string)key;
        }
    }

    public class OleDbParameterCollection
    {
        internal readonly List<object> Values = new List<object>();

        // Jet's parameters are positional: the name is ignored, values bind to "?" in order.
        public void AddWithValue(string parameterName, object value) { Values.Add(value); }
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; private set; }

        public OleDbCommand() { Parameters = new OleDbParameterCollection(); }

        public int ExecuteNonQuery() { return Connection.Execute(CommandText, Parameters.Values, false).Affected; }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            OleDbResult result = Connection.Execute(CommandText, Parameters.Values, true);
            if ((behavior & CommandBehavior.SingleRow) != 0 && result.Rows.Count > 1) result.Rows.RemoveRange(1, result.Rows.Count - 1);
            return new OleDbDataReader(result);
        }

        public void Dispose() { }
    }

    // Rows are read in full by ExecuteReader, so an unclosed reader holds no lock on the file.
    public class OleDbDataReader : IDisposable
    {
        readonly OleDbResult result;
        int position = -1;

        internal OleDbDataReader(OleDbResult result) { this.result = result; }

        public bool Read() { return ++position < result.Rows.Count; }

        public object this[string name]
        {
            get
            {
                int i = Array.FindIndex(result.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                if (i < 0) throw new IndexOutOfRangeException(name);
                if (position < 0 || position >= result.Rows.Count) throw new InvalidOperationException("No data exists for the row/column.");
                return result.Rows[position][i];
            }
        }

        public void Close() { }

        public void Dispose() { }
    }

    public class OleDbDataAdapter
    {
        readonly string sql;
        readonly OleDbConnection connection;
        readonly string connectionString;

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            sql = selectCommandText;
            connection = selectConnection;
        }

        public OleDbDataAdapter(string selectCommandText, string selectConnectionString)
        {
            sql = selectCommandText;
            connectionString = selectConnectionString;
        }

        public int Fill(DataSet dataSet) { return Fill(dataSet, "Table"); }

        // Like ADO.NET: opens a closed connection for the call only; rows go into the named table,
        // appended to it if the DataSet already has one.
        public int Fill(DataSet dataSet, string srcTable)
        {
            OleDbConnection conn = connection ?? new OleDbConnection(connectionString);
            bool wasClosed = conn.State == ConnectionState.Closed;
            if (wasClosed) conn.Open();
            try
            {
                OleDbResult result = conn.Execute(sql, new List<object>(), true);
                DataTable table = result.ToTable(srcTable);
                if (dataSet.Tables.Contains(srcTable)) dataSet.Tables[srcTable].Merge(table, false, MissingSchemaAction.Add);
                else dataSet.Tables.Add(table);
                return result.Rows.Count;
            }
            finally
            {
                if (wasClosed) conn.Close();
            }
        }
    }
}
