/*
 * Five interfaces, one per kind of child (attributes, diagrams, elements, operations, packages),
 * each adding a settable child list and a settable int Hash to IRepoTreeBranch and IRepoTreeNode.
 * A node type implements the ones for the children it holds, and code can test for a single
 * interface to reach that list.
 */
using System.Collections.Generic;

namespace Calvovia.EA.Models.RepositoryNode
{
    public interface IRepoTreeBranchContainsAttributes : IRepoTreeBranch, IRepoTreeNode
    {
        IList<RepoTreeBranchAttribute> Attributes { get; set; }

        int HashAttributes { get; set; }
    }

    public interface IRepoTreeBranchContainsDiagrams : IRepoTreeBranch, IRepoTreeNode
    {
        IList<RepoTreeBranchDiagram> Diagrams { get; set; }

        int HashDiagrams { get; set; }
    }

    public interface IRepoTreeBranchContainsElements : IRepoTreeBranch, IRepoTreeNode
    {
        IList<RepoTreeBranchElement> Elements { get; set; }

        int HashElements { get; set; }
    }

    public interface IRepoTreeBranchContainsOperations : IRepoTreeBranch, IRepoTreeNode
    {
        IList<RepoTreeBranchOperation> Operations { get; set; }

        int HashOperations { get; set; }
    }

    public interface IRepoTreeBranchContainsPackages : IRepoTreeBranch, IRepoTreeNode
    {
        IList<RepoTreeBranchPackage> Packages { get; set; }

        int HashPackages { get; set; }
    }
}
