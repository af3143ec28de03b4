/*
 * Defines the repository tree's root: a package branch given an empty Guid string, two zeros, the
 * labels "Repository" and "Package", nulls and false.
 */
namespace EaInfoportT3.Models.RepoTreeNode.Branch
{
    using System;
    using Calvovia.EA.Models.RepositoryNode;

    public class RepoTreeBranchRoot :RepoTreeBranchPackage
    {
        public RepoTreeBranchRoot() : base(null, System.Guid.Empty.ToString(), 0, 0, "Repository", "Package", null, null, false)
        {
        }
    }
}
