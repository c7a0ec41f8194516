// Stand-in for SQL Server: a command whose T-SQL text is turned into MariaDB's forms when it runs.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
        private static readonly Regex Parameter = new Regex(@"@\w+");

        private readonly MySqlCommand inner;
        private DbConnection connection;
        private StandInTransaction transaction;

        public StandInCommand(StandInConnection connection, MySqlCommand inner)
        {
            this.connection = connection;
            this.inner = inner;
        }

        public override string CommandText { get; set; }

        public override int CommandTimeout
        {
            get => inner.CommandTimeout;
            set => inner.CommandTimeout = value;
        }

        public override CommandType CommandType
        {
            get => inner.CommandType;
            set => inner.CommandType = value;
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource
        {
            get => inner.UpdatedRowSource;
            set => inner.UpdatedRowSource = value;
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => connection = value;
        }

        protected override DbParameterCollection DbParameterCollection => inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set => transaction = (StandInTransaction)value;
        }

        public override void Cancel() => inner.Cancel();
        public override void Prepare() => Ready().Prepare();
        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public override object ExecuteScalar() => Ready().ExecuteScalar();

        protected override DbParameter CreateDbParameter() => inner.CreateParameter();

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }

        // A float parameter goes to MariaDB as a decimal number, which it compares with a FLOAT column as a double:
        // 12.3 then misses the stored 12.3f, and LINQ to SQL's update check finds no row. Cast, it compares as a FLOAT.
        private MySqlCommand Ready()
        {
            // The text is translated again on every execution. SqlCommand, by contrast, sends its
            // text unchanged.
            inner.CommandText = Parameter.Replace(TSqlTranslator.ToMariaDb(CommandText),
                name => inner.Parameters.Contains(name.Value) && inner.Parameters[name.Value].Value is float ? $"CAST({name.Value} AS FLOAT)" : name.Value);
            inner.Transaction = transaction?.Inner;
            return inner;
        }
    }
}
