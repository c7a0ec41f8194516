// Stand-in for SQL Server: a command whose T-SQL text is turned into MariaDB's forms when it runs.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInCommand : DbCommand
    {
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

        private MySqlCommand Ready()
        {
            inner.CommandText = TSqlTranslator.ToMariaDb(CommandText);
            inner.Transaction = transaction?.Inner;
            return inner;
        }
    }
}
