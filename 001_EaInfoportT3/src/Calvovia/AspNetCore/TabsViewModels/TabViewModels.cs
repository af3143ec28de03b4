using Calvovia.AspNetCore.ObjectViewModels;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.TabsViewModels
{
    /// <summary>
    /// One tab of an object's detail: its heading (name, count, permission) and its content.
    /// </summary>
    public class TabViewModels
    {
        public TabInformationDetailViewModels Informations { get; set; }
        public TabDetailViewModels Tab { get; set; }
    }

    public class TabInformationDetailViewModels
    {
        public string Name { get; set; }
        public int Count { get; set; }
        public TabPermissionFlag Permission { get; set; }
    }

    /// <summary>
    /// The content a tab view renders: the header row, the property rows and the paged data.
    /// </summary>
    public class TabDetailViewModels
    {
        public TabInformationDetailViewModels Informations { get; set; }
        public List<string> BundleHeader { get; set; }
        public List<List<BundleDetail>> RepoPropertyBundle { get; set; }
        public PagedResult<IDictionary<string, object>> Data { get; set; }
    }
}
