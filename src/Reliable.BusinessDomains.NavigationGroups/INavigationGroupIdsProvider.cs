/*
 * Returns the set of navigation group ids, synchronously.
 */
using System.Collections.Generic;

namespace Reliable.BusinessDomains.NavigationGroups
{
    public interface INavigationGroupIdsProvider
    {
        ISet<int> GetNavigationGroupIds();
    }
}
