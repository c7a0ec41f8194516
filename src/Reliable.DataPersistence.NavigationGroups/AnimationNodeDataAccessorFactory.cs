using Reliable.BusinessDomains.NavigationGroups;
using RCWebViewDBLibrary.Models;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AnimationNodeDataAccessorFactory : IAnimationNodeDataAccessorFactory
	{
		private readonly INavigationGroupDatabaseContextProvider contextProvider;
		private readonly AnimationNodeUpdaterFactory nodeUpdaterFactory;

		public AnimationNodeDataAccessorFactory(INavigationGroupDatabaseContextProvider contextProvider, AnimationNodeUpdaterFactory nodeUpdaterFactory)
		{
			this.contextProvider = contextProvider;
			this.nodeUpdaterFactory = nodeUpdaterFactory;
		}

		public IAnimationNodeConfigurationProvider GetConfigurationProvider()
		{
			return new AnimationNodeQueries(contextProvider);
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
