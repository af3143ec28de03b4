using EaInfoportT3.Services.Scheduler.AD;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Calvovia.AspNetCore.Identity
{
    /// <summary>
    /// The user manager over the portal's own user, group and repository types, under the name
    /// the views inject it by.
    /// </summary>
    public class ApplicationUserManager : ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>
    {
        public ApplicationUserManager(IUserStore<ApplicationUser> userStore, IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> groupStore,
            IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> repositoryStore,
            IOptions<IdentityOptions> optionsAccessor, IPasswordHasher<ApplicationUser> passwordHasher,
            IEnumerable<IApplicationUserValidator<ApplicationUser, ApplicationGroup, Repository>> userValidators,
            IEnumerable<IPasswordValidator<ApplicationUser>> passwordValidators, ILookupNormalizer keyNormalizer,
            ApplicationUserErrorDescriber errors, IServiceProvider services, ILogger<UserManager<ApplicationUser>> logger,
            ILogger<SynchronizeADUsersService> adLogger, IMemoryCache memoryCache, IRoleStore<ApplicationRole> roleStore)
            : base(userStore, groupStore, repositoryStore, optionsAccessor, passwordHasher, userValidators, passwordValidators,
                keyNormalizer, errors, services, logger, adLogger, memoryCache, roleStore)
        {
        }
    }
}
