// Stand-in for SQL Server: the installation databases are SQL Server, which does not run here.
// This NHibernate driver talks to MariaDB through MySqlConnector and rewrites, in each command
// text, the T-SQL forms that the SmartClient's SQL uses into MariaDB's. Nothing else is changed.
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using NHibernate.Driver.MySqlConnector;
using NHibernate.SqlCommand;
using NHibernate.SqlTypes;

namespace SqlServerStandIn
{
    public class SqlServerStandInDriver : MySqlConnectorDriver
    {
        private static readonly Regex Declare = new Regex(@"\bDECLARE\s+@\w+\s+\w+(\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);
        private static readonly Regex UpdateFrom = new Regex(@"\bUPDATE\s+(\w+)\s+SET\s+(.*?)\s+FROM\s+(\w+)\s+\1\s+WHERE\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex IsNull = new Regex(@"\bISNULL\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex Bracketed = new Regex(@"\[(\w+)\]");
        private static readonly Regex Top = new Regex(@"\b(SELECT\s+(?:DISTINCT\s+)?)TOP\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private static readonly Regex StatementStart = new Regex(@"^\s*(SELECT|SET|UPDATE|INSERT|DELETE)\b", RegexOptions.IgnoreCase);

        public override DbCommand GenerateCommand(CommandType type, SqlString sqlString, SqlType[] parameterTypes)
        {
            DbCommand command = base.GenerateCommand(type, sqlString, parameterTypes);
            command.CommandText = ToMariaDb(command.CommandText);
            return command;
        }

        public static string ToMariaDb(string sql)
        {
            sql = Declare.Replace(sql, string.Empty);
            sql = SeparateStatements(sql);
            sql = UpdateFrom.Replace(sql, "UPDATE $3 $1 SET $2 WHERE");
            sql = IsNull.Replace(sql, "IFNULL(");
            sql = Bracketed.Replace(sql, "`$1`");
            MatchCollection tops = Top.Matches(sql);
            // From the last to the first, so that an inner select is done before the one around it.
            for (int i = tops.Count - 1; i >= 0; i--)
            {
                Match top = tops[i];
                sql = sql.Remove(top.Index, top.Length).Insert(top.Index, top.Groups[1].Value);
                int end = EndOfSelect(sql, top.Index + top.Groups[1].Length);
                sql = sql.Insert(end, " LIMIT " + top.Groups[2].Value);
            }
            return sql;
        }

        /// <summary>
        /// Puts a ';' before each statement that only a line break separates from the one before.
        /// </summary>
        private static string SeparateStatements(string sql)
        {
            StringBuilder result = new StringBuilder();
            bool statementOpen = false;
            int depth = 0;
            bool quoted = false;
            foreach (string line in sql.Split('\n'))
            {
                if (depth == 0 && !quoted && statementOpen && StatementStart.IsMatch(line))
                {
                    result.Append(';');
                }
                foreach (char c in line)
                {
                    if (c == '\'')
                        quoted = !quoted;
                    else if (!quoted && c == '(')
                        depth++;
                    else if (!quoted && c == ')')
                        depth--;
                    if (!quoted && c == ';')
                        statementOpen = false;
                    else if (!char.IsWhiteSpace(c))
                        statementOpen = true;
                }
                result.Append(line).Append('\n');
            }
            return result.ToString(0, result.Length - 1);
        }

        /// <summary>
        /// The position where the select starting at start ends: its closing parenthesis, a ';' or
        /// the end of the text, outside quotes.
        /// </summary>
        private static int EndOfSelect(string sql, int start)
        {
            int depth = 0;
            bool quoted = false;
            for (int i = start; i < sql.Length; i++)
            {
                char c = sql[i];
                if (c == '\'')
                    quoted = !quoted;
                else if (quoted)
                    continue;
                else if (c == '(')
                    depth++;
                else if (c == ')' && depth-- == 0)
                    return i;
                else if (c == ';' && depth == 0)
                    return i;
            }
            return sql.Length;
        }
    }
}
