/*
 * Supplies database accessors without callers having to build connections or contexts.
 */
namespace RCWebViewDBLibrary.Database_Accessors
{
    public interface IDatabaseAccessorProvider
    {
        IDatabaseAccessor GetDatabaseAccessor();
    }
}
