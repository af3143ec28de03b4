using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.ModelViewModels
{
    /// <summary>
    /// One page of the keyed (public) accesses to diagrams of a repository.
    /// </summary>
    public class DiagramAccessViewModel
    {
        public PagedResult<DetailDiagramKey> DetailDiagramKeyList { get; set; }
    }
}
