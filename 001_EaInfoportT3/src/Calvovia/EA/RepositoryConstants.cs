using System.Collections.Generic;

namespace Calvovia.EA
{
    public static class RepositoryConstants
    {
        /// <summary>
        /// Element types that only stand on diagrams and are not listed in the repository tree.
        /// </summary>
        public static readonly IReadOnlyCollection<string> NotVisibleElements = new HashSet<string> { "Note", "Text", "Boundary" };
    }
}
