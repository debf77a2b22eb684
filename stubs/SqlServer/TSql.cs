// Stands in for SQL Server's own reading of T-SQL on the bank's database: rewrites the T-SQL the
// project sends into PostgreSQL's dialect. Only syntax is rewritten here; functions PostgreSQL can
// define itself (isnull, month, year, '+' on text, dateadd, datediff, ...) are in compat.sql.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServer
{
    /// <summary>
    /// Rewrites: TOP n (to LIMIT n at the end of its query), WITH (NOLOCK) and (NOLOCK) (dropped),
    /// [name] and "name" (to a quoted lower-case name, as PostgreSQL folds unquoted ones), #temp
    /// (to a temp table; SELECT ... INTO #t to INTO TEMP), CONVERT(type, x[, style]),
    /// DATEADD/DATEDIFF units (quoted for compat.sql's functions), T-SQL types in CONVERT, COUNT(..)
    /// (to an int, as SQL Server's COUNT is), NEXT VALUE FOR seq (to nextval('seq')), statements run together without ';', '' compared in
    /// order ('' as text, for compat.sql's date operators), and UPDATE t SET ... FROM t JOIN u ON c WHERE w
    /// (to UPDATE t SET ... FROM u WHERE (c) AND (w)). String literals and comments stay as they are.
    /// </summary>
    public static class TSql
    {
        static readonly HashSet<string> Starts = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "DROP", "CREATE", "TRUNCATE" };
        static readonly HashSet<string> Joins = new HashSet<string> { "UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "ON", "FOR", "(", ";" };
        static readonly Dictionary<string, string> Styles = new Dictionary<string, string>
        {
            ["101"] = "MM/DD/YYYY", ["103"] = "DD/MM/YYYY", ["105"] = "DD-MM-YYYY", ["112"] = "YYYYMMDD", ["23"] = "YYYY-MM-DD",
            ["20"] = "YYYY-MM-DD HH24:MI:SS", ["120"] = "YYYY-MM-DD HH24:MI:SS", ["21"] = "YYYY-MM-DD HH24:MI:SS.MS", ["121"] = "YYYY-MM-DD HH24:MI:SS.MS"
        };

        public static string Rewrite(string sql)
        {
            List<string> t = Lex(sql ?? "");
            UpdateFrom(t);
            return Rw(t, 0, t.Count, true);
        }

        static bool Word(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '@' || c == '#' || c == '$';
        static bool Blank(string w) => w.Trim().Length == 0 || w.StartsWith("--") || w.StartsWith("/*");

        // Tokens: quoted text ('..', "..", [..]), comments, words, blanks, single characters.
        static List<string> Lex(string s)
        {
            var t = new List<string>();
            for (int i = 0, j; i < s.Length; i = j)
            {
                char c = s[i];
                j = i + 1;
                if (c == '\'' || c == '"' || c == '[')
                {
                    char q = c == '[' ? ']' : c;
                    while (j < s.Length) { if (s[j++] != q) continue; if (j < s.Length && s[j] == q) j++; else break; }
                }
                else if (c == '-' && j < s.Length && s[j] == '-') { j = s.IndexOf('\n', j); if (j < 0) j = s.Length; }
                else if (c == '/' && j < s.Length && s[j] == '*') { j = s.IndexOf("*/", j + 1); j = j < 0 ? s.Length : j + 2; }
                else if (char.IsDigit(c))
                {
                    // A number ends where its digits do, as SQL Server reads "<> 0GROUP BY" (not 1e5, 0x1F).
                    while (j < s.Length && char.IsDigit(s[j])) j++;
                    if (j < s.Length && "eExX".IndexOf(s[j]) >= 0) while (j < s.Length && Word(s[j])) j++;
                    else if (j < s.Length && Word(s[j])) { t.Add(s.Substring(i, j - i)); t.Add(" "); i = j; }
                }
                else if (Word(c)) while (j < s.Length && Word(s[j])) j++;
                else if (char.IsWhiteSpace(c)) while (j < s.Length && char.IsWhiteSpace(s[j])) j++;
                if (j > i) t.Add(s.Substring(i, j - i));
            }
            return t;
        }

        static int Sig(List<string> t, int k, int end) { while (k < end && Blank(t[k])) k++; return k; }

        static int Close(List<string> t, int open, int end)
        {
            for (int k = open + 1, d = 0; k < end; k++)
                if (t[k] == "(") d++;
                else if (t[k] == ")" && d-- == 0) return k;
            return end;
        }

        static List<string> Args(List<string> t, int open, int close)
        {
            var a = new List<string>();
            for (int k = open + 1, s = k, d = 0; k <= close; k++)
                if (k == close || d == 0 && t[k] == ",") { a.Add(Rw(t, s, k, false).Trim()); s = k + 1; }
                else if (t[k] == "(") d++;
                else if (t[k] == ")") d--;
            return a;
        }

        static string Rw(List<string> t, int i, int end, bool top)
        {
            var sb = new StringBuilder();
            string limit = null, first = null, prev = null;
            for (; i < end; i++)
            {
                string w = t[i], u = w.ToUpperInvariant();
                if (Blank(w)) { sb.Append(w); continue; }
                int n = Sig(t, i + 1, end), n2 = n < end ? Sig(t, n + 1, end) : end;
                string nu = n < end ? t[n].ToUpperInvariant() : "";
                if (top && (w == ";" || prev != null && Starts.Contains(u) && !Joins.Contains(prev) && first != "WITH" && !(u == "SELECT" && first == "INSERT")))
                {
                    if (limit != null) sb.Append(" LIMIT " + limit);
                    if (w != ";") sb.Append(';');
                    limit = first = null;
                }
                if (first == null && w != ";") first = u;
                if (u == "WITH" && nu == "(" && n2 < end && t[n2].ToUpperInvariant() == "NOLOCK" || w == "(" && nu == "NOLOCK")
                {
                    i = Close(t, w == "(" ? i : n, end);
                    continue;
                }
                if (u == "TOP" && (prev == "SELECT" || prev == "DISTINCT") && n < end)
                {
                    if (nu == "(") { int c = Close(t, n, end); limit = Rw(t, n + 1, c, false); i = c; }
                    else { limit = t[n]; i = n; }
                    continue;
                }
                if (nu == "(" && (u == "CONVERT" || u == "DATEADD" || u == "DATEDIFF"))
                {
                    int c = Close(t, n, end);
                    List<string> a = Args(t, n, c);
                    sb.Append(u == "CONVERT" ? Convert(a) : u.ToLowerInvariant() + "(" + (a[0].StartsWith("'") ? a[0] : "'" + a[0] + "'") + ", " + string.Join(", ", a.Skip(1)) + ")");
                    i = c;
                    prev = ")";
                    continue;
                }
                if (u == "NEXT" && nu == "VALUE")
                {
                    int name = Sig(t, Sig(t, n + 1, end) + 1, end);
                    sb.Append("nextval('").Append(t[name]).Append("')");
                    i = name;
                    prev = ")";
                    continue;
                }
                if (nu == "(" && u == "COUNT" && prev != ".")
                {
                    int c = Close(t, n, end);
                    sb.Append("CAST(count(").Append(Rw(t, n + 1, c, false)).Append(") AS int)");
                    i = c;
                    prev = ")";
                    continue;
                }
                if (w == "(")
                {
                    int c = Close(t, i, end);
                    sb.Append('(').Append(Rw(t, i + 1, c, false)).Append(c < end ? ")" : "");
                    i = c;
                    prev = ")";
                    continue;
                }
                if (w[0] == '[') w = "\"" + w.Substring(1, w.Length - 2).Replace("]]", "]").Replace("\"", "\"\"").ToLowerInvariant() + "\"";
                else if (w[0] == '"') w = w.ToLowerInvariant();
                else if (w[0] == '#' && w.Length > 1) w = (prev == "INTO" && first == "SELECT" ? "TEMP " : "") + "\"" + w.ToLowerInvariant() + "\"";
                else if (u == "TABLE" && prev == "CREATE" && nu.StartsWith("#")) w = "TEMP " + w;
                else if (w == "''" && InOrder(sb)) w = "''::text";
                sb.Append(w);
                prev = u;
            }
            if (limit != null) sb.Append(" LIMIT " + limit);
            return sb.ToString();
        }

        // After <, <=, > or >= (not <>): a '' there is compared in order, as a date is (compat.sql).
        static bool InOrder(StringBuilder sb)
        {
            string s = sb.ToString().TrimEnd();
            return s.EndsWith("<") || s.EndsWith("<=") || s.EndsWith(">=") || s.EndsWith(">") && !s.EndsWith("<>");
        }

        // CONVERT(type, x) is a cast; with a date style (103 dd/mm/yyyy, 21 yyyy-mm-dd hh:mi:ss.mmm, ...)
        // it formats a date as text, or reads text as a date.
        static string Convert(List<string> a)
        {
            string type = PgType(a[0]), x = a.Count > 1 ? a[1] : "";
            if (a.Count < 3 || !Styles.TryGetValue(a[2], out string f)) return "CAST(" + x + " AS " + type + ")";
            if (type == "timestamp" || type == "date") return "CAST(to_timestamp(" + x + ", '" + f + "') AS " + type + ")";
            return "CAST(to_char(CAST(" + x + " AS timestamp), '" + f + "') AS " + type + ")";
        }

        static string PgType(string t)
        {
            t = string.Concat(t.Where(c => !char.IsWhiteSpace(c))).ToLowerInvariant();
            if (t.EndsWith("(max)")) return "text";
            switch (t.Split('(')[0])
            {
                case "datetime": case "smalldatetime": case "datetime2": return "timestamp";
                case "tinyint": case "bit": return "smallint";
                case "money": case "smallmoney": return "numeric(19,4)";
                case "nvarchar": case "nchar": case "ntext": return t.Substring(1);
                default: return t;
            }
        }

        // UPDATE t SET ... FROM t [INNER] JOIN u ON c [WHERE w]  ->  UPDATE t SET ... FROM u WHERE (c) AND (w)
        static void UpdateFrom(List<string> t)
        {
            var s = new List<int>();
            for (int k = 0, d = 0; k < t.Count; k++)
            {
                if (t[k] == ")") d--;
                if (d == 0 && !Blank(t[k])) s.Add(k);
                if (t[k] == "(") d++;
            }
            string U(int k) => k >= 0 && k < s.Count ? t[s[k]].ToUpperInvariant() : "";
            int from = Enumerable.Range(0, s.Count).FirstOrDefault(k => U(k) == "FROM");
            if (U(0) != "UPDATE" || U(2) != "SET" || from == 0 || U(from + 1) != U(1)) return;
            int join = U(from + 2) == "INNER" ? from + 3 : from + 2;
            int on = Enumerable.Range(join, s.Count - join).FirstOrDefault(k => U(k) == "ON");
            int where = Enumerable.Range(join, s.Count - join).FirstOrDefault(k => U(k) == "WHERE");
            if (U(join) != "JOIN" || on == 0) return;
            if (where > on)
            {
                t.Add(")");
                t[s[where]] = "AND";
                t.Insert(s[where] + 1, "(");
                t.Insert(s[where], ")");
                t.Insert(s[on] + 1, "(");
            }
            t[s[on]] = "WHERE";
            t.RemoveRange(s[from + 1], s[join] - s[from + 1] + 1);
        }
    }
}
