// Stand-in for SQL Server: wraps a MariaDB transaction, so that its Connection is the stand-in connection
// that LINQ to SQL was given.
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInTransaction : DbTransaction
    {
        private readonly StandInConnection connection;

        public StandInTransaction(StandInConnection connection, MySqlTransaction inner)
        {
            this.connection = connection;
            Inner = inner;
        }

        public MySqlTransaction Inner { get; }
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => connection;

        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
