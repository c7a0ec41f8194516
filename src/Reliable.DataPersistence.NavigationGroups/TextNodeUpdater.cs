/*
 * Adds, updates and deletes the text nodes of one navigation group through an
 * INavigationGroupDatabaseContext, while three injected copiers do the field-by-field copying of
 * node properties, fonts and links. A node's font is a separate row referenced by FontId, and its
 * primary link is an associated object keyed by node id. Every completed add or update, and any
 * delete that removed rows, ends by giving the group a new Guid string and saving. That way any
 * change to the group's nodes is also marked on the group row.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using Reliable.DataPersistence.NavigationGroups.Internal.DataTransferring;

namespace Reliable.DataPersistence.NavigationGroups
{
    public class TextNodeUpdater
    {
        private readonly IAssociatedObjectCopier associatedObjectCopier;
        private readonly IFontCopier fontCopier;
        private readonly ITextNodePropertiesCopier textNodePropertiesCopier;

        public TextNodeUpdater(ITextNodePropertiesCopier textNodePropertiesCopier, IAssociatedObjectCopier associatedObjectCopier, IFontCopier fontCopier)
        {
            this.textNodePropertiesCopier = textNodePropertiesCopier;
            this.associatedObjectCopier = associatedObjectCopier;
            this.fontCopier = fontCopier;
        }

        /// <summary>
        /// Returns null when updatedData is null, otherwise the new node's id. The defaults set
        /// here (label display, units shown, user-modifiable) hold unless the property copier
        /// overwrites them.
        /// </summary>
        public long? Add(INavigationGroupDatabaseContext databaseContext, int groupId, ITextNodeUpdate updatedData)
        {
            if (updatedData == null)
            {
                return null;
            }
            NavigationGroupTextNode textNode = new NavigationGroupTextNode
                                               {
                                                   DisplayAsType = (byte) DisplayLocation.NodeLabel,
                                                   ShowUnits = true,
                                                   ModifiableByEndUser = true,
                                                   NavigationGroupNode2 = new NavigationGroupNode2 { NavigationGroupId = groupId }
                                               };
            if (updatedData.UpdatedProperties != null)
            {
                textNodePropertiesCopier.CopyNodePropertiesValues(textNode, updatedData.UpdatedProperties);
            }
            // The node is added before its font and link. The link below is keyed by
            // textNode.NodeId and is written in the single SaveChanges at the end.
            databaseContext.AddNode(textNode.NavigationGroupNode2);
            // A null result means no font row was stored, so FontId is left unset.
            var newFontConfig = CreateAndInsertNewFont(databaseContext, updatedData.UpdatedNodeFont);
            if (newFontConfig != null)
            {
                textNode.FontId = newFontConfig.Id;
            }
            if (updatedData.PrimaryLink != null)
            {
                CreateAndInsertNewAssociatedObject(databaseContext, textNode.NodeId, updatedData.PrimaryLink);
            }
            UpdateGuid(databaseContext, groupId);
            databaseContext.SaveChanges();
            return textNode.NodeId;
        }

        /// <summary>
        /// Ids that match no text node in this group are skipped. If nothing was removed, including
        /// when nodeIds is empty, neither the Guid nor the database is touched.
        /// </summary>
        public void Delete(INavigationGroupDatabaseContext databaseContext, int groupId, IEnumerable<long> nodeIds)
        {
            var gotDeleted = false;
            foreach (var nodeId in nodeIds)
            {
                // The non-short-circuit |= makes DeleteNode run for every id, even after an
                // earlier one returned true.
                gotDeleted |= DeleteNode(databaseContext, groupId, nodeId);
            }
            if (gotDeleted)
            {
                UpdateGuid(databaseContext, groupId);
                databaseContext.SaveChanges();
            }
        }

        /// <summary>
        /// The node must belong to groupId, or ChangeConflictException is thrown. Each supplied
        /// section (properties, font, link) is saved as it is applied, so a failure in a later
        /// section leaves the earlier ones already saved.
        /// </summary>
        public void Update(INavigationGroupDatabaseContext databaseContext, int groupId, ITextNodeUpdate updatedData)
        {
            if (updatedData == null)
            {
                return;
            }

            var nodeToBeUpdated = databaseContext.TextNodes.Where(tn => tn.NavigationGroupNode2.Id == updatedData.NodeId && tn.NavigationGroupNode2.NavigationGroupId == groupId).FirstOrDefault();
            if (nodeToBeUpdated == null)
            {
                throw new ChangeConflictException("Node does not exist, therefore it cannot be updated");
            }

            if (updatedData.UpdatedProperties != null)
            {
                textNodePropertiesCopier.CopyNodePropertiesValues(nodeToBeUpdated, updatedData.UpdatedProperties);
                databaseContext.SaveChanges();
            }

            if (updatedData.UpdatedNodeFont != null)
            {
                // An existing font row is edited in place. Without one, a new row is created, and
                // if the new font has no positive size, family or colour, the node's font stays
                // null.
                var fontConfig = nodeToBeUpdated.NavigationGroupFont;
                if (fontConfig != null)
                {
                    fontCopier.CopyFontsValues(fontConfig, updatedData.UpdatedNodeFont);
                    databaseContext.SaveChanges();
                }
                else
                {
                    nodeToBeUpdated.NavigationGroupFont = CreateAndInsertNewFont(databaseContext, updatedData.UpdatedNodeFont);
                }
            }

            if (updatedData.PrimaryLink != null)
            {
                // Only when a primary link is supplied: every other associated object of the node
                // is deleted, then the primary link is either updated or created. A null
                // PrimaryLink leaves all links as they are.
                databaseContext.DeleteAssociatedObjects(
                    databaseContext.AssociatedObjects.Where(
                        ao => ao.NodeId == updatedData.NodeId && ao.AssociationIndex != (int) AssociatedObjectType.PrimaryLink));
                var existingObject =
                    databaseContext.AssociatedObjects.Where(ao => ao.NodeId == updatedData.NodeId && ao.AssociationIndex == (int) AssociatedObjectType.PrimaryLink)
                                   .FirstOrDefault();
                if (existingObject == null)
                {
                    CreateAndInsertNewAssociatedObject(databaseContext, updatedData.NodeId, updatedData.PrimaryLink);
                }
                else
                {
                    associatedObjectCopier.CopyLinkedObjectValues(existingObject, updatedData.PrimaryLink);
                    databaseContext.SaveChanges();
                }
            }
            UpdateGuid(databaseContext, groupId);
            databaseContext.SaveChanges();
        }

        private void CreateAndInsertNewAssociatedObject(INavigationGroupDatabaseContext databaseContext, long nodeId, IAssociatedObjectData sourceData)
        {
            // The index is always PrimaryLink. The row is only added to the context, and saving is
            // left to the caller.
            var dataToBeInserted = new NavigationGroupAssociatedObject { NodeId = nodeId, AssociationIndex = (int)AssociatedObjectType.PrimaryLink };
            associatedObjectCopier.CopyLinkedObjectValues(dataToBeInserted, sourceData);
            databaseContext.AddAssociatedObject(dataToBeInserted);

        }

        /// <summary>
        /// Returns null when sourceFont is null or holds nothing worth storing. For example, Size
        /// 0, Family "" and Colour null give null, and no row is added. Otherwise the row is added
        /// but not saved.
        /// </summary>
        private NavigationGroupFont CreateAndInsertNewFont(INavigationGroupDatabaseContext databaseContext, INodeFont sourceFont)
        {
            NavigationGroupFont fontInserted = null;
            if (sourceFont != null)
            {
                fontInserted = new NavigationGroupFont();
                fontCopier.CopyFontsValues(fontInserted, sourceFont);
                if (ShouldPersistFontConfig(fontInserted))
                {
                    databaseContext.AddFont(fontInserted);
                }
                else
                {
                    fontInserted = null;
                }
            }
            return fontInserted;
        }

        /// <summary>
        /// Finds the node and, through a join on FontId, its font row. Both lists are read before
        /// anything is deleted. Returns true if either a node or a font was removed.
        /// </summary>
        private bool DeleteNode(INavigationGroupDatabaseContext databaseContext, int groupId, long nodeId)
        {
            var deleted = false;
            var nodesToBeDeleted =
                databaseContext.TextNodes.Where(tn => tn.NavigationGroupNode2.Id == nodeId && tn.NavigationGroupNode2.NavigationGroupId == groupId)
                               .Select(tn => tn.NavigationGroupNode2)
                               .ToList();
            var fontsToBeDeleted =
                databaseContext.TextNodes.Where(tn => tn.NavigationGroupNode2.Id == nodeId && tn.NavigationGroupNode2.NavigationGroupId == groupId)
                               .Join(databaseContext.Fonts, tn => tn.FontId, font => font.Id, (tn, font) => font)
                               .ToList();
            if (nodesToBeDeleted.Any())
            {
                deleted = true;
                databaseContext.DeleteNodes(nodesToBeDeleted.AsQueryable());
            }
            if (fontsToBeDeleted.Any())
            {
                deleted = true;
                databaseContext.DeleteFonts(fontsToBeDeleted.AsQueryable());
            }
            return deleted;
        }

        private bool ShouldPersistFontConfig(NavigationGroupFont newFontConfig)
        {
            // Any one condition is enough. For example, Size 12 with an empty Family and Colour is
            // persisted, while Size 0 or null counts only if a family or colour is set.
            if ((newFontConfig.Size.HasValue && newFontConfig.Size.Value > 0) || !string.IsNullOrEmpty(newFontConfig.Family) || !string.IsNullOrEmpty(newFontConfig.Colour))
            {
                return true;
            }
            return false;
        }

        private void UpdateGuid(INavigationGroupDatabaseContext databaseContext, int groupId)
        {
            // The group must exist: FirstOrDefault returns null otherwise, and setting Guid then
            // throws NullReferenceException. The new value is only saved by the caller's
            // SaveChanges.
            databaseContext.NavigationGroups.Where(groups => groups.Id == groupId).FirstOrDefault().Guid = Guid.NewGuid().ToString();
        }
    }
}
