using Calvovia.AspNetCore.Model;

namespace Calvovia.AspNetCore.ModelViewModels
{
    /// <summary>
    /// The model of Views/Repository/Index: which parts of the page show (tree, detail), the
    /// element type the tree opens with, the repository view's name and note when the page
    /// shows a view, and a message to show on top.
    /// </summary>
    public class RepositoryIndexModel
    {
        public ModelStyle ModelStyle { get; set; } = ModelStyle.All;
        public int Type { get; set; }
        public string RepositoryViewName { get; set; }
        public string RepositoryViewNote { get; set; }
        public string ErrorMessage { get; set; }
        public bool IsPersonalView { get; set; }
    }
}
