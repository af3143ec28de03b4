using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Checks a package together with its access record. The result is an IdentityResult, so
    /// callers read Succeeded and Errors rather than catching exceptions.
    /// </summary>
    public interface IModelValidator
    {
        /// <summary>
        /// Validation repository for correctness and access permissions and language
        /// </summary>
        /// <param name="repo">repository provides information in the model</param>
        /// <returns>a <see cref="IdentityResult"/> of the operation</returns>
        IdentityResult ValidatePackage(RepoTreeBranchPackage package, PackageAccess access);
    }
}
