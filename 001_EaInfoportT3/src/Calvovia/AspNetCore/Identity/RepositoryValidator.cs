/*
 * Checks a repository's name: it must not be blank, and no repository that the manager finds by
 * the normalized name with IsDeleted false may carry it unless it is this same repository.
 * Failures come back as IdentityResult errors from the manager's ErrorDescriber.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Identity
{
    public interface IRepositoryValidator<TRepo, TUser, TGroup> where TRepo : Repository where TUser : ApplicationUser where TGroup : class
    {
        Task<IdentityResult> ValidateAsync(RepositoryManager<TRepo, TUser, TGroup> manager, TRepo repo, bool encryption);
    }

    /// <summary>
    /// A repository needs a name that no other repository holds.
    /// </summary>
    public class RepositoryValidator<TRepo, TUser, TGroup> : IRepositoryValidator<TRepo, TUser, TGroup>
        where TRepo : Repository where TUser : ApplicationUser where TGroup : class
    {
        public virtual async Task<IdentityResult> ValidateAsync(RepositoryManager<TRepo, TUser, TGroup> manager, TRepo repo, bool encryption)
        {
            // Null, empty and whitespace-only names all fail before any lookup.
            if (string.IsNullOrWhiteSpace(repo.Name))
            {
                return IdentityResult.Failed(manager.ErrorDescriber.InvalidRepoName(repo.Name));
            }
            var owner = await manager.FindByNameAsync(manager.NormalizeKey(repo.Name), false);
            // E.g. saving repository 5 under a name that repository 3 holds fails; saving
            // repository 3 under its own name passes because the Ids match.
            if (owner != null && owner.Id != repo.Id)
            {
                return IdentityResult.Failed(manager.ErrorDescriber.DuplicateRepoName(repo.Name));
            }
            return IdentityResult.Success;
        }
    }
}
