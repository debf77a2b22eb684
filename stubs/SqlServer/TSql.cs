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
    /// DATEADD/DATEDIFF units (quoted for compat.sql's functions), COUNT(..) (to an int, as SQL
    /// Server's COUNT is), NEXT VALUE FOR seq (to nextval('seq')), statements run together without
    /// ';', '' compared in order ('' as text, for compat.sql's date operators), and UPDATE t SET ... FROM t JOIN u ON c WHERE w
    /// (to UPDATE t SET ... FROM u WHERE (c) AND (w)). String literals and comments stay as they are.
    /// </summary>
    public static class TSql
    {
        static readonly HashSet<string> Starts = new HashSet<string> { "SELECT", "INSERT", "UPDATE", "DELETE", "DROP", "CREATE", "TRUNCATE" };
        static readonly HashSet<string> Joins = new HashSet<string> { "UNION", "ALL", "EXCEPT", "INTERSECT", "AS", "ON", "FOR", "(", ";" };
        static readonly Dictionary<string, string> Styles = new Dictionary<string, string>
        {
            ["103"] = "DD/MM/YYYY", ["21"] = "YYYY-MM-DD HH24:MI:SS.MS"
        };

        public static string Rewrite(string sql)
        {
            List<string> t = Lex(sql ?? "");
            UpdateFrom(t);
            return RewriteRange(t, 0, t.Count, true);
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

        static int NextToken(List<string> t, int k, int end) { while (k < end && Blank(t[k])) k++; return k; }

        static int Close(List<string> t, int open, int end)
        {
            for (int k = open + 1, d = 0; k < end; k++)
                if (t[k] == "(") d++;
                else if (t[k] == ")" && d-- == 0) return k;
            return end;
        }

        static List<string> Args(List<string> t, int open, int close)
        {
            var args = new List<string>();
            for (int k = open + 1, start = k, depth = 0; k <= close; k++)
                if (k == close || depth == 0 && t[k] == ",") { args.Add(RewriteRange(t, start, k, false).Trim()); start = k + 1; }
                else if (t[k] == "(") depth++;
                else if (t[k] == ")") depth--;
            return args;
        }

        static string RewriteRange(List<string> t, int i, int end, bool top)
        {
            var sql = new StringBuilder();
            string limit = null, first = null, prev = null;
            for (; i < end; i++)
            {
                string word = t[i], upper = word.ToUpperInvariant();
                if (Blank(word)) { sql.Append(word); continue; }
                int next = NextToken(t, i + 1, end), afterNext = next < end ? NextToken(t, next + 1, end) : end;
                string nextUpper = next < end ? t[next].ToUpperInvariant() : "";
                if (top && (word == ";" || prev != null && Starts.Contains(upper) && !Joins.Contains(prev) && first != "WITH" && !(upper == "SELECT" && first == "INSERT")))
                {
                    if (limit != null) sql.Append(" LIMIT " + limit);
                    if (word != ";") sql.Append(';');
                    limit = first = null;
                }
                if (first == null && word != ";") first = upper;
                if (upper == "WITH" && nextUpper == "(" && afterNext < end && t[afterNext].ToUpperInvariant() == "NOLOCK" || word == "(" && nextUpper == "NOLOCK")
                {
                    i = Close(t, word == "(" ? i : next, end);
                    continue;
                }
                if (upper == "TOP" && (prev == "SELECT" || prev == "DISTINCT") && next < end)
                {
                    if (nextUpper == "(") { int close = Close(t, next, end); limit = RewriteRange(t, next + 1, close, false); i = close; }
                    else { limit = t[next]; i = next; }
                    continue;
                }
                if (nextUpper == "(" && (upper == "CONVERT" || upper == "DATEADD" || upper == "DATEDIFF"))
                {
                    int close = Close(t, next, end);
                    List<string> args = Args(t, next, close);
                    sql.Append(upper == "CONVERT" ? Convert(args) : upper.ToLowerInvariant() + "(" + (args[0].StartsWith("'") ? args[0] : "'" + args[0] + "'") + ", " + string.Join(", ", args.Skip(1)) + ")");
                    i = close;
                    prev = ")";
                    continue;
                }
                if (upper == "NEXT" && nextUpper == "VALUE")
                {
                    int name = NextToken(t, NextToken(t, next + 1, end) + 1, end);
                    sql.Append("nextval('").Append(t[name]).Append("')");
                    i = name;
                    prev = ")";
                    continue;
                }
                if (nextUpper == "(" && upper == "COUNT" && prev != ".")
                {
                    int close = Close(t, next, end);
                    sql.Append("CAST(count(").Append(RewriteRange(t, next + 1, close, false)).Append(") AS int)");
                    i = close;
                    prev = ")";
                    continue;
                }
                if (word == "(")
                {
                    int close = Close(t, i, end);
                    sql.Append('(').Append(RewriteRange(t, i + 1, close, false)).Append(close < end ? ")" : "");
                    i = close;
                    prev = ")";
                    continue;
                }
                if (word[0] == '[') word = "\"" + word.Substring(1, word.Length - 2).Replace("]]", "]").Replace("\"", "\"\"").ToLowerInvariant() + "\"";
                else if (word[0] == '"') word = word.ToLowerInvariant();
                else if (word[0] == '#' && word.Length > 1) word = (prev == "INTO" && first == "SELECT" ? "TEMP " : "") + "\"" + word.ToLowerInvariant() + "\"";
                else if (word == "''" && InOrder(sql)) word = "''::text";
                sql.Append(word);
                prev = upper;
            }
            if (limit != null) sql.Append(" LIMIT " + limit);
            return sql.ToString();
        }

        // After <, <=, > or >= (not <>): a '' there is compared in order, as a date is (compat.sql).
        static bool InOrder(StringBuilder sb)
        {
            string s = sb.ToString().TrimEnd();
            return s.EndsWith("<") || s.EndsWith("<=") || s.EndsWith(">=") || s.EndsWith(">") && !s.EndsWith("<>");
        }

        // CONVERT(type, x) is a cast (to varchar(n) or int); with a date style (103 dd/mm/yyyy,
        // 21 yyyy-mm-dd hh:mi:ss.mmm) it formats a date as text.
        static string Convert(List<string> args)
        {
            string type = args[0], value = args.Count > 1 ? args[1] : "";
            if (args.Count < 3 || !Styles.TryGetValue(args[2], out string format)) return "CAST(" + value + " AS " + type + ")";
            return "CAST(to_char(CAST(" + value + " AS timestamp), '" + format + "') AS " + type + ")";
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
