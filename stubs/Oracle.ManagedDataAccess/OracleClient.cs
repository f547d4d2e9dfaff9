// Stand-in for Oracle.ManagedDataAccess.Client: NuGet serves no net48 build of Oracle's client and no
// Oracle server runs here. Only the members sydaRio calls, handing on to MySqlConnector against
// MariaDB started with --sql-mode=ORACLE, which runs the library's Oracle SQL as written.
// "Data Source=host[:port]" is the server, "User Id" the login and its default schema, ":name"
// binds are passed on as parameters (matched by name), and a procedure's parameters bind by position.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace Oracle.ManagedDataAccess.Client
{
    public sealed class OracleConnection : DbConnection
    {
        private readonly MySqlConnection inner = new MySqlConnection();
        private string connectionString = "";

        public OracleConnection() { }

        public OracleConnection(string connectionString) { ConnectionString = connectionString; }

        internal MySqlConnection Inner { get { return inner; } }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value ?? ""; inner.ConnectionString = Translate(connectionString); }
        }

        // Oracle's keys become MariaDB's: the data source is host[:port], the user is also the schema.
        private static string Translate(string oracle)
        {
            var source = new DbConnectionStringBuilder { ConnectionString = oracle };
            var target = new MySqlConnectionStringBuilder { AllowUserVariables = true, ConvertZeroDateTime = true, Pooling = false };
            if (source.TryGetValue("Data Source", out object dataSource))
            {
                string[] hostPort = Convert.ToString(dataSource).Split('/')[0].Split(':');
                target.Server = hostPort[0];
                if (hostPort.Length > 1) target.Port = uint.Parse(hostPort[1]);
            }
            if (source.TryGetValue("User Id", out object user)) { target.UserID = Convert.ToString(user); target.Database = target.UserID; }
            if (source.TryGetValue("Password", out object password)) target.Password = Convert.ToString(password);
            return target.ConnectionString;
        }

        public override string Database { get { return inner.Database; } }
        public override string DataSource { get { return inner.DataSource; } }
        public override string ServerVersion { get { return inner.ServerVersion; } }
        public override ConnectionState State { get { return inner.State; } }
        public override void ChangeDatabase(string databaseName) { inner.ChangeDatabase(databaseName); }
        public override void Open() { inner.Open(); }
        public override void Close() { inner.Close(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return inner.BeginTransaction(isolationLevel); }
        protected override DbCommand CreateDbCommand() { return new OracleCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OracleCommand : DbCommand
    {
        private static readonly Regex Bind = new Regex(@"('[^']*')|(?<![:\w]):(\w+)");
        // A block that opens a ref cursor bind for a query ("open :c for q;") hands back the
        // query's rows, as the Oracle adapter fills a table from that cursor.
        private static readonly Regex OpenCursor = new Regex(@"\bopen\s+:\w+\s+for\s+", RegexOptions.IgnoreCase);
        // MariaDB casts to DECIMAL where Oracle casts to NUMBER.
        private static readonly Regex CastNumber = new Regex(@"\bas\s+number\s*\(", RegexOptions.IgnoreCase);
        // Oracle's one-argument TO_DATE('text') reads the text in the default date format
        // DD-MON-RR, whose RR takes a four-digit year as it stands; the stand-in's TO_DATE reads a
        // four-digit year with RRRR.
        private static readonly Regex DefaultDate = new Regex(@"\bTO_DATE\s*\(\s*('[^']*')\s*\)", RegexOptions.IgnoreCase);
        // Oracle also reads text in that format where a date is compared; MariaDB needs it converted.
        private static readonly Regex DateText = new Regex(@"(?<!TO_DATE\s*\(\s*)'(\d{1,2}-[A-Za-z]{3}-\d{4})'", RegexOptions.IgnoreCase);
        // Oracle adds whole days to a date with "+ n"; MariaDB adds them with ADDDATE.
        private static readonly Regex DatePlusDays = new Regex(@"(\bTO_DATE\s*\([^()]*\))\s*\+\s*(\d+)", RegexOptions.IgnoreCase);
        private readonly MySqlCommand inner = new MySqlCommand();
        private OracleConnection connection;

        public OracleCommand() { }

        public OracleCommand(string commandText, OracleConnection connection) { CommandText = commandText; Connection = connection; }

        public override string CommandText { get; set; }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get { return connection; } set { connection = (OracleConnection)value; inner.Connection = connection == null ? null : connection.Inner; } }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get { return inner.Transaction; } set { inner.Transaction = (MySqlTransaction)value; } }
        public override void Cancel() { inner.Cancel(); }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new MySqlParameter(); }

        public override int ExecuteNonQuery()
        {
            if (CommandType != CommandType.StoredProcedure) { return Prepared().ExecuteNonQuery(); }
            // A procedure is called with its parameters in order; OUT values come back through
            // session variables, read after the call.
            var args = new List<string>();
            var outs = new List<MySqlParameter>();
            using (var call = new MySqlCommand { Connection = inner.Connection, Transaction = inner.Transaction })
            {
                for (int i = 0; i < inner.Parameters.Count; i++)
                {
                    MySqlParameter p = inner.Parameters[i];
                    if (p.Direction == ParameterDirection.Input) { args.Add("@in" + i); call.Parameters.AddWithValue("@in" + i, p.Value ?? DBNull.Value); continue; }
                    args.Add("@out" + i);
                    outs.Add(p);
                    call.CommandText += "SET @out" + i + " = @in" + i + "; ";
                    call.Parameters.AddWithValue("@in" + i, p.Direction == ParameterDirection.InputOutput ? (p.Value ?? DBNull.Value) : DBNull.Value);
                }
                // Each part of the name is quoted, so a name of digits alone ("105") is a name too.
                call.CommandText += "CALL `" + CommandText.Replace(".", "`.`") + "`(" + string.Join(", ", args) + ")";
                int result = call.ExecuteNonQuery();
                if (outs.Count == 0) return result;
                call.Parameters.Clear();
                var select = new StringBuilder("SELECT ");
                for (int i = 0; i < inner.Parameters.Count; i++)
                    if (inner.Parameters[i].Direction != ParameterDirection.Input) select.Append(select.Length > 7 ? ", " : "").Append("@out" + i);
                call.CommandText = select.ToString();
                using (MySqlDataReader reader = call.ExecuteReader())
                {
                    reader.Read();
                    for (int i = 0; i < outs.Count; i++) outs[i].Value = reader.GetValue(i);
                }
                return result;
            }
        }

        public override object ExecuteScalar() { return Prepared().ExecuteScalar(); }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Prepared().ExecuteReader(behavior); }

        // Oracle's ":name" binds are MySqlConnector's "@name"; quoted text is left as it is.
        private MySqlCommand Prepared()
        {
            string text = DefaultDate.Replace(CommandText ?? "", "TO_DATE($1, 'DD-MON-RRRR')");
            text = DateText.Replace(text, "TO_DATE('$1', 'DD-MON-RRRR')");
            text = DatePlusDays.Replace(text, "ADDDATE($1, $2)");
            inner.CommandText = Bind.Replace(CastNumber.Replace(OpenCursor.Replace(OuterJoin.Rewrite(text), "execute immediate "), "AS DECIMAL("), m => m.Groups[1].Success ? m.Value : "@" + m.Groups[2].Value);
            return inner;
        }

        protected override void Dispose(bool disposing) { if (disposing) inner.Dispose(); base.Dispose(disposing); }
    }

    public sealed class OracleDataAdapter : DbDataAdapter
    {
        public OracleDataAdapter(string selectCommandText, string selectConnectionString)
        {
            SelectCommand = new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && SelectCommand != null) SelectCommand.Connection.Dispose();
            base.Dispose(disposing);
        }
    }

    // Oracle's "(+)" outer-join marker, which MariaDB lacks: the marked table leaves the comma list
    // of its query's FROM and is LEFT JOINed to the rest on its marked conditions.
    internal static class OuterJoin
    {
        private static readonly Regex Marked = new Regex(@"(\w+)\.\w+\s*\(\+\)\s*$");
        private static readonly Regex Keyword = new Regex(@"\b(FROM|WHERE|AND|OR|GROUP|ORDER|UNION|HAVING|CONNECT)\b", RegexOptions.IgnoreCase);

        public static string Rewrite(string sql)
        {
            int mark;
            string joined;
            while ((mark = IndexOutsideQuotes(sql, "(+)")) >= 0 && (joined = RewriteOne(sql, mark)) != null) sql = joined;
            return sql;
        }

        private static string RewriteOne(string sql, int mark)
        {
            int[] depth = Depths(sql);
            int level = depth[mark] - 1;
            Match column = Marked.Match(sql.Substring(0, mark + 3));
            Match from = LastKeyword(sql, depth, level, mark, "FROM"), where = LastKeyword(sql, depth, level, mark, "WHERE");
            if (!column.Success || from == null || where == null || where.Index < from.Index) return null;
            // The marked condition runs from the keyword before it to the keyword or bracket after it.
            Match before = LastKeyword(sql, depth, level, mark, "AND", "WHERE");
            int start = before.Index + before.Length, end = NextKeyword(sql, depth, level, mark);
            string condition = sql.Substring(start, end - start).Replace("(+)", "").Trim();
            string alias = column.Groups[1].Value;
            string list = sql.Substring(from.Index + 4, where.Index - from.Index - 4);
            var items = SplitTopLevel(list);
            int index = items.FindIndex(i => Regex.IsMatch(i, @"\b" + alias + @"\s*$", RegexOptions.IgnoreCase));
            if (index < 0 || items.Count < 2) return null;
            string item = items[index];
            items.RemoveAt(index);
            string joinedList = " (" + string.Join(", ", items) + ") LEFT JOIN " + item.Trim() + " ON " + condition + " ";
            sql = sql.Substring(0, start) + " 1 = 1 " + sql.Substring(end);
            return sql.Substring(0, from.Index + 4) + joinedList + sql.Substring(where.Index);
        }

        private static int[] Depths(string sql)
        {
            var depth = new int[sql.Length + 1];
            int d = 0;
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') d++;
                else if (!quoted && c == ')') d--;
                depth[i] = quoted ? -1 : (c == ')' ? d + 1 : d);
            }
            depth[sql.Length] = d;
            return depth;
        }

        private static int IndexOutsideQuotes(string sql, string text)
        {
            bool quoted = false;
            for (int i = 0; i < sql.Length; i++)
            {
                if (sql[i] == '\'') quoted = !quoted;
                else if (!quoted && string.CompareOrdinal(sql, i, text, 0, text.Length) == 0) return i;
            }
            return -1;
        }

        private static Match LastKeyword(string sql, int[] depth, int level, int before, params string[] words)
        {
            Match found = null;
            foreach (Match m in Keyword.Matches(sql.Substring(0, before)))
                if (depth[m.Index] == level && Array.Exists(words, w => w.Equals(m.Value, StringComparison.OrdinalIgnoreCase))) found = m;
            return found;
        }

        private static int NextKeyword(string sql, int[] depth, int level, int after)
        {
            int close = after;
            while (close < sql.Length && (depth[close + 1] >= level || depth[close + 1] < 0)) close++;
            for (Match m = Keyword.Match(sql, after); m.Success && m.Index < close; m = m.NextMatch())
                if (depth[m.Index] == level) return m.Index;
            return close;
        }

        private static List<string> SplitTopLevel(string list)
        {
            var items = new List<string>();
            int d = 0, last = 0;
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i] == '(') d++;
                else if (list[i] == ')') d--;
                else if (list[i] == ',' && d == 0) { items.Add(list.Substring(last, i - last)); last = i + 1; }
            }
            items.Add(list.Substring(last));
            return items;
        }
    }
}
