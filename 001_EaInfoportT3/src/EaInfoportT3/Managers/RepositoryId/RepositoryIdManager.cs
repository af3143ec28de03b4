/*
 * Keeps a user's current RepositoryId when it is among the repositories assigned to the user, and
 * otherwise switches the user through InfoportManager to the first assigned repository. If no
 * repository is assigned, it switches to id 1.
 */
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.Managers.RepositoryId;

public class RepositoryIdManager : IRepositoryIdManager
{
    private readonly IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> _repositoryStore;
    private readonly InfoportManager _infoportManager;

    public RepositoryIdManager(IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> repositoryStore,
        InfoportManager infoportManager)
    {
        _repositoryStore = repositoryStore;
        _infoportManager = infoportManager;
    }

    public async Task AssignCorrectRepositoryIdToUser(ApplicationUser applicationUser)
    {
        var repoId = applicationUser.RepositoryId;

        var repos = await _repositoryStore.GetAssignedReposInUser(applicationUser);
        
        // A match means the current repository is still assigned, so nothing changes.
        var repoContainsDefaultRepo = repos.FirstOrDefault(r => r.Id == repoId);
        
        if (repoContainsDefaultRepo is null)
        {
            var firstAssignedRepo = repos.FirstOrDefault();
            // The order of `repos` decides which repository counts as first.
            _infoportManager.SwitchRepository(applicationUser, firstAssignedRepo?.Id ?? 1);
        }
    }
}
