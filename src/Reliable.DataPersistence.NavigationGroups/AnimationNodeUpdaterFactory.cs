/*
 * Builds AnimationNodeUpdater instances that pair new property and associated-object copiers with
 * the one action parser supplied at construction.
 */
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AnimationNodeUpdaterFactory
	{
		private readonly SystemObjectActionParser objectActionParser;

		public AnimationNodeUpdaterFactory(SystemObjectActionParser objectActionParser)
		{
			this.objectActionParser = objectActionParser;
		}

		public AnimationNodeUpdater GetAnimationNodeUpdater()
		{
			// Each call creates new copiers, while the parser instance is shared by every updater
			// this factory produces.
			return new AnimationNodeUpdater(new AnimationNodePropertiesCopier(), new AssociatedObjectCopier(), objectActionParser);
		}
	}
}
