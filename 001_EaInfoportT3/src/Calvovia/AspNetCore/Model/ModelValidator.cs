/*
 * Checks a package and its access record, returning IdentityResult.Success or a failure with one
 * error code.
 */
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Checks that an access record is applied to an existing package and belongs to it.
    /// </summary>
    public class ModelValidator : IModelValidator
    {
        public IdentityResult ValidatePackage(RepoTreeBranchPackage package, PackageAccess access)
        {
            // Checked first, so a missing package reports PackageNotFound even when access is null
            // too.
            if (package == null)
            {
                return IdentityResult.Failed(new IdentityError { Code = "PackageNotFound", Description = "The package does not exist." });
            }

            // A null access and one whose Package differs from package.Guid give the same mismatch
            // error.
            if (access == null || access.Package != package.Guid)
            {
                return IdentityResult.Failed(new IdentityError { Code = "PackageAccessMismatch", Description = "The access does not belong to the package." });
            }

            return IdentityResult.Success;
        }
    }
}
