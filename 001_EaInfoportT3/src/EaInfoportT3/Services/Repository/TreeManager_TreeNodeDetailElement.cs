/*
 * Builds the view model for one detail tab of a repository node. The tab name in keyEnum is mapped
 * to a DetailProperty, and the node is fetched with GetDetail. The node's leaf collection for that
 * property is then flattened into per-leaf dictionaries of property name to string on a
 * RepoDetailElement or RepoDetailAttribute. When no node is found, the key is read as a connector
 * ID and that connector's tagged values are loaded directly from the repository store. Both paths
 * attach detail and property bundles from _infoportManager for the given user, and both block
 * synchronously on the asynchronous store and conversion calls.
 */
using System;
using System.Collections.Immutable;
using System.Security.Claims;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace EaInfoportT3.Services.Repository
{
	public partial class TreeManager
	{
		public ElementPropertyViewModel<Key> Detail_Leaf<KeyEnum, Key>(
			int repo,
			KeyEnum keyEnum,
			Key key,
			ApplicationUser user,
		    System.Security.Claims.ClaimsPrincipal User,
			bool Element = false)
			where KeyEnum : System.Enum
		{
			// The mapping is by member name, so keyEnum must name a member that also exists in
			// DetailProperty. For example, a keyEnum value Attributes becomes
			// DetailProperty.Attributes; a name with no match makes Enum.Parse throw
			// ArgumentException.
			var detailProperty = (DetailProperty)System.Enum.Parse(typeof(DetailProperty), keyEnum.ToString());
			// A null result sends control to the connector fallback below, which ignores
			// detailProperty entirely.
			var node = GetDetail(repo, key, detailProperty, true, Element);

			if (node == null)
			{
				// The store is resolved per repository, so the fallback reads from the same repo
				// the caller asked about.
				var eaStore = _eaStoreFactory.Resolve(repo);

				// Only a string key can carry an ID: "42" becomes 42, any non-string key becomes
				// 0, and a non-numeric string makes int.Parse throw FormatException.
				var connector = new RepoConnector(null)
				{
					ID = key is string stringKey ? int.Parse(stringKey) : 0
				};
				// Result blocks the calling thread until loading completes, and any failure
				// surfaces wrapped in an AggregateException.
				var connectorTaggedValues = eaStore.LoadConnectorTaggedValuesListAsync(connector.ID, connector).Result;
				// Wait makes the conversion finish before connectorTaggedValues is read for the
				// view model below.
				ConverTgvAsync(repo, connectorTaggedValues).Wait();

				// Without a node there is no type or stereotype, so the bundles are requested with
				// the fixed type "Attribute" and an empty stereotype. Null tagged-value properties
				// become empty strings, and the Select stays lazy until the view enumerates it.
				var elementPropertyViewModel = new ElementPropertyViewModel<Key>
				{
					Detail = new RepoDetailElement<Key>(key)
					{
						TaggedValues = connectorTaggedValues.Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
					},
					RepoDetailBundle = _infoportManager.GetDetailBundlesWithItemsByUser(user, DetailKind.Element, "Attribute", ""),
					RepoPropertyBundle = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, DetailKind.Element, "Attribute", "")
				};

				return elementPropertyViewModel;
			}

			// Outside the fallback, bundles are chosen by the found node's own Type and Stereotype
			// rather than by the requested tab.
			var detailBundle = _infoportManager.GetDetailBundlesWithItemsByUser(user, DetailKind.Element, node.Type, node.Stereotype);
			var propertyBundle = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, DetailKind.Element, node.Type, node.Stereotype);
			var detailElementModel = new ElementPropertyViewModel<Key>();
			// Each case casts node to IRepoTreeNodeContainsLeafs and reads the leaves stored under
			// detailProperty, so the node must carry that collection. Null property values become
			// empty strings. A DetailProperty with no case leaves Detail unset, although the
			// bundles are still attached after the switch.
			switch (detailProperty)
			{
				case DetailProperty.Attributes:
					detailElementModel.Detail = new RepoDetailElement<Key>(key)
					{
						Attributes = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
					};
                    break;
                case DetailProperty.Operations:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Operations = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Connectors:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Connectors = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Scenarios:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Scenarios = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Constraints:
                    // Constraints are the only tab whose model depends on the node's kind. An
                    // attribute branch gets a RepoDetailAttribute; every other node gets a
                    // RepoDetailElement with the same projection.
                    if (node is RepoTreeBranchAttribute)
                    {
                        detailElementModel.Detail = new RepoDetailAttribute<Key>(key)
                        {
                            Constraints = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                        };  
                    }
                    else
                    {
                        detailElementModel.Detail = new RepoDetailElement<Key>(key)
                        {
                            Constraints = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                        };    
                    }
                    break;
                // ConnectorsDiagram reads its own leaf collection but fills the Connectors
                // property, so the view shows it the same way as the Connectors tab.
                case DetailProperty.ConnectorsDiagram:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Connectors = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Files:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Files = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
					};
                    break;
                // Here the values are cast to object, so Risks takes dictionaries of string to
                // object; the stored values are still strings.
                case DetailProperty.Risks:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Risks = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => (object)(y.Value?.ToString() ?? string.Empty)))
                    };
                    break;
                case DetailProperty.Efforts:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Efforts = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.TaggedValues:
                {
                    // The leaves are materialized into a list so that the conversion and the
                    // projection below work on the same item instances.
                    var node1 = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x).ToList();
                    // Wait blocks until conversion completes; otherwise the projection could read
                    // tagged values before they are converted.
                    ConverTgvAsync(repo, node1).Wait();
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        TaggedValues = node1.Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                }
                case DetailProperty.Resources:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Resources = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Requirements:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Requirements = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Issues:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
					{
						Issues = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
					};
					break;
                // Like Risks, Tests takes string-to-object dictionaries, so the values are boxed.
                case DetailProperty.Tests:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
						Tests = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => (object)(y.Value?.ToString() ?? string.Empty)))
					};
					break;
                case DetailProperty.Metrics:
                    detailElementModel.Detail = new RepoDetailElement<Key>(key)
                    {
                        Metrics = (node as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
            }

            // The bundles are set after the switch, so every path that reaches here returns them,
            // even when no case matched and Detail is null.
            detailElementModel.RepoDetailBundle = detailBundle;
            detailElementModel.RepoPropertyBundle = propertyBundle;

            return detailElementModel;
        }
    }
}
