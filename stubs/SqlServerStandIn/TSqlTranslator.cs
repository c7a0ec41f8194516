// Stand-in for SQL Server: turns the T-SQL forms that LINQ to SQL writes into MariaDB's.
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class TSqlTranslator
    {
        private static readonly Regex BracketQuoted = new Regex(@"\[(\w+)\]");
        private static readonly Regex ScopeIdentity = new Regex(@"\s*SELECT CONVERT\((Int|BigInt),SCOPE_IDENTITY\(\)\) AS \[value\]");
        private static readonly Regex Convert = new Regex(@"CONVERT\(\w+(\(\w+\))?,");
        private static readonly Regex Top = new Regex(@"(?<=SELECT )TOP \((\d+)\) ");

        public static string ToMariaDb(string commandText)
        {
            string text = ScopeIdentity.Replace(commandText, ";\nSELECT LAST_INSERT_ID() AS [value]");
            text = Convert.Replace(text, "(");
            // CHAR_LENGTH counts trailing spaces, which SQL Server's LEN leaves out, so lengths
            // can differ here.
            text = text.Replace("LEN(", "CHAR_LENGTH(");
            text = BracketQuoted.Replace(text, "`$1`");
            return MoveTopToLimit(text);
        }

        // "SELECT TOP (n) ..." becomes "SELECT ... LIMIT n", the LIMIT closing the query that the TOP opened.
        private static string MoveTopToLimit(string text)
        {
            Match top;
            while ((top = Top.Match(text)).Success)
            {
                int end = EndOfQuery(text, top.Index + top.Length);
                text = text.Insert(end, " LIMIT " + top.Groups[1].Value).Remove(top.Index, top.Length);
            }

            return text;
        }

        private static int EndOfQuery(string text, int start)
        {
            int depth = 0;
            for (int index = start; index < text.Length; index++)
            {
                if (text[index] == '(')
                {
                    depth++;
                }
                else if (text[index] == ')' && depth-- == 0)
                {
                    return index;
                }
                else if (text[index] == ';' && depth == 0)
                {
                    return index;
                }
            }

            return text.Length;
        }
    }
}
