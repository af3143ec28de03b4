/*
 * Checks users and groups before the identity managers save them. A user name must not be blank
 * and no other user may hold it. A group name must not be blank and no other group in the same
 * repository may hold it. A match whose Id equals the entity's own Id is that entity, so resaving
 * under an unchanged name passes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// A user needs a name that no other user (deleted ones included) holds.
    /// </summary>
    public class ApplicationUserValidator<TUser, TGroup, TRepo> : IApplicationUserValidator<TUser, TGroup, TRepo>
        where TUser : ApplicationUser
    {
        public virtual async Task<IdentityResult> ValidateAsync(UserManager<TUser> manager, TUser user)
        {
            var errors = new List<IdentityError>();
            var userName = await manager.GetUserNameAsync(user);
            if (string.IsNullOrWhiteSpace(userName))
            {
                errors.Add(new IdentityError { Code = "InvalidUserName", Description = Resources.FormatInvalidUserName(userName) });
            }
            else
            {
                var owner = await manager.FindByNameAsync(userName);
                // Comparing Ids lets an update keep the user's own name, while a different holder,
                // deleted or not, blocks it.
                if (owner != null && owner.Id != user.Id)
                {
                    // A deleted holder of the name is reported apart, so the screens can offer to restore it.
                    errors.Add(owner.IsDeleted
                        ? new IdentityError { Code = "UserHasDeleted", Description = Resources.FormatUserHasDeleted(userName) }
                        : new IdentityError { Code = "DuplicateUserName", Description = Resources.FormatDuplicateUserName(userName) });
                }
            }
            // The list holds at most one error, since the blank-name and owner checks exclude each
            // other.
            return errors.Count > 0 ? IdentityResult.Failed(errors.ToArray()) : IdentityResult.Success;
        }
    }

    /// <summary>
    /// A group needs a name that no other group of its repository holds.
    /// </summary>
    public class GroupValidator<TGroup, TUser, TRepo> : IGroupValidator<TGroup, TUser>
        where TGroup : ApplicationGroup where TUser : ApplicationUser where TRepo : Repository
    {
        public virtual async Task<IdentityResult> ValidateAsync(GroupManager<TGroup, TUser> manager, TGroup group)
        {
            if (string.IsNullOrWhiteSpace(group.Name))
            {
                return IdentityResult.Failed(manager.ErrorDescriber.InvalidGroupName(group.Name));
            }
            // The cast throws InvalidCastException unless the manager passed in is an
            // ApplicationGroupManager with these same type arguments.
            var owner = await ((ApplicationGroupManager<TGroup, TUser, TRepo>)manager).FindByNameRepoAsync(group.Name, group.RepositoryId, false);
            // The lookup is limited to group.RepositoryId, so the same name may exist in another
            // repository.
            if (owner != null && owner.Id != group.Id)
            {
                return IdentityResult.Failed(manager.ErrorDescriber.DuplicateGroupName(group.Name));
            }
            return IdentityResult.Success;
        }
    }
}
