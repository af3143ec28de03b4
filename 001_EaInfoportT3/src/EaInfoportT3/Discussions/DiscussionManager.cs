/*
 * Wraps the discussion store and fills two computed fields on every discussion it reads:
 * NumberOfPosts from a count query, and IsEditable from the user's id and repository role. Reads
 * pass through the private Complete overloads. Create, edit and delete go straight to the store
 * and fill nothing. Each completed discussion costs one count query; when the user is not its
 * creator and a repository is given, it also costs one role check.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Publication;
using EaInfoportT3.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Discussions
{
    /// <summary>
    /// Discussions of envelopes as the signed-in user sees them: each comes with its number of
    /// posts and whether the user may edit it (its author, or an administrator of the repository).
    /// </summary>
    public class DiscussionManager
    {
        private readonly IDiscussionStore _store;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

        public DiscussionManager(IDiscussionStore store, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager)
        {
            _store = store;
            _userManager = userManager;
        }

        /// <summary>
        /// An unknown id gives null from the store, which is returned without completing.
        /// </summary>
        public async Task<Discussion> GetDiscussionByIdAsync(int discussionId, ApplicationUser user, Repository repository)
        {
            var discussion = await _store.GetDiscussionByIdAsync(discussionId);
            if (discussion != null) await Complete(discussion, user, repository);
            return discussion;
        }

        public async Task<List<Discussion>> GetDiscussionsListAsync(Envelope envelope, ApplicationUser user, Repository repository) =>
            await Complete(await _store.GetDiscussionsListAsync(envelope), user, repository);

        public async Task<List<Discussion>> GetDiscussionsPostListAsync(Discussion discussion, ApplicationUser user, Repository repository) =>
            await Complete(await _store.GetDiscussionsPostListAsync(discussion), user, repository);

        public Task<IdentityResult> DiscussionCreateAsync(Discussion discussion) => _store.DiscussionCreateAsync(discussion);

        public Task<IdentityResult> DiscussionEditAsync(Discussion discussion) => _store.DiscussionEditAsync(discussion);

        public Task<IdentityResult> DiscussionDeleteAsync(Discussion discussion) => _store.DiscussionDeleteAsync(discussion);

        /// <summary>
        /// Completes the list in place and returns the same instance. Items are awaited one after
        /// another, not in parallel.
        /// </summary>
        private async Task<List<Discussion>> Complete(List<Discussion> discussions, ApplicationUser user, Repository repository)
        {
            foreach (var discussion in discussions) await Complete(discussion, user, repository);
            return discussions;
        }

        private async Task Complete(Discussion discussion, ApplicationUser user, Repository repository)
        {
            // Counted through the store's filter, so deleted posts are left out of the number.
            discussion.NumberOfPosts = await _store.GetNumberOfPostsAsync(discussion);
            // The || short-circuits, so the creator skips the role lookup. With a null repository,
            // only the creator may edit. user must not be null, because user.Id is read directly.
            discussion.IsEditable = discussion.CreatedUserId == user.Id ||
                                    (repository != null && await _userManager.IsInRoleRepoWithGroupsAsync(user, repository, RepositoryRoles.AdminRepository));
        }
    }
}
