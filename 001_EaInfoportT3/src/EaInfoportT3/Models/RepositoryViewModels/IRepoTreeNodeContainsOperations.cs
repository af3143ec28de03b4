/*
 * Marks tree nodes that hold a settable list of operation nodes.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    public interface IRepoTreeNodeContainsOperations
    {
        IList<RepoTreeNodeOperation> Operations { get; set; }
    }
}
