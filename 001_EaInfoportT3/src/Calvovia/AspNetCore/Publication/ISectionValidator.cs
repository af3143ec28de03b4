using Calvovia.Models.Audit;
using Calvovia.Models.Publication;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// The section received from the front end is checked, and Succeeded is set only when its data
    /// is valid.
    /// </summary>
    public interface ISectionValidator
    {
        /// <summary>
        /// Validation section for FromFrontEnd data if valid, than IdentityResult is success
        /// </summary>
        /// <param name="repo">section provides information in the model</param>
        /// <returns>a <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidateSection(Section section);
    }


}
