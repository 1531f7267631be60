/*
 * Builds a filter expression by appending conditions in call order, with no grouping except what
 * And adds, and writes values as quoted literals.
 */
using System;
using System.Globalization;

namespace NetDiskBase
{
    /// <summary>
    /// 查询条件：每次调用都加到本条件上并返回本条件，ToString() 为 "Where 表达式"（无条件时为空），
    /// 表达式可直接用于 DataTable.Select
    /// </summary>
    public class NetDiskSQLFilter
    {
        private string expression = "";

        public NetDiskSQLFilter EqualTo(string column, object value)
        {
            // E.g. EqualTo("JD_ID", 5).EqualTo("JDBT", "a'b") gives JD_ID = 5 AND JDBT = 'a''b'.
            return Add(" AND ", column + " = " + Quote(value));
        }

        public NetDiskSQLFilter OrEqualTo(string column, object value)
        {
            // Mixing AND and OR adds no parentheses, so EqualTo(a).OrEqualTo(b).EqualTo(c) reads
            // as a OR (b AND c) by the usual precedence.
            return Add(" OR ", column + " = " + Quote(value));
        }

        public NetDiskSQLFilter IsNull(string column)
        {
            return Add(" AND ", column + " IS NULL");
        }

        public NetDiskSQLFilter OrIsNull(string column)
        {
            return Add(" OR ", column + " IS NULL");
        }

        public NetDiskSQLFilter And(NetDiskSQLFilter filter)
        {
            // An empty filter adds nothing; otherwise its expression is wrapped, e.g. X = 1 OR X =
            // 2 joins as AND (X = 1 OR X = 2).
            return filter.expression == "" ? this : Add(" AND ", "(" + filter.expression + ")");
        }

        public NetDiskSQLFilter And(NetDiskSQLFilter filter1, NetDiskSQLFilter filter2)
        {
            return And(filter1).And(filter2);
        }

        public override string ToString()
        {
            return expression == "" ? "" : "Where " + expression;
        }

        private NetDiskSQLFilter Add(string conjunction, string condition)
        {
            expression = expression == "" ? condition : expression + conjunction + condition;
            return this;
        }

        private static string Quote(object value)
        {
            if (value == null || value == DBNull.Value)
                return "NULL";
            if (value is string)
                return "'" + ((string)value).Replace("'", "''") + "'";
            // Invariant culture writes 1.5 as 1.5 in every locale.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
