/*
 * Three IdentityErrorDescriber subclasses supply the error messages for groups, users and
 * repositories. Each error's Code is its method name. Its Description comes from the identity
 * resources, either through a generated Format helper or through the shared Format below. Several
 * errors appear in more than one describer with the same Code and text, so callers get the same
 * error whichever describer they hold. Every method is virtual, so its wording can be overridden.
 */
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// Errors of the group manager and store, worded by the identity resources.
    /// </summary>
    public class IdentityGroupErrorDescriber : IdentityErrorDescriber
    {
        /// <summary>
        /// The link messages name both sides ({0} and {1}); the callers give only the second.
        /// </summary>
        internal static string Format(string text, string name) => string.Format(text, string.Empty, name);

        /// <summary>
        /// The role fills {1} and {0} becomes empty: for example, Format("{0}: {1}", "Admin") gives
        /// ": Admin".
        /// </summary>
        public virtual IdentityError GroupAlreadyInRole(string role) => new IdentityError { Code = nameof(GroupAlreadyInRole), Description = IdentityGroupErrorDescriber.Format(Resources.GroupAlreadyInRole, role) };
        public virtual IdentityError GroupNotInRole(string role) => new IdentityError { Code = nameof(GroupNotInRole), Description = IdentityGroupErrorDescriber.Format(Resources.GroupNotInRole, role) };
        public virtual IdentityError GroupAlreadyInUser(string userName) => new IdentityError { Code = nameof(GroupAlreadyInUser), Description = IdentityGroupErrorDescriber.Format(Resources.GroupAlreadyInUser, userName) };
        public virtual IdentityError GroupNotInUser(string userName) => new IdentityError { Code = nameof(GroupNotInUser), Description = IdentityGroupErrorDescriber.Format(Resources.GroupNotInUser, userName) };
        /// <summary>
        /// Unlike the link errors, this uses the generated FormatUserHasDeleted with the name as
        /// its only argument.
        /// </summary>
        public virtual IdentityError UserHasDeleted(string userName) => new IdentityError { Code = nameof(UserHasDeleted), Description = Resources.FormatUserHasDeleted(userName) };
        public virtual IdentityError InvalidGroupName(string name) => new IdentityError { Code = nameof(InvalidGroupName), Description = Resources.FormatInvalidGroupName(name) };
        public virtual IdentityError DuplicateGroupName(string name) => new IdentityError { Code = nameof(DuplicateGroupName), Description = Resources.FormatDuplicateGroupName(name) };
    }

    /// <summary>
    /// Errors of the user manager: Identity's own plus repository roles and groups.
    /// </summary>
    public class ApplicationUserErrorDescriber : IdentityErrorDescriber
    {
        /// <summary>
        /// Reuses the group describer's internal Format, which is reachable because both classes
        /// are in the same assembly.
        /// </summary>
        public virtual IdentityError UserNotInRoleRepo(string role) => new IdentityError { Code = nameof(UserNotInRoleRepo), Description = IdentityGroupErrorDescriber.Format(Resources.UserNotInRoleRepo, role) };
        public virtual IdentityError UserInRoleRepo(string role) => new IdentityError { Code = nameof(UserInRoleRepo), Description = IdentityGroupErrorDescriber.Format(Resources.UserInRoleRepo, role) };
        /// <summary>
        /// Same Code and text as IdentityGroupErrorDescriber.GroupAlreadyInUser, so codes compare
        /// equal across the two describers.
        /// </summary>
        public virtual IdentityError GroupAlreadyInUser(string userName) => new IdentityError { Code = nameof(GroupAlreadyInUser), Description = IdentityGroupErrorDescriber.Format(Resources.GroupAlreadyInUser, userName) };
        public virtual IdentityError GroupNotInUser(string userName) => new IdentityError { Code = nameof(GroupNotInUser), Description = IdentityGroupErrorDescriber.Format(Resources.GroupNotInUser, userName) };
        /// <summary>
        /// GroupHasDeleted exists only in this describer.
        /// </summary>
        public virtual IdentityError GroupHasDeleted(string groupName) => new IdentityError { Code = nameof(GroupHasDeleted), Description = Resources.FormatGroupHasDeleted(groupName) };
        public virtual IdentityError UserHasDeleted(string userName) => new IdentityError { Code = nameof(UserHasDeleted), Description = Resources.FormatUserHasDeleted(userName) };
    }

    /// <summary>
    /// Errors of the repository manager and store.
    /// </summary>
    public class RepositoryErrorDescriber : IdentityErrorDescriber
    {
        /// <summary>
        /// Repeats UserNotInRoleRepo and UserHasDeleted from the user describer, with the same
        /// codes and texts.
        /// </summary>
        public virtual IdentityError UserNotInRoleRepo(string role) => new IdentityError { Code = nameof(UserNotInRoleRepo), Description = IdentityGroupErrorDescriber.Format(Resources.UserNotInRoleRepo, role) };
        public virtual IdentityError UserHasDeleted(string userName) => new IdentityError { Code = nameof(UserHasDeleted), Description = Resources.FormatUserHasDeleted(userName) };
        /// <summary>
        /// These mirror the group name errors, formatting the offending name into the resource
        /// text.
        /// </summary>
        public virtual IdentityError InvalidRepoName(string name) => new IdentityError { Code = nameof(InvalidRepoName), Description = Resources.FormatInvalidRepoName(name) };
        public virtual IdentityError DuplicateRepoName(string name) => new IdentityError { Code = nameof(DuplicateRepoName), Description = Resources.FormatDuplicateRepoName(name) };
    }
}
