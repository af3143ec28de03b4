/*
 * Marks tree nodes that hold a settable list of element nodes.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    public interface IRepoTreeNodeContainsElements
    {
        IList<RepoTreeNodeElement> Elements { get; set; }
    }
}
