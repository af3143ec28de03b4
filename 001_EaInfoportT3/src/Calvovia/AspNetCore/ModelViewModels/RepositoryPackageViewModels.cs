using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Paging;

namespace Calvovia.AspNetCore.ModelViewModels
{
    /// <summary>
    /// A package with the caller's rights on it and the packages above it (the breadcrumb).
    /// </summary>
    public class RepositoryPackageViewModel
    {
        public RepoTreeBranchPackage Package { get; set; }
        public ModelAccessFlag Permission { get; set; }
        public Repository Repository { get; set; }
        public string Key { get; set; }
        public int ViewId { get; set; }
        public List<RepositoryPackageViewModel> PackagePath { get; set; } = new List<RepositoryPackageViewModel>();
    }

    /// <summary>
    /// One row of the package permission table: a user or a group, a permission and whether it holds it.
    /// </summary>
    public class RepositoryPermissionSummary
    {
        public ApplicationUser User { get; set; }
        public ApplicationGroup Group { get; set; }
        public ModelClaimFlag Permission { get; set; }
        public bool HasAccess { get; set; }
    }

    public class RepositoryPackagePermissionViewModel
    {
        public RepositoryPackageViewModel PackageViewModel { get; set; }
        public ModelClaimFlag InPermission { get; set; }
        public PagedResult<RepositoryPermissionSummary> PermissionSummary { get; set; }
        public string ReturnBackLink { get; set; }
        public int ViewId { get; set; }
    }

    public class RepositoryPackageUserViewModel
    {
        public RepositoryPackageViewModel PackageViewModel { get; set; }
        public ModelClaimFlag InPermission { get; set; }
        public PagedResult<ApplicationUser> Users { get; set; }
        public string ReturnBackLink { get; set; }
        public int ViewId { get; set; }
    }

    public class RepositoryPackageGroupViewModel
    {
        public RepositoryPackageViewModel PackageViewModel { get; set; }
        public ModelClaimFlag InPermission { get; set; }
        public PagedResult<ApplicationGroup> Groups { get; set; }
        public string ReturnBackLink { get; set; }
        public int ViewId { get; set; }
    }

    /// <summary>
    /// The package's default rights (PackageAccess) being edited.
    /// </summary>
    public class RepositoryPackageEditViewModel
    {
        public RepositoryPackageViewModel PackageViewModel { get; set; }
        public ModelClaimFlag InPermission { get; set; }
        public PackageAccess PackageAccesss { get; set; }
        public int ViewId { get; set; }
    }

    /// <summary>
    /// Where a user's permission on each package of the path comes from.
    /// </summary>
    public class RepositoryPermissionDetailRow
    {
        public RepositoryPackageViewModel Package { get; set; }
        public RepositoryPackageViewModel PackagePermission { get; set; }
        public bool HasAccess { get; set; }
        public RepositoryClaimType ClaimType { get; set; }
        public RepositoryClaimName ClaimName { get; set; }
    }

    public class RepositoryPermissionDetail
    {
        public RepositoryPackageViewModel Package { get; set; } = new RepositoryPackageViewModel();
        public List<RepositoryPermissionDetailRow> Rows { get; set; }
    }
}
