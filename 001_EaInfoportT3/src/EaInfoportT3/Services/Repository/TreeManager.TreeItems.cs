/*
 * Builds the JSON node lists for a repository tree view. It also sorts element branches and finds
 * child branches by their displayed name. RecurseTreeItem walks a branch to a given depth. For
 * diagrams, packages and elements it builds each node's path with PathNode and asks
 * _infoportManager for that path's claims, then shows only what the claims allow, nesting the
 * child lists inside each node. Attributes and operations are added without a claims check.
 * GetLock currently reports every node as open, so the lock tests during the walk never remove a
 * permission.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels7;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Infoport.DiagramDetailKey;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        /// <summary>
        /// Orders sibling elements by TPos first, then by type rank, then by ID, and finally by
        /// ordinal name, so equal TPos values still give a stable order.
        /// </summary>
        private class RepoTreeBranchElementComparer : IComparer<RepoTreeBranchElement>
        {
            /// <summary>
            /// Rank comes from IndexOf, which returns the first position, so the later repeats of
            /// Actor, UseCase and Class never change a type's rank. Class always ranks 2.
            /// </summary>
            private static readonly List<string> OrderByElements = new()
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
            
            /// <summary>
            /// Example: equal TPos, x.Type "Interface" (3) and y.Type "Node" (6) gives -1, so x
            /// comes first. A type missing from the list gets -1 and sorts before every listed
            /// type.
            /// </summary>
            public int Compare(RepoTreeBranchElement x, RepoTreeBranchElement y)
            {
                var resultTPos = x.TPos.CompareTo(y.TPos);
                if (resultTPos != 0) return resultTPos;
                var idx1 = OrderByElements.IndexOf(x.Type);
                var idx2 = OrderByElements.IndexOf(y.Type);
                var result = idx1.CompareTo(idx2);
                if (result != 0) return result;
                result = x.ID.CompareTo(y.ID);
                if (result != 0) return result;
                return string.CompareOrdinal(x.Name, y.Name);
            }
        }
        
        /// <summary>
        /// Returns the direct children of a package or element whose name, with each CRLF replaced
        /// by a space, equals the given name. This lets a multi-line name match its single-line
        /// form. Any other branch kind yields an empty list.
        /// </summary>
        private static List<RepoTreeBranch> FindChildsByEaName(RepoTreeBranch branch, string name)
        {
            // Union also drops duplicate branches under their default equality. On a package, null
            // Attributes or Operations collections count as empty.
            return branch switch
            {
                RepoTreeBranchPackage package => package.Packages.Where(p => p.Name.Replace("\r\n", " ") == name)
                    .ToList()
                    .Union<RepoTreeBranch>(package.Diagrams.Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                    .Union(package.Elements.Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                    .Union(package.Attributes?.Where(d => d.Name.Replace("\r\n", " ") == name).ToList() ?? new List<RepoTreeBranchAttribute>())
                    .Union(package.Operations?.Where(d => d.Name.Replace("\r\n", " ") == name).ToList() ?? new List<RepoTreeBranchOperation>())
                    .ToList(),
                RepoTreeBranchElement element => element.Diagrams.Where(d => d.Name.Replace("\r\n", " ") == name)
                    .ToList()
                    .Union<RepoTreeBranch>(element.Elements.Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                    .Union(element.Attributes.Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                    .Union(element.Operations.Where(d => d.Name.Replace("\r\n", " ") == name).ToList())
                    .ToList(),
                _ => new List<RepoTreeBranch>()
            };
        }
        
        /// <summary>
        /// Returns the child nodes of parent down to deep levels. deep 0 or less returns an empty
        /// list, so a call with deep 2 gives the children and grandchildren, and the grandchildren
        /// carry empty child lists.
        /// </summary>
        private List<TreeViewNodeJson> RecurseTreeItem(int repo, RepoTreeBranch parent, int deep,
            ApplicationUser? user, System.Security.Claims.ClaimsPrincipal? User, bool creatable, bool deletable, bool reviewable, bool owner, bool baseline)
        {
            var res = new List<TreeViewNodeJson>();
            if (deep > 0)
            {
                // Diagram nodes are shown only when the claims are not restricted and read is
                // granted. They are built with creatable set to false.
                foreach (var node in ((parent as IRepoTreeBranchContainsDiagrams)?.Diagrams ??
                                      Enumerable.Empty<RepoTreeBranchDiagram>()).ToList())
                {
                    var stack = PathNode(repo, node);
                    stack.Add(node);

                    // The claims are computed from the full path down to this node, so a node's
                    // ancestors can affect what is granted.
                    var (read, edit, fqe, execute, create, delete, restrict) = _infoportManager.GetPackageClaims(stack, user!, this);
                    
                    if (!restrict)
                    {
                        if (read) // Generelt om de må læse den eller derover
                        {
                            var jdiagram = new TreeViewNodeJson(
                                parent,
                                node,
                                null,
                                GetLock(repo, node, user!),
                                user.Preferences_ShowStereotype, false, deletable, reviewable, owner, baseline);
                            res.Add(jdiagram);
                        }
                    }
                }

                // Packages are tested only for read. Each child call receives edit and fqe, each
                // combined with the lock test, as creatable and deletable. The package's execute,
                // create and delete claims fill the reviewable, owner and baseline positions.
                foreach (var package in ((parent as IRepoTreeBranchContainsPackages)?.Packages ??
                                         Enumerable.Empty<RepoTreeBranchPackage>()).ToList())
                {
                    var stack = PathNode(repo, package);
                    stack.Add(package);

                    var (read, edit, fqe, execute, create, delete, restrict) = _infoportManager.GetPackageClaims(stack, user!, this);

                    if (read) // Generelt om de må læse den eller derover
                    {
                        var recurse = RecurseTreeItem(
                            repo,
                            package,
                            deep - 1,
                            user!,
                            User,
                            edit && GetLock(repo, package, user!) != NodeLock.Close,
                            fqe && GetLock(repo, package, user!) != NodeLock.Close,
                            execute, create, delete);

                        var jpackage = new TreeViewNodeJson(
                            parent,
                            package,
                            recurse,
                            GetLock(repo, package, user!),
                            user.Preferences_ShowStereotype,
                            edit && GetLock(repo, package, user!) != NodeLock.Close,
                            fqe && GetLock(repo, package, user!) != NodeLock.Close, execute, create, delete);

                        res.Add(jpackage);
                    }
                }

                // Elements need an unrestricted path and read permission, and their type must not
                // be in RepositoryConstants.NotVisibleElements.
                foreach (var item in ((parent as IRepoTreeBranchContainsElements)?.Elements ??
                                      Enumerable.Empty<RepoTreeBranchElement>()).ToList())
                {
                    var stack = PathNode(repo, item);
                    stack.Add(item);

                    var (read, edit, fqe, execute, create, delete, restrict) =
                        _infoportManager.GetPackageClaims(stack, user!, this);

                    if (!restrict)
                    {
                        if (read)
                        {
                            if (!RepositoryConstants.NotVisibleElements.Contains(item.Type))
                            {
                                // With the element filter on, the element itself gets no node.
                                // Only its diagram children are lifted into this list. The
                                // recursion keeps the same deep, so those diagrams stay at the
                                // element's level.
                                if (user.Preferences_ElementFilter)
                                {
                                    var recurse = RecurseTreeItem(
                                        repo,
                                        item,
                                        deep,
                                        user!,
                                        User,
                                        creatable && GetLock(repo, item, user!) != NodeLock.Close,
                                        deletable && GetLock(repo, item, user!) != NodeLock.Close, reviewable, owner, baseline);
                                    recurse = recurse.Where(ch => ch.Type == "Diagram").ToList();
                                    res.AddRange(recurse);
                                }
                                else
                                {
                                    // Without the filter, the element becomes a node whose
                                    // children are one level shallower. It passes on its own
                                    // creatable and deletable flags, each gated by the element's
                                    // lock.
                                    var recurse = RecurseTreeItem(
                                        repo,
                                        item,
                                        deep - 1,
                                        user!,
                                        User,
                                        creatable && GetLock(repo, item, user!) != NodeLock.Close,
                                        deletable && GetLock(repo, item, user!) != NodeLock.Close, reviewable, owner, baseline);

                                    var jelement = new TreeViewNodeJson(
                                        parent,
                                        item,
                                        recurse,
                                        GetLock(repo, item, user!),
                                        user.Preferences_ShowStereotype, creatable && GetLock(repo, item, user!) != NodeLock.Close,
                                        deletable && GetLock(repo, item, user!) != NodeLock.Close, reviewable, owner, baseline);
                                    res.Add(jelement);
                                }
                            }
                        }
                    }
                }

                // Attributes and operations get no claims check and are always given an open lock.
                // Their flags come from the enclosing call.
                foreach (var item in ((parent as IRepoTreeBranchContainsAttributes)?.Attributes ??
                                      Enumerable.Empty<RepoTreeBranchAttribute>()).ToList())
                {
                    var jattribute = new TreeViewNodeJson(
                        parent,
                        item,
                        null,
                        NodeLock.Open,
                        user.Preferences_ShowStereotype, creatable && GetLock(repo, item, user!) != NodeLock.Close,
                        deletable && GetLock(repo, item, user!) != NodeLock.Close, reviewable, owner, baseline);
                    res.Add(jattribute);
                }

                foreach (var item in ((parent as IRepoTreeBranchContainsOperations)?.Operations ??
                                      Enumerable.Empty<RepoTreeBranchOperation>()).ToList())
                {
                    var joperation = new TreeViewNodeJson(
                        parent,
                        item,
                        null,
                        NodeLock.Open,
                        user.Preferences_ShowStereotype, creatable && GetLock(repo, item, user!) != NodeLock.Close,
                        deletable && GetLock(repo, item, user!) != NodeLock.Close, reviewable, owner, baseline);
                    res.Add(joperation);
                }
            }

            return res;
        }

        /// <summary>
        /// Always returns Open, whatever the arguments, including force. Every test of the form x
        /// &amp;&amp; GetLock(...) != NodeLock.Close therefore reduces to x, for example creatable
        /// &amp;&amp; true giving creatable.
        /// </summary>
        internal static NodeLock GetLock(int repo, RepoTreeBranch node, ApplicationUser user, bool force = false)
        {
            return NodeLock.Open;
        }
        
        /// <summary>
        /// Returns null when no store resolves for repo. Otherwise it waits synchronously on the
        /// store's default-diagram task through Result. The user argument is not used here.
        /// </summary>
        public RepoTreeBranchDiagram? GetDefaultDiagram(int repo, ApplicationUser user)
        {
            var store = _eaStoreFactory.TryResolve(repo);
            if (store == null) return null;
            return store.GetDefaultDiagram().Result;
        }
    }
}
