using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring;

namespace Reliable.DataPersistence.NavigationGroups
{
	/// <summary>
	/// Handles create/update/delete requests regarding an animation node
	/// Changes made by this updater are committed to the database
	/// Also handles updating navigation group's guid as needed
	/// </summary>
	public class AnimationNodeUpdater
	{
		private readonly IAnimationNodePropertiesCopier animationNodePropertiesCopier;
		private readonly IAssociatedObjectCopier associatedObjectCopier;
		private readonly SystemObjectActionParser objectActionParser;

		/// <summary>
		/// Creates an instance of an animation node editor
		/// </summary>
		/// <param name="animationNodePropertiesCopier">Allows animation node properties to be copied for an RCWeb model</param>
		/// <param name="associatedObjectCopier">Allows associated objects to be copied between an RCWeb model and an update data container</param>
		/// <param name="objectActionParser">Needed to check if a node is a linked or associated object based on its mnemonic</param>
		public AnimationNodeUpdater(IAnimationNodePropertiesCopier animationNodePropertiesCopier,
			IAssociatedObjectCopier associatedObjectCopier, SystemObjectActionParser objectActionParser)
		{
			this.animationNodePropertiesCopier = animationNodePropertiesCopier;
			this.associatedObjectCopier = associatedObjectCopier;
			this.objectActionParser = objectActionParser;
		}

		/// <summary>
		/// Updates the navigation group's guid when a node is created
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="updatedData">A collection of properties to update, with their new values</param>
		/// <returns>The nodeId of the created node, if data is not null</returns>
		public long? Add(INavigationGroupDatabaseContext databaseContext, int groupId, IAnimationNodeUpdateData updatedData)
		{
			// Null data adds nothing, saves nothing and leaves the group's Guid unchanged.
			if (updatedData == null) return null;
			// The animation node hangs off a new base node row that carries the group id.
			NavigationGroupAnimationNode node = new NavigationGroupAnimationNode() { NavigationGroupNode2 = new NavigationGroupNode2() { NavigationGroupId = groupId } };
			if(updatedData.UpdatedProperties != null)
				animationNodePropertiesCopier.CopyNodePropertiesValues(node, updatedData.UpdatedProperties);
				
			databaseContext.AddNode(node.NavigationGroupNode2);
			
			if (updatedData.SpecialAttributes != null && updatedData.SpecialAttributes.Any())
			{
				foreach (IAnimationNodeAttribute attribute in updatedData.SpecialAttributes)
				{
					CreateAndInsertNewAnimationAttribute(databaseContext, node.NodeId, attribute);
				}
			}
			if (updatedData.LinkedObjectsMap != null && updatedData.LinkedObjectsMap.Any())
			{
				foreach (IAssociatedObjectData linkedObject in updatedData.LinkedObjectsMap)
				{
					// Items are copied as given. Unlike Update, IsEditable is not recomputed from
					// the mnemonic or keyword here.
					CreateAndInsertNewAssociatedObject(databaseContext, node.NodeId, linkedObject);
				}
			}
			if (updatedData.ClickDestinationsMap != null && updatedData.ClickDestinationsMap.Any())
			{
				foreach (IAssociatedObjectData destination in updatedData.ClickDestinationsMap)
				{
					CreateAndInsertNewClickDestination(databaseContext, node.NodeId, destination);
				}
			}
			// One save commits the node, its attributes, linked objects and click destinations
			// together with a new group Guid.
			SaveAndUpdateGroup(databaseContext, groupId);

			// NodeId is read only after the save above.
			return node.NodeId;
		}

		/// <summary>
		/// Updates the navigation group's guid if any node was deleted
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="nodeIds">Represents a collection of nodes that are to be deleted/removed from the database</param>
		public void Delete(INavigationGroupDatabaseContext databaseContext, int groupId, IEnumerable<long> nodeIds)
		{
			// The |= operator does not short-circuit, so every id is processed. Ids not found as
			// animation nodes in this group are skipped.
			bool didNodeDelete = false;
			foreach (long nodeId in nodeIds)
			{
				didNodeDelete |= DeleteNode(databaseContext, groupId, nodeId);
			}

			// Saves, and so changes the group's Guid, only when at least one node was removed.
			if (didNodeDelete)
				SaveAndUpdateGroup(databaseContext, groupId);
		}

