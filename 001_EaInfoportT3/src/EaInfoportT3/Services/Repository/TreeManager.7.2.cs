/*
 * Builds the view model for one detail section (attributes, operations, tagged values and so on)
 * of a repository tree node. Detail_Leaf maps the caller's enum value to a DetailProperty by name
 * and asks GetDetail for the node with its leaf collections loaded. It then copies the requested
 * leaf list into the matching property of the detail as string dictionaries. When no node is
 * found, the key is read as a connector id and only that connector's tagged values are loaded
 * straight from the repository store. Both paths attach the user's detail and property bundles,
 * and every async store call is blocked on synchronously.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Caching.Memory;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using System.Linq;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// KeyEnum must have member names that also exist in DetailProperty, because the mapping
        /// goes through the name and not the numeric value.
        /// </summary>
        public ElementPropertyViewModel<Key> Detail_Leaf<KeyEnum, Key>(int repo, KeyEnum keyEnum, Key key, ApplicationUser user, System.Security.Claims.ClaimsPrincipal User, bool Element = false)
            where KeyEnum : System.Enum
        {
            // A KeyEnum value named Files becomes DetailProperty.Files; a name that DetailProperty
            // lacks makes Enum.Parse throw an ArgumentException.
            var detailProperty = (DetailProperty)System.Enum.Parse(typeof(DetailProperty), keyEnum.ToString());
            // leafs: true asks for the node with its leaf collections, which every switch case
            // below indexes by detailProperty.
            var x = this.GetDetail(repo, key, detailProperty, leafs: true, element: Element);
            // A null result sends the call down the connector path, which ignores detailProperty
            // and returns tagged values only.
            if (x == null)
            {
                var viewModel = new ElementPropertyViewModel<Key>();
                var _context = _eaStoreFactory.Resolve(repo);
                // Only a string key is parsed, and a non-numeric string makes int.Parse throw a
                // FormatException; any non-string key gives connector ID 0.
                var connector = new RepoConnector(null)
                {
                    ID = key is string @string ? int.Parse(@string) : 0
                };
                // load only the tagged values
                var operations = _context.LoadConnectorTaggedValuesListAsync(connector.ID, connector).Result;

                // Wait makes the conversion finish before the projection below reads Properties,
                // and a failure surfaces as an AggregateException.
                ConverTgvAsync(repo, operations).Wait();
                // Each tagged value becomes one dictionary with null values turned into empty
                // strings; Select is lazy, so this projection runs only when TaggedValues is
                // enumerated.
                viewModel.Detail = new RepoDetailElement<Key>(key)
                {
                    TaggedValues = operations.Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                };
                // With no node to read a type from, the bundles are looked up with the fixed type
                // "Attribute" and an empty stereotype.
                viewModel.RepoDetailBundle = _infoportManager.GetDetailBundlesWithItemsByUser(user, Calvovia.Models.Infoport.DetailKind.Element, "Attribute", "");
                viewModel.RepoPropertyBundle = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, Calvovia.Models.Infoport.DetailKind.Element, "Attribute", "");
                return viewModel;
            }
            // Bundles are chosen by the found node's Type and Stereotype, so different element
            // kinds can show different bundle sets.
            var detailBundles = _infoportManager.GetDetailBundlesWithItemsByUser(user, Calvovia.Models.Infoport.DetailKind.Element, x.Type, x.Stereotype);
            var propertyBundles = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, Calvovia.Models.Infoport.DetailKind.Element, x.Type, x.Stereotype);
            var vm = new ElementPropertyViewModel<Key>();
            // Each case fills only the collection that matches detailProperty; default leaves
            // vm.Detail as the view model's constructor left it.
            switch (detailProperty)
            {
                case DetailProperty.Attributes:
                    // This case and those below need the node to implement
                    // IRepoTreeNodeContainsLeafs and to hold a leaf list under this property.
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Attributes = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Operations:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Operations = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Connectors:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Connectors = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Scenarios:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Scenarios = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Constraints:
                    // Constraints on an attribute branch go into a RepoDetailAttribute, and on any
                    // other node into a RepoDetailElement.
                    if (x is RepoTreeBranchAttribute branch)
                    {
                        vm.Detail = new RepoDetailAttribute<Key>(key)
                        {
                            Constraints = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                        };
                    }
                    else
                    {
                        vm.Detail = new RepoDetailElement<Key>(key)
                        {
                            Constraints = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                        };
                    }
                    break;
                // Diagram connectors fill the same Connectors property as
                // DetailProperty.Connectors, so the view cannot tell the two apart.
                case DetailProperty.ConnectorsDiagram:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Connectors = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Files:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Files = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Risks:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Risks = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Efforts:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Efforts = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.TaggedValues:
                    {
                        // ToList materializes the leaves, so the conversion and the projection
                        // below both work on the same concrete objects.
                        var operations = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x).ToList();

                        // The conversion must complete before TaggedValues is projected, just as
                        // on the connector path.
                        this.ConverTgvAsync(repo, operations).Wait();
                        vm.Detail = new RepoDetailElement<Key>(key)
                        {
                            TaggedValues = operations.Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                        };
                    }
                    break;
                case DetailProperty.Resources:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Resources = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Requirements:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Requirements = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Issues:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Issues = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Tests:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Tests = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                case DetailProperty.Metrics:
                    vm.Detail = new RepoDetailElement<Key>(key)
                    {
                        Metrics = (x as IRepoTreeNodeContainsLeafs).Leafs[detailProperty].Select(x => x.Properties.ToDictionary(y => y.Key, y => y.Value?.ToString() ?? string.Empty))
                    };
                    break;
                default:
                    break;
            }
            // The bundles are assigned after the switch, so every case, including default, returns
            // them.
            vm.RepoDetailBundle = detailBundles;
            vm.RepoPropertyBundle = propertyBundles;
            return vm;
        }
    }
}
