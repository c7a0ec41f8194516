/*
 * Hands out a new accessor on each GetDatabaseAccessor call, each built over a fresh connection
 * from the factory; that accessor owns the connection and disposes it with itself.
 */
using System;
using System.Data.Common;

namespace RCWebViewDBLibrary.Database_Accessors
{
    public class DatabaseAccessorProvider : IDatabaseAccessorProvider
    {
        private readonly Func<DbConnection> connectionFactory;

        public DatabaseAccessorProvider(Func<DbConnection> connectionFactory)
        {
            this.connectionFactory = connectionFactory;
        }

        public IDatabaseAccessor GetDatabaseAccessor()
        {
            return new DatabaseAccessor(connectionFactory());
        }
    }
}