		/// <summary>
		/// Always updates the navigation group's guid
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="nodeId"></param>
		public void RemoveAllLinkedObjects(INavigationGroupDatabaseContext databaseContext, int groupId, long nodeId)
		{
			//delete all click destinations
			IEnumerable<INavigationGroupLinkedObject> clickDestinationsToDelete = from associatedObject in databaseContext.ClickDestinations
																				  where associatedObject.NodeId == nodeId && associatedObject.NavigationGroupNode2.NavigationGroupId == groupId
																				  select associatedObject as INavigationGroupLinkedObject;
			// When the node has no click destinations this query is empty and DeleteLinkedObjects
			// removes nothing.
			DeleteLinkedObjects(databaseContext, clickDestinationsToDelete);

			//delete all linked objects
			var linkedObjectsToDelete = from associatedObject in databaseContext.AssociatedObjects
										where associatedObject.NodeId == nodeId && associatedObject.NavigationGroupNode2.NavigationGroupId == groupId
										select associatedObject as INavigationGroupLinkedObject;
			DeleteLinkedObjects(databaseContext, linkedObjectsToDelete);

			// Saves and renews the group's Guid even when nothing was deleted.
			SaveAndUpdateGroup(databaseContext, groupId);
		}

		/// <summary>
		/// Always updates the navigation group's guid
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="nodeId"></param>
		/// <param name="newAttributes">A collection of attributes that will be placed within the navigation group</param>
		public void ReplaceAttributes(INavigationGroupDatabaseContext databaseContext, int groupId, long nodeId, IList<IAnimationNodeAttribute> newAttributes)
		{
			// The old attributes are deleted and committed in their own save before any new
			// attribute is inserted, so the method makes two separate commits.
			databaseContext.DeleteAnimationAttributes(from animationAttribute in databaseContext.AnimationAttributes
									where animationAttribute.NodeId == nodeId && animationAttribute.NavigationGroupAnimationNode.NavigationGroupNode2.NavigationGroupId == groupId
									select animationAttribute);
			SaveAndUpdateGroup(databaseContext, groupId);

			// newAttributes must not be null. An empty list leaves the node with no attributes.
			foreach (IAnimationNodeAttribute attribute in newAttributes)
			{
				CreateAndInsertNewAnimationAttribute(databaseContext, nodeId, attribute);
			}

			SaveAndUpdateGroup(databaseContext, groupId);
		}

		/// <summary>
		/// Updates the navigation group's guid when the node is updated
		/// If the node does not exist, this will throw a <see cref="ChangeConflictException"/>
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="updatedData"></param>
		public void Update(INavigationGroupDatabaseContext databaseContext, int groupId, IAnimationNodeUpdateData updatedData)
		{
			// Null data changes nothing and does not save.
			if (updatedData == null) return;
			long nodeId = updatedData.NodeId;
			NavigationGroupAnimationNode node = databaseContext.AnimationNodes.Where(animationNode => animationNode.NavigationGroupNode2.Id == nodeId &&
				animationNode.NavigationGroupNode2.NavigationGroupId == groupId).FirstOrDefault();
			// A node that is missing or belongs to another group throws before anything is
			// changed.
			if (node == null) throw new ChangeConflictException("Node does not exist, therefore it cannot be updated");

			// Properties and attributes are applied only when non-empty, but click destinations
			// and linked objects are applied whenever they are non-null. An empty list there
			// deletes all existing entries.
			if (updatedData.UpdatedProperties != null && updatedData.UpdatedProperties.Any())
			{
				animationNodePropertiesCopier.CopyNodePropertiesValues(node, updatedData.UpdatedProperties);
			}

			if (updatedData.SpecialAttributes != null && updatedData.SpecialAttributes.Any())
			{
				// Attributes are merged by name and never removed here. ReplaceAttributes is the
				// one that drops them.
				UpdateAnimationAttributes(databaseContext, nodeId, updatedData.SpecialAttributes);
			}
			if (updatedData.ClickDestinationsMap != null)
			{
				UpdateClickDestinationAssociatedObjects(databaseContext, nodeId, updatedData.ClickDestinationsMap);
			}
			if (updatedData.LinkedObjectsMap != null)
			{
				UpdateLinkedAssociatedObjects(databaseContext, nodeId, updatedData.LinkedObjectsMap);
			}

			// One save commits all the changes above with a new group Guid.
			SaveAndUpdateGroup(databaseContext, groupId);
		}


		private void CreateAndInsertNewAnimationAttribute(INavigationGroupDatabaseContext databaseContext, long nodeId,
			IAnimationNodeAttribute attributeValues)
		{
			// NodeId is set directly because no association object is assigned.
			NavigationGroupAnimationAttribute newAttribute = new NavigationGroupAnimationAttribute() { NodeId = nodeId };
			UpdateAttributeValues(newAttribute, attributeValues);
			databaseContext.AddAnimationAttribute(newAttribute);
		}

