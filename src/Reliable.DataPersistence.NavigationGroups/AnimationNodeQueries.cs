/*
 * Reads animation node settings for one navigation group from the database on background threads.
 * It returns them as configuration objects, or as a map from system id to a set of mnemonics. Each
 * query opens its own context from the provider inside Task.Run and disposes it when done. Any
 * exception is logged if a logger exists and becomes a null result, so callers must handle null as
 * well as empty results.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Reliable.BusinessDomains.NavigationGroups;
using Reliable.BusinessDomains.NavigationGroups.NodeConfiguration;
using System.Threading.Tasks;
using System.Data.Linq;
using System.Threading;

namespace Reliable.DataPersistence.NavigationGroups
{
	public class AnimationNodeQueries : IAnimationNodeConfigurationProvider
	{
		private readonly INavigationGroupDatabaseContextProvider dataContext;
		private readonly IExceptionLogger exceptionLogger;

		public AnimationNodeQueries(INavigationGroupDatabaseContextProvider dataContext, IExceptionLogger exceptionLogger)
		{
			this.dataContext = dataContext;
			this.exceptionLogger = exceptionLogger;
		}

		public Task<IAnimationNodeConfiguration> GetAnimationNodeConfiguration(int groupId, long nodeId, CancellationToken token)
		{
			// The token only stops the task from starting; once the query runs it is not checked.
			return Task.Run(() =>
			{
				try
				{
					using (INavigationGroupDatabaseContext _dataContext = dataContext.GetContextForNewThread())
					{
						var attributeParser = new AttributeValueParser();

						// FirstOrDefault gives null when no node matches both ids, so "not found"
						// and "failed" look the same to callers.
						return _dataContext.AnimationNodes
						.Where(an => an.NavigationGroupNode2.Id == nodeId && an.NavigationGroupNode2.NavigationGroupId == groupId)
						.Select(an => new AnimationNodeConfiguration(attributeParser, an) as IAnimationNodeConfiguration)
						.FirstOrDefault();
					}
				}
				catch (Exception ex)
				{
					// With no logger the exception is swallowed silently.
					exceptionLogger?.Log(ex);
					return null;
				}
			}, token);
		}

		public Task<IEnumerable<IAnimationNodeConfiguration>> GetAnimationNodesOnGroupAsync(int groupId, CancellationToken token)
		{
			return Task.Run<IEnumerable<IAnimationNodeConfiguration>>(() =>
			{
				try
				{
					using (INavigationGroupDatabaseContext _dataContext = dataContext.GetContextForNewThread())
					{
						var attributeParser = new AttributeValueParser();

						// ToList runs the query inside the using block; deferred enumeration would
						// otherwise run after the context is disposed.
						return _dataContext.AnimationNodes
						.Where(an => an.NavigationGroupNode2.NavigationGroupId == groupId)
						.Select(an => new AnimationNodeConfiguration(attributeParser, an))
						.ToList();
					}
				}
				catch (Exception ex)
				{
					exceptionLogger?.Log(ex);
					return null;
				}
			}, token);
		}

		public Task<IReadOnlyDictionary<int, ISet<string>>> GetLinkedSystemObjectsForAnimationNodes(int groupId, CancellationToken token)
		{
			return Task.Run<IReadOnlyDictionary<int, ISet<string>>>(() =>
			{
				try
				{
					using (INavigationGroupDatabaseContext _dataContext = dataContext.GetContextForNewThread())
					{
						// Keeps associated objects that have both a system id and a mnemonic,
						// grouped by system id, so rows (5,"A"), (5,"A"), (7,"B") give {5:{A},
						// 7:{B}}.
						Dictionary<int, ISet<string>> result = _dataContext.AnimationNodes
						.Where(an => an.NavigationGroupNode2.NavigationGroupId == groupId)
						.Join(_dataContext.AssociatedObjects, an => an.NodeId, ao => ao.NodeId, (an, ao) => new { an, ao })
						.Where(joined => joined.ao.SystemId != null && joined.ao.Mnemonic != null)
						.GroupBy(joined => joined.ao.SystemId, joined => joined.ao)
						.ToDictionary(mnemonicGroup => mnemonicGroup.Key.Value, m => (ISet<string>)m.ToHashSet().Select(ao => ao.Mnemonic).ToHashSet());

						// The same grouping for click destinations, limited to editable ones.
						var clickDestinationsMnemonics = _dataContext.AnimationNodes
						.Where(an => an.NavigationGroupNode2.NavigationGroupId == groupId)
						.Join(_dataContext.ClickDestinations, an => an.NodeId, cd => cd.NodeId, (an, cd) => new { an, cd })
						.Where(joined => joined.cd.SystemId != null && joined.cd.Mnemonic != null && joined.cd.IsEditable == true)
						.GroupBy(joined => joined.cd.SystemId, joined => joined.cd)
						.ToDictionary(mnemonicGroup => mnemonicGroup.Key.Value, m => (ISet<string>)m.ToHashSet().Select(ao => ao.Mnemonic).ToHashSet());

						// Merges by system id: {5:{A}} plus {5:{C}, 9:{D}} gives {5:{A,C}, 9:{D}}.
						foreach (var item in clickDestinationsMnemonics)
						{
							if (result.TryGetValue(item.Key, out var mnemonics))
							{
								mnemonics.UnionWith(item.Value);
							}
							else
							{
								result.Add(item.Key, item.Value);
							}
						}

						return result;
					}
				}
				catch (Exception ex)
				{
					exceptionLogger?.Log(ex);
					return null;
				}
			}, token);
		}
	}
}
