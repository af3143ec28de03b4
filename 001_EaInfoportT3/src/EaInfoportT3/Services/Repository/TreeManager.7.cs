/*
 * Turns a repository's branch tree into TreeViewNodeJson nodes for a limited depth, with per-node
 * rights. RecurseTreeItem visits a parent's diagrams, packages, elements, attributes and
 * operations in that order and recurses into packages and elements. Diagrams, packages and
 * elements are filtered by the claims that _infoportManager.GetPackageClaims returns for their
 * path from PathNode. Create and delete flags travel down the recursion, each combined with the
 * node's lock from GetLock. The rest of the file finds children by name, ranks elements through a
 * comparer and fetches the default diagram from the store for a repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels7;
using Calvovia.Infoport.Forest.EnterpriseArchitect;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Names are compared after each "\r\n" is replaced by a space, so a stored name
        /// "Order\r\nLine" matches the search "Order Line". Matches from every child collection are
        /// merged with Union, which drops repeats under the branch type's equality. In the package
        /// case a null Attributes or Operations collection counts as empty.
        /// </summary>
        private static List<RepoTreeBranch> FindChildsByEaName(RepoTreeBranch branch, string name)
        {
            List<RepoTreeBranch> listResult;
            switch (branch)
            {
                case RepoTreeBranchPackage package:
                    listResult = package.Packages.ToList().Where(p => p.Name.Replace("\r\n", " ") == name).ToList()
                        .Union(package.Diagrams.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                        .Union(package.Elements.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                        .Union(package.Attributes == null ? new List<RepoTreeBranch>() : package.Attributes.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                        .Union(package.Operations == null ? new List<RepoTreeBranch>() : package.Operations.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList()).ToList();
                    break;
                // Elements hold no packages, so only diagrams, nested elements, attributes and
                // operations are searched.
                case RepoTreeBranchElement element:
                    listResult = element.Diagrams.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList()
                        .Union(element.Elements.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                        .Union(element.Attributes.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                        .Union(element.Operations.ToList().Where(d => d.Name.Replace("\r\n", " ") == name).ToList()).ToList();
                    break;
                // Any other branch kind, such as a diagram, has no searchable children and yields
                // an empty list.
                default:
                    listResult = new List<RepoTreeBranch>();
                    break;
            }
            return listResult;
        }

        /// <summary>
        /// The deep argument counts the levels still to expand, and deep 0 returns an empty list.
        /// For example, deep 2 on a root package gives its child packages one more level (deep 1),
        /// and their own children get empty lists. The User principal is only passed on to the
        /// recursive calls.
        /// </summary>
        private List<TreeViewNodeJson> RecurseTreeItem(int repo, RepoTreeBranch parent, int deep, ApplicationUser user, System.Security.Claims.ClaimsPrincipal User, bool creatable, bool deletable, bool reviewable, bool owner, bool baseline)
        {
            var list = new List<TreeViewNodeJson>();
            if (deep > 0)
            {
                // Diagram
                var diagrams =
                    parent is IRepoTreeBranchContainsDiagrams diagramT
                        ? diagramT.Diagrams ?? Enumerable.Empty<RepoTreeBranchDiagram>()
                        : Enumerable.Empty<RepoTreeBranchDiagram>();
                // Each diagram's path, plus the diagram itself, is checked. The diagram is skipped
                // when its claims mark it hidden or when c is false.
                foreach (var diagram in diagrams.ToList())
                {
                    var l = PathNode(repo, diagram, "", true);
                    l.Add(diagram);
                    // Of the returned tuple, only c and hidden are read here, as gates for
                    // including the diagram.
                    var (c, u, d, r, o, b, hidden) = _infoportManager.GetPackageClaims(l, user, this);
                    if (hidden) continue;
                    if (!c) continue;
                    // Diagram nodes get no children and a create flag of false. Their delete,
                    // review, owner and baseline flags come from the parent unchanged.
                    TreeViewNodeJson add = new TreeViewNodeJson(parent, diagram, null, TreeManager.GetLock(repo, diagram, user), user.Preferences_ShowStereotype, false, deletable, reviewable, owner, baseline);
                    list.Add(add);
                }
                // Package
                var packages =
                    parent is IRepoTreeBranchContainsPackages packageT
                        ? packageT.Packages ?? Enumerable.Empty<RepoTreeBranchPackage>()
                        : Enumerable.Empty<RepoTreeBranchPackage>();
                foreach (var package in packages.ToList())
                {
                    var l = PathNode(repo, package, "", true);
                    l.Add(package);
                    var (c, u, d, r, o, b, hidden) = _infoportManager.GetPackageClaims(l, user, this);
                    // Packages are dropped only when c is false; hidden is not consulted here,
                    // unlike for diagrams and elements.
                    if (c)
                    {
                        // A package's create and delete flags come from its own u and d claims,
                        // not from the parent's flags, each cleared when the package is locked
                        // Close. These values then govern the whole subtree below it.
                        var cc = u && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, package, user) ==
                                NodeLock.Close);
                        var dd = d && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, package, user) ==
                                     NodeLock.Close);
                        var ee = r;
                        var ff = o;
                        var gg = b;
                        // The package's children are built one level shallower, using the
                        // package's own flags.
                        List<TreeViewNodeJson> children = RecurseTreeItem(repo, package, deep - 1, user, User, cc, dd, ee, ff, gg);

                        TreeViewNodeJson addPackage = new TreeViewNodeJson(parent, package, children, TreeManager.GetLock(repo, package, user), user.Preferences_ShowStereotype, cc, dd, ee, ff, gg);
                        list.Add(addPackage);
                    }
                }
                // Element
                var elementT =
                    parent is IRepoTreeBranchContainsElements element
                        ? element.Elements ?? Enumerable.Empty<RepoTreeBranchElement>()
                        : Enumerable.Empty<RepoTreeBranchElement>();
                foreach (var elem in elementT.ToList())
                {
                    var l = PathNode(repo, elem, "", true);
                    l.Add(elem);
                    var (c, u, d, r, o, b, hidden) = _infoportManager.GetPackageClaims(l, user, this);
                    if (hidden) continue;
                    if (!c) continue;
                    // Elements whose Type is in NotVisibleElements are left out together with
                    // their whole subtree.
                    var z = RepositoryConstants.NotVisibleElements.Contains(elem.Type);
                    if (z == false)
                    {
                        // With the element filter on, the element itself gets no node. Its
                        // children are built at the same depth, not deep - 1, and only those whose
                        // Type is "Diagram" are kept. These are added straight into the parent's
                        // list, so the element's diagrams appear at the element's level.
                        if (user.Preferences_ElementFilter == true)
                        {
                            List<TreeViewNodeJson> children = RecurseTreeItem(repo, elem, deep, user, User, creatable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), deletable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), reviewable, owner, baseline);
                            children = children.Where(ch => ch.Type == "Diagram").ToList();
                            list.AddRange(children);
                        }
                        else
                        {
                            // Without the filter, the element becomes a node whose children are
                            // one level shallower. Elements take the parent's flags rather than
                            // claims of their own, each limited by the element's lock.
                            List<TreeViewNodeJson> children = RecurseTreeItem(repo, elem, deep - 1, user, User, creatable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), deletable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), reviewable, owner, baseline);
                            TreeViewNodeJson add = new TreeViewNodeJson(parent, elem, children, TreeManager.GetLock(repo, elem, user), user.Preferences_ShowStereotype, creatable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), deletable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, elem, user) == NodeLock.Close), reviewable, owner, baseline);
                            list.Add(add);
                        }
                    }
                }
                // Attribute
                var attributeT =
                    parent is IRepoTreeBranchContainsAttributes attribute
                        ? attribute.Attributes ?? Enumerable.Empty<RepoTreeBranchAttribute>()
                        : Enumerable.Empty<RepoTreeBranchAttribute>();
                foreach (var attr in attributeT.ToList())
                {
                    // Attributes pass no claims check, always carry NodeLock.Open and have no
                    // children.
                    TreeViewNodeJson add = new TreeViewNodeJson(parent, attr, null, NodeLock.Open, user.Preferences_ShowStereotype, creatable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, attr, user) == NodeLock.Close), deletable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, attr, user) == NodeLock.Close), reviewable, owner, baseline);
                    list.Add(add);
                }
                // Operation
                var operationT =
                    parent is IRepoTreeBranchContainsOperations operation
                        ? operation.Operations ?? Enumerable.Empty<RepoTreeBranchOperation>()
                        : Enumerable.Empty<RepoTreeBranchOperation>();
                // Operations are treated like attributes: no claims check, an Open lock and no
                // children.
                foreach (var operat in operationT.ToList())
                {
                    TreeViewNodeJson add = new TreeViewNodeJson(parent, operat, null, NodeLock.Open, user.Preferences_ShowStereotype, creatable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, operat, user) == NodeLock.Close), deletable && !(EaInfoportT3.Services.Repository.TreeManager.GetLock(repo, operat, user) == NodeLock.Close), reviewable, owner, baseline);
                    list.Add(add);
                }
            }
            return list;
        }
        /// <summary>
        /// Returns Open for every node and ignores its arguments. Every "== NodeLock.Close" test in
        /// this file is therefore false, and flags pass through unchanged.
        /// </summary>
        internal static NodeLock GetLock(int repo, RepoTreeBranch node, ApplicationUser user, bool force = false)
        {
            return NodeLock.Open;
        }

        /// <summary>
        /// Orders elements by TPos, then type rank, then ID, then ordinal name.
        /// </summary>
        private class RepoTreeBranchElementComparer : IComparer<RepoTreeBranchElement>
        {
            /// <summary>
            /// A type's rank is its first index found by IndexOf, so the repeated "Class", "Actor"
            /// and "UseCase" entries further down never affect order. Unlisted types get -1 and
            /// sort before every listed type.
            /// </summary>
            private static readonly List<string> OrderByElements = new List<string>
            {
                "Actor",
                "UseCase",
                "Class",
                "Interface",
                "Object",
                "Class",
                "Node",
                "Component",
                "Screen",
                "GUIElement",
                "Requirement",
                "State",
                "Activity",
                "Event",
                "Artifact",
                "StateNode",
                "Actor",
                "UseCase",
                "Class"
            };
            public int Compare(RepoTreeBranchElement x, RepoTreeBranchElement y)
            {
                // For example, with equal TPos an "Actor" (rank 0) sorts before a "Class" (rank
                // 2).
                var comparePos = x.TPos.CompareTo(y.TPos);
                if (comparePos != 0)
                {
                    return comparePos;
                }
                else
                {
                    var comparOrder = OrderByElements.IndexOf(x.Type).CompareTo(OrderByElements.IndexOf(y.Type));
                    if (comparOrder != 0)
                    {
                        return comparOrder;
                    }
                    else
                    {
                        // ID, and then an ordinal comparison of names, settle ties between
                        // elements of equal position and type.
                        var compareID = x.ID.CompareTo(y.ID);
                        if (compareID != 0)
                        {
                            return compareID;
                        }
                        else
                        {
                            return string.CompareOrdinal(x.Name, y.Name);
                        }
                    }
                }
            }
        }

        public RepoTreeBranchDiagram GetDefaultDiagram(int repo, ApplicationUser user)
        {
            // No store resolves for this repository, so there is no diagram to return and the
            // result is null.
            var store = _eaStoreFactory.TryResolve(repo);
            if (store == null)
            {
                return null;
            }
            // Result blocks the caller until the store's task completes, and a failure surfaces as
            // an AggregateException.
            return store.GetDefaultDiagram().Result;
        }
    }
}
