/*
 * Creates the query, aggregate and update objects for animation nodes, all sharing one context
 * provider. Each Get call returns a new instance. GetNodeUpdater also asks the updater factory for
 * a fresh updater each time.
 */
using Reliable.BusinessDomains.NavigationGroups;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AnimationNodeDataAccessorFactory : IAnimationNodeDataAccessorFactory
	{
		private readonly INavigationGroupDatabaseContextProvider contextProvider;
		private readonly AnimationNodeUpdaterFactory nodeUpdaterFactory;
		private readonly IExceptionLogger exceptionLogger;

		public AnimationNodeDataAccessorFactory(INavigationGroupDatabaseContextProvider contextProvider, AnimationNodeUpdaterFactory nodeUpdaterFactory, IExceptionLogger exceptionLogger)
		{
			this.contextProvider = contextProvider;
			this.nodeUpdaterFactory = nodeUpdaterFactory;
			this.exceptionLogger = exceptionLogger;
		}

		public IAnimationNodeConfigurationProvider GetConfigurationProvider()
		{
			// Only the configuration queries receive the exception logger; the other two objects
			// get just the context provider.
			return new AnimationNodeQueries(contextProvider, exceptionLogger);
		}

		public INavigationGroupAggregatesProvider GetGroupAggregatesProvider()
		{
			return new NavigationGroupAggregatesQueries(contextProvider);
		}

		public INavigationGroupAnimationNodeUpdater GetNodeUpdater()
		{
			return new AnimationNodeTablesCommands(contextProvider, nodeUpdaterFactory.GetAnimationNodeUpdater());
		}
	}
}