		private void CreateAndInsertNewAssociatedObject(INavigationGroupDatabaseContext databaseContext, long nodeId, IAssociatedObjectData sourceData)
		{
			NavigationGroupAssociatedObject associatedObject = new NavigationGroupAssociatedObject() { NodeId = nodeId };
			associatedObjectCopier.CopyAllAssociatedObjectValues(associatedObject, sourceData);
			databaseContext.AddAssociatedObject(associatedObject);
		}

		private void CreateAndInsertNewClickDestination(INavigationGroupDatabaseContext databaseContext, long nodeId, IAssociatedObjectData sourceData)
		{
			NavigationGroupClickDestination clickDestinationAssociatedObject = new NavigationGroupClickDestination() { NodeId = nodeId };
			associatedObjectCopier.CopyAllAssociatedObjectValues(clickDestinationAssociatedObject, sourceData);
			databaseContext.AddClickDestination(clickDestinationAssociatedObject);
		}

		/// <summary>
		/// Deletes associated objects and click destinations from the database
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="objectsToDelete"></param>
		private void DeleteLinkedObjects(INavigationGroupDatabaseContext databaseContext, IEnumerable<INavigationGroupLinkedObject> objectsToDelete)
		{
			//If first object is an associated object, all objects should be associated objects
			if (objectsToDelete.FirstOrDefault() is NavigationGroupAssociatedObject)
			{
				databaseContext.DeleteAssociatedObjects(objectsToDelete.Select(ao => ao as NavigationGroupAssociatedObject).AsQueryable());
			}
			else if (objectsToDelete.FirstOrDefault() is NavigationGroupClickDestination)
			{
				// The cast uses as, which relies on every item in the collection having the same
				// type as the first.
				databaseContext.DeleteClickDestinations(objectsToDelete.Select(ao => ao as NavigationGroupClickDestination).AsQueryable());
			}
		}

		/// <summary>
		/// Deletes the node from the database, if any node has that id for the specified group
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		/// <param name="nodeId"></param>
		/// <returns>True if a node was deleted, false if there was no node to delete</returns>
		private bool DeleteNode(INavigationGroupDatabaseContext databaseContext, int groupId, long nodeId)
		{
			// Matches only nodes that have an animation row in this group, so a text node's id
			// deletes nothing. ToList makes the Any checks use one result instead of querying
			// again.
			List<NavigationGroupNode2> nodesToDelete = (from animationNode in databaseContext.AnimationNodes
														where animationNode.NavigationGroupNode2.Id == nodeId &&
														animationNode.NavigationGroupNode2.NavigationGroupId == groupId
														select animationNode.NavigationGroupNode2).ToList();

			if (nodesToDelete.Any()) databaseContext.DeleteNodes(nodesToDelete.AsQueryable());
			return nodesToDelete.Any();
		}

		/// <summary>
		/// Gets the group, updates its guid, and saves changes to the database
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="groupId"></param>
		private void SaveAndUpdateGroup(INavigationGroupDatabaseContext databaseContext, int groupId)
		{
			// groupId must name an existing group. Otherwise navGroup is null on the next line.
			NavigationGroup navGroup = (from groups in databaseContext.NavigationGroups
									 where groups.Id == groupId
									 select groups).FirstOrDefault();
			// Every save through this method writes a fresh Guid, so any node change yields a
			// group Guid different from the one read before.
			navGroup.Guid = Guid.NewGuid().ToString();
			databaseContext.SaveChanges();
		}

		/// <summary>
		/// Gets all existing animation attributes for the node and matches them by name with the updated set
		/// Updates animation attributes that were matched, and creates new ones for ones that were not found
		/// </summary>
		/// <param name="databaseContext"></param>
		/// <param name="attributes"></param>
		/// <param name="nodeId"></param>
		private void UpdateAnimationAttributes(INavigationGroupDatabaseContext databaseContext, long nodeId, IList<IAnimationNodeAttribute> attributes)
		{
			//Match names with existing attribute names
			List<NavigationGroupAnimationAttribute> nodeAttributes = (from animationAttribute in databaseContext.AnimationAttributes
																		where animationAttribute.NodeId == nodeId
																		select animationAttribute).ToList();
            // Attribute names are compared with string ==, which is ordinal and case-sensitive, so
            // "Speed" does not match "speed".
            foreach (IAnimationNodeAttribute updatedAttribute in attributes)
            {
                NavigationGroupAnimationAttribute associatedAttribute = nodeAttributes.Where(attribute => attribute.AttributeName == updatedAttribute.AttributeName).FirstOrDefault();
                if (associatedAttribute == null)
                {
                    CreateAndInsertNewAnimationAttribute(databaseContext, nodeId, updatedAttribute);
                }
                else
                {
                    UpdateAttributeValues(associatedAttribute, updatedAttribute);
                }
            }
		}

