using System.Collections.Generic;
using Calvovia.Models.Infoport;
using Calvovia.Models.Model;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// The repository views pages and the glossary page.
    /// </summary>
    public class ViewMV
    {
        public IList<RepositoryView> ViewsList { get; set; }
        public PagedResult<RepositoryView> DataViews { get; set; }
        public RepositoryView View { get; set; }
        public PagedResult<TGlossary> DataGlossaries { get; set; }
        public bool IsRepositoryAdmin { get; set; }
        public int BackButton { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; }
        public CshtmlMessages Message { get; set; }
    }

    public static class ViewMVHelper
    {
        /// <summary>
        /// The colour of a view that has none.
        /// </summary>
        public static string DefaultColor { get; } = "White";
    }

    /// <summary>
    /// The name under which the action filter puts the repository in the model state.
    /// </summary>
    public static class RepositoryAttribute
    {
        public const string _RepositoryParam = "_RepositoryParam";
    }

    /// <summary>
    /// The name under which the action filter puts the signed-in user in the model state.
    /// </summary>
    public static class ApplicationUserAttribute
    {
        public const string _ApplicationUserParam = "_ApplicationUserParam";
    }
}
