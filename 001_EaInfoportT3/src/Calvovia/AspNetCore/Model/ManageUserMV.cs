using EaInfoportT3.Models.Paging;
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Data for the user management page.
    /// </summary>
    public class ManageUserMV
    {
        /// <summary>
        /// User being edited.
        /// </summary>
        public ApplicationUser ApplicationUser { get; set; }
        /// <summary>
        /// Current repository.
        /// </summary>
        public Repository ActualRepository { get; set; }
        /// <summary>
        /// Paged list of users.
        /// </summary>
        public PagedResult<ApplicationUser> DataApplicationUsers { get; set; }
        /// <summary>
        /// Paged list of groups.
        /// </summary>
        public PagedResult<ApplicationGroup> DataApplicationGroups { get; set; }
        /// <summary>
        /// Paged list of roles.
        /// </summary>
        public PagedResult<ApplicationRole> DataApplicationRoles { get; set; }
        /// <summary>
        /// Paged list of repositories.
        /// </summary>
        public PagedResult<Repository> DataRepositories { get; set; }
        /// <summary>
        /// Paged links of users to groups.
        /// </summary>
        public PagedResult<UserGroupRole<ApplicationUser, ApplicationGroup>> DataApplicationUserApplicationGroupRoles { get; set; }
        /// <summary>
        /// Paged localized rows.
        /// </summary>
        public PagedResult<LocalizeUserGroupRole> Localize { get; set; }
        /// <summary>
        /// Starts as a new instance with default paging.
        /// </summary>
        public CshtmlTableSetup TableSetupData { get; set; } = new CshtmlTableSetup();
        /// <summary>
        /// Message shown on the page.
        /// </summary>
        public CshtmlMessages Message { get; set; }
        /// <summary>
        /// Value for the back button.
        /// </summary>
        public int BackButton { get; set; }
        /// <summary>
        /// Whether the password may be edited; false by default.
        /// </summary>
        public bool CanEditPassword { get; set; }

        /// <summary>
        /// The role checkbox of the user's repository table (posted to User_RepoRole).
        /// </summary>
        public bool IsAssignedRole { get; set; }
    }

    /// <summary>
    /// The repository and role a claim of the user's repository table is about (the names of its
    /// form fields).
    /// </summary>
    public class ClaimForEntityMV
    {
        public Repository Repository { get; set; }
        public ApplicationRole ApplicationRole { get; set; }
    }

    /// <summary>
    /// A role of the user with the groups it comes through, for a localized list (ManageUserMV.Localize).
    /// </summary>
    public class LocalizeUserGroupRole : UserGroupRole<ApplicationUser, ApplicationGroup>
    {
    }

    /// <summary>
    /// Where the back button of a user screen leads (ManageUserMV.BackButton).
    /// </summary>
    public enum CshtmlBackButton
    {
        None = 0,
        UserUpdate = 1,
        UserCreate = 2
    }

    /// <summary>
    /// The back-button values as the user views compare them: the user list or the user's edit page.
    /// </summary>
    public static class BackButton
    {
        public const int Users = (int)CshtmlBackButton.None;
        public const int UserUpdate = (int)CshtmlBackButton.UserUpdate;
    }
}
