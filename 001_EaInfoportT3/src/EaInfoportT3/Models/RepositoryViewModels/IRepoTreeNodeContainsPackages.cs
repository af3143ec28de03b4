using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// Interface that ensures that package nodes are contained
    /// </summary>
    public interface IRepoTreeNodeContainsPackages
    {
        /// <summary>
        /// Child packages, so a package node can be nested inside another.
        /// </summary>
        IList<RepoTreeNodePackage> Packages { get; set; }
    }
}
