/*
 * Narrows a data context to table access and submitting changes; DatabaseAccessor meets it through
 * DataContext's own GetTable and SubmitChanges.
 */
using System.Data.Linq;

namespace RCWebViewDBLibrary.Database_Accessors
{
    public interface IDatabaseAccessor
    {
        Table<TEntity> GetTable<TEntity>() where TEntity : class;
        void SubmitChanges(ConflictMode failureMode);
    }
}
