// Stand-in for SQL Server: a DbConnection that LINQ to SQL gets in place of a SqlConnection.
// It hands each command to MariaDB through MySqlConnector, in MariaDB's forms (see TSqlTranslator).
using System.Data;
using System.Data.Common;
using MySqlConnector;

namespace SqlServerStandIn
{
    public sealed class StandInConnection : DbConnection
    {
        private readonly MySqlConnection inner;

        public StandInConnection(string connectionString)
        {
            inner = new MySqlConnection(connectionString);
        }

        public override string ConnectionString
        {
            get => inner.ConnectionString;
            set => inner.ConnectionString = value;
        }

        public override string Database => inner.Database;
        public override string DataSource => inner.DataSource;
        /// <summary>
        /// Reports the MariaDB server's version string, not a SQL Server version as SqlConnection
        /// would.
        /// </summary>
        public override string ServerVersion => inner.ServerVersion;
        public override ConnectionState State => inner.State;

        public override void ChangeDatabase(string databaseName) => inner.ChangeDatabase(databaseName);
        public override void Open() => inner.Open();
        public override void Close() => inner.Close();

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return new StandInTransaction(this, inner.BeginTransaction(isolationLevel));
        }

        protected override DbCommand CreateDbCommand()
        {
            return new StandInCommand(this, inner.CreateCommand());
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
