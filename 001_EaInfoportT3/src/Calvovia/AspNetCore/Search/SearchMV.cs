using System.Collections.Generic;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.Search
{
    /// <summary>
    /// The search page: what is searched for and how, the columns the user may see and one page of
    /// the results.
    /// </summary>
    public class SearchMV
    {
        public string Phrase { get; set; }
        public SearchType Kind { get; set; }
        public bool Exact { get; set; }
        public bool CaseSensitivity { get; set; }
        public bool Decorate { get; set; }
        public CshtmlMessages Message { get; set; }
        public List<string> BundleData { get; set; } = new List<string>();
        public PagedResult<IDictionary<string, object>> Data { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; }
    }
}
