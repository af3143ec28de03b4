/*
 * Marks tree nodes that hold a settable list of diagram nodes.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    public interface IRepoTreeNodeContainsDiagrams
    {
        IList<RepoTreeNodeDiagram> Diagrams { get; set; }
    }
}
