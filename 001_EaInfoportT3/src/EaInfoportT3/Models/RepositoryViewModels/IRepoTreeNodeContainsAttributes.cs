/*
 * Marks tree nodes that hold a settable list of attribute nodes.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    public interface IRepoTreeNodeContainsAttributes
    {
        IList<RepoTreeNodeAttribute> Attributes { get; set; }
    }
}
