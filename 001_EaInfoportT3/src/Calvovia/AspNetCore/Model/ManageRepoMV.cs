/*
 * View model for repository management. It holds two Repository slots, paged repositories and
 * users, table state, a message, the screen mode (RepositoryMVType), a back-button value and
 * encryption and archive flags. FilterRepoMV groups three filters for attributes, operations and
 * objects. Each has the same six visibility-scope flags. RepositoryMVHelper holds fixed read-only
 * values shared across repository code.
 */
using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Model
{
    public class ManageRepoMV
    {
        public Repository Repository { get; set; }
        public Repository ActualRepository { get; set; }
        public PagedResult<Repository> DataRepositories { get; set; }
        public PagedResult<ApplicationUser> DataApplicationUsers { get; set; }
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();
        public CshtmlMessages Message { get; set; }
        public RepositoryMVType RepositoryMVType { get; set; }
        public int BackButton { get; set; }
        public FilterRepoMV FilterRepoMV { get; set; }
        /// <summary>
        /// The display name is the key "SearchResultFilter", used as the label for
        /// SearchWithPermission.
        /// </summary>
        [Display(Name = "SearchResultFilter")]
        public SearchWithPermission SearchWithPermission { get; set; }
        public bool EncryptionPrerequisites { get; set; }
        public bool Encryption { get; set; }
        public bool Archive { get; set; }
    }

    public class FilterRepoMV
    {
        /// <summary>
        /// The three sub-filters are not initialised, so they stay null until set, unlike the scope
        /// flags inside them.
        /// </summary>
        public AttributeFilterRepoMV AttributeFilterRepoMV { get; set; }
        public OperationFilterRepoMV OperationFilterRepoMV { get; set; }
        public ObjectFilterRepoMV ObjectFilterRepoMV { get; set; }
    }

    public class AttributeFilterRepoMV
    {
        /// <summary>
        /// All six scope flags start true, so a newly created filter has every scope checked until
        /// a flag is cleared.
        /// </summary>
        public bool PublicScope { get; set; } = true;
        public bool PrivateScope { get; set; } = true;
        public bool ProtectedScope { get; set; } = true;
        public bool ProtectedInternalScope { get; set; } = true;
        public bool InternalScope { get; set; } = true;
        public bool PackageScope { get; set; } = true;
    }

    public class OperationFilterRepoMV
    {
        public bool PublicScope { get; set; } = true;
        public bool PrivateScope { get; set; } = true;
        public bool ProtectedScope { get; set; } = true;
        public bool ProtectedInternalScope { get; set; } = true;
        public bool InternalScope { get; set; } = true;
        public bool PackageScope { get; set; } = true;
    }

    public class ObjectFilterRepoMV
    {
        public bool PublicScope { get; set; } = true;
        public bool PrivateScope { get; set; } = true;
        public bool ProtectedScope { get; set; } = true;
        public bool ProtectedInternalScope { get; set; } = true;
        public bool InternalScope { get; set; } = true;
        public bool PackageScope { get; set; } = true;
    }

    public static class RepositoryMVHelper
    {
        /// <summary>
        /// Static get-only values, initialised once and never changed through the property.
        /// </summary>
        public static int PortalId { get; } = 1;
        public static string DefaultColor { get; } = "White";
        public static string DbmsPrefix { get; } = "DBMS_";
    }
}
