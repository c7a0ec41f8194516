/*
 * Builds a read-only snapshot of one animation node from its database row. Scalar fields are
 * copied as they are, and associated objects and click destinations become lists of
 * AssociatedObjectData. Map locations are split on semicolons. Attribute rows become both a parsed
 * name-to-value dictionary and a raw attribute list. The constructor does all the work, and
 * GetAttributes returns the list that GetSpecialAttributes filled during construction.
 */
using RCWebViewDBLibrary.Models;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AnimationNodeConfiguration : IAnimationNodeConfiguration
	{
		private readonly AttributeValueParser attributeParser;
		/// <summary>
		/// Filled only as a side effect of GetSpecialAttributes inside the constructor;
		/// GetAttributes hands out this same list rather than a copy.
		/// </summary>
		private IList<IAnimationNodeAttribute> attributeCollection;

		public AnimationNodeConfiguration(AttributeValueParser attributeParser, NavigationGroupAnimationNode sourceNode)
		{
			// Must be assigned before GetSpecialAttributes runs below, because that method calls
			// the parser once per attribute row.
			this.attributeParser = attributeParser;

			NodeId = sourceNode.NodeId;
			ConfigVersionId = sourceNode.ConfigVersionId;
			AnimationName = sourceNode.AnimationName;
			AspectLocked = sourceNode.MaintainAspectRatio;
			PositioningTop = sourceNode.PositioningTop;
			PositioningLeft = sourceNode.PositioningLeft;
			Width = sourceNode.Width;
			Height = sourceNode.Height;
			// DisplayIndex and both object maps come from the related NavigationGroupNode2 row,
			// not from the animation node row itself.
			DisplayIndex = sourceNode.NavigationGroupNode2.DisplayIndex;
			LinkedObjectsMap = GetLinkedObjects(sourceNode.NavigationGroupNode2.NavigationGroupAssociatedObjects);
			ClickDestinationsMap = GetClickDestinations(sourceNode.NavigationGroupNode2.NavigationGroupClickDestinations);
			// Besides building the dictionary, this call creates and fills attributeCollection.
			AnimationAttributes = GetSpecialAttributes(sourceNode.NavigationGroupAnimationAttributes);
			MapLocations = GetMapLocations(sourceNode.MapLocations);
		}

		public IDictionary<string, object> AnimationAttributes { get; }
		public string AnimationName { get; }
		public bool AspectLocked { get; }
		public ICollection<IAssociatedObjectData> ClickDestinationsMap { get; }
		public string ConfigVersionId { get; }
		public int? DisplayIndex { get; }
		public float Height { get; }
		public ICollection<IAssociatedObjectData> LinkedObjectsMap { get; }
		public ICollection<string> MapLocations { get; }
		public long NodeId { get; }
		public float PositioningLeft { get; }
		public float PositioningTop { get; }
		public float Width { get; }

		public IList<IAnimationNodeAttribute> GetAttributes()
		{
			return attributeCollection;
		}

		private List<IAssociatedObjectData> GetClickDestinations(EntitySet<NavigationGroupClickDestination> destinations)
		{
			List<IAssociatedObjectData> newMap = new List<IAssociatedObjectData>();

			// A null or empty set returns an empty list, so callers never receive null.
			if (destinations != null && destinations.Any())
			{
				foreach (NavigationGroupClickDestination ao in destinations)
				{
					// Comparing IsEditable with true treats any other value, including null, as
					// false.
					newMap.Add(new AssociatedObjectData
					{
						AssociationIndex = ao.AssociationIndex,
						Keyword = ao.Keyword,
						IsEditable = ao.IsEditable == true,
						Mnemonic = ao.Mnemonic,
						Name = ao.Name,
						SystemId = ao.SystemId,
						Url = ao.Url
					});
				}
			}

			return newMap;
		}

		/// <summary>
		/// Builds the same AssociatedObjectData shape as GetClickDestinations, field for field,
		/// from the associated-object rows.
		/// </summary>
		private List<IAssociatedObjectData> GetLinkedObjects(EntitySet<NavigationGroupAssociatedObject> associatedObjects)
		{
			List<IAssociatedObjectData> newMap = new List<IAssociatedObjectData>();

			if (associatedObjects != null && associatedObjects.Any())
			{
				foreach (NavigationGroupAssociatedObject ao in associatedObjects)
				{
					newMap.Add(new AssociatedObjectData
					{
						AssociationIndex = ao.AssociationIndex,
						Keyword = ao.Keyword,
						IsEditable = ao.IsEditable == true,
						Mnemonic = ao.Mnemonic,
						Name = ao.Name,
						SystemId = ao.SystemId,
						Url = ao.Url
					});
				}
			}

			return newMap;
		}

		private ICollection<string> GetMapLocations(string mapLocations)
		{
			if (string.IsNullOrEmpty(mapLocations))
			{
				// Null or empty input gives an empty array rather than an array holding one empty
				// string.
				return new string[] { };
			}

			// Empty segments are kept and nothing is trimmed, so "a;b;;c" gives four entries: "a",
			// "b", "" and "c".
			return mapLocations.Split(';');
		}

		private IDictionary<string, object> GetSpecialAttributes(EntitySet<NavigationGroupAnimationAttribute> configuredAttributes)
		{
			// Created before the empty check, so GetAttributes returns an empty list rather than
			// null when no attributes are configured.
			attributeCollection = new List<IAnimationNodeAttribute>();
			var dictionary = new Dictionary<string, object>();

			if (configuredAttributes == null || !configuredAttributes.Any())
			{
				return dictionary;
			}

			foreach (NavigationGroupAnimationAttribute attribute in configuredAttributes)
			{
				attributeCollection.Add(new AnimationNodeAttribute
				{
					AttributeName = attribute.AttributeName,
					DataType = attribute.DataType,
					Value = attribute.Value
				});

				// Indexer assignment means a repeated AttributeName overwrites the earlier parsed
				// value, while attributeCollection keeps every row.
				dictionary[attribute.AttributeName] = attributeParser.ParseAttributeValue(attribute);
			}

			return dictionary;
		}
	}
}
