/*
 * A LINQ to SQL data context that owns the connection it is built on and disposes that connection
 * together with itself.
 */
using System.Data.Common;
using System.Data.Linq;

namespace RCWebViewDBLibrary.Database_Accessors
{
    public class DatabaseAccessor : DataContext, IDatabaseAccessor
    {
        private readonly DbConnection connection;

        public DatabaseAccessor(DbConnection connection) : base(connection)
        {
            this.connection = connection;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // Runs only when disposing is true, after the base context has released its own
                // resources.
                connection.Dispose();
            }
        }
    }
}