		private void UpdateAttributeValues(NavigationGroupAnimationAttribute animationAttribute, IAnimationNodeAttribute attributeValues)
		{
			// On a matched row this writes back the same name.
			animationAttribute.AttributeName = attributeValues.AttributeName;
			animationAttribute.DataType = attributeValues.DataType;
			animationAttribute.Value = attributeValues.Value;
		}

		private void UpdateClickDestinationAssociatedObjects(INavigationGroupDatabaseContext databaseContext, long nodeId, IList<IAssociatedObjectData> updatedClickDestinationCollection)
		{
			var existingObjectCollection = from associatedObject in databaseContext.ClickDestinations
									 where associatedObject.NodeId == nodeId
									 select associatedObject as INavigationGroupLinkedObject;
			foreach(IAssociatedObjectData destination in UpdateExistingAssociatedObjects(databaseContext, existingObjectCollection, updatedClickDestinationCollection))
            {
				CreateAndInsertNewClickDestination(databaseContext, nodeId, destination);
            }
		}

		/// <summary>
		/// Pairs existing rows with incoming items by AssociationIndex. Matched rows are
		/// overwritten, unmatched rows are deleted, and unmatched incoming items are returned for
		/// insertion. For example, existing 0,1,2 and incoming 0,2,3: rows 0 and 2 are updated, row
		/// 1 is deleted and item 3 is returned.
		/// </summary>
		private IEnumerable<IAssociatedObjectData> UpdateExistingAssociatedObjects(INavigationGroupDatabaseContext databaseContext, IEnumerable<INavigationGroupLinkedObject> existingObjectCollection, IList<IAssociatedObjectData> updatedObjectCollection)
		{
			//Collects existing objects with no updated counterpart, to be deleted eventually
			List<INavigationGroupLinkedObject> objectsToDelete = new List<INavigationGroupLinkedObject>();

			//Drop null entries and mark which updated associated objects are not for navigation (those are the ones that can be edited);
			//  objects with a keyword are not editable either
			updatedObjectCollection = updatedObjectCollection.Where(ao =>
			{
				if (ao != null)
				{
					// Writes IsEditable on the caller's own objects, replacing whatever value they
					// carried. A non-empty Keyword always forces false.
					ao.IsEditable = !objectActionParser.IsObjectForNavigation(ao.Mnemonic);
					if (!string.IsNullOrEmpty(ao.Keyword)) ao.IsEditable = false;
					return true;
				}
				return false;
			}).ToList();
			
			foreach(INavigationGroupLinkedObject existingObject in existingObjectCollection)
            {
                // If two incoming items share an index, only the first is matched. The second
                // stays in the list and is inserted as a new row.
                IAssociatedObjectData associatedObjectData = updatedObjectCollection.Where(ao => ao.AssociationIndex == existingObject.AssociationIndex).FirstOrDefault();
                if(associatedObjectData != null)
                {
					associatedObjectCopier.CopyAllAssociatedObjectValues(existingObject, associatedObjectData);
					// Removing the matched item ensures it updates at most one row and is not
					// returned for insertion.
					updatedObjectCollection.Remove(associatedObjectData);
                }
                else
                {
					objectsToDelete.Add(existingObject);
                }

			}
			// Nothing is saved here. The caller's final save commits the deletions and inserts.
			DeleteLinkedObjects(databaseContext, objectsToDelete);
			return updatedObjectCollection;
		}

		private void UpdateLinkedAssociatedObjects(INavigationGroupDatabaseContext databaseContext, long nodeId, IList<IAssociatedObjectData> updatedObjectCollection)
		{
			// Not filtered by group. Update has already checked that the node belongs to groupId.
			var existingObjectCollection = from associatedObject in databaseContext.AssociatedObjects
											where associatedObject.NodeId == nodeId
											select associatedObject as INavigationGroupLinkedObject;
			foreach (IAssociatedObjectData destination in UpdateExistingAssociatedObjects(databaseContext, existingObjectCollection, updatedObjectCollection))
			{
				CreateAndInsertNewAssociatedObject(databaseContext, nodeId, destination);
			}
		}
	}
}
