using Microsoft.AspNetCore.Http;

namespace Calvovia.AspNetCore.Model
{
    // Třída se používá na kontrolování souborů.
    public class ElementFileModel
    {
        /// <summary>
        /// Identifier of the element the file is attached to.
        /// </summary>
        public string ParentGuid { get; set; }
        /// <summary>
        /// Uploaded file; null when the request has none.
        /// </summary>
        public IFormFile File { get; set; }
    }
}
