/*
 * Maps a navigation-group associated-object record onto an AssociatedObjectData by copying its
 * fields one to one.
 */
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AssociatedObjectBuilder
	{
		public IAssociatedObjectData BuildAssociatedObject(NavigationGroupAssociatedObject objectConfig)
		{
			IAssociatedObjectData newAssociatedObject = null;
			// A null config returns null, not an empty object, so callers must check the result.
			if (objectConfig != null)
			{
				// IsEditable uses "== true", so any value other than true becomes false.
				newAssociatedObject = new AssociatedObjectData
				{
					AssociationIndex = objectConfig.AssociationIndex,
					IsEditable = objectConfig.IsEditable == true,
					Keyword = objectConfig.Keyword,
					Mnemonic = objectConfig.Mnemonic,
					Name = objectConfig.Name,
					SystemId = objectConfig.SystemId,
					Url = objectConfig.Url
				};
			}

			return newAssociatedObject;
		}
	}
}
