/*
 * Checks the user manager's repository-scoped operations on PostgreSQL: creating a user inside a
 * repository with its role, refusing empty, taken or deleted names, soft deletion and restore, and
 * roles held directly or through a group. Each test instance builds its own service provider from
 * the identity registrations plus the repository store, opens one scope, and resolves Users,
 * Groups and ModelRepository from it, so within a test they share the one scoped database context.
 * The PortalDatabase fixture is shared by every test in the class, so each test uses user names of
 * its own. Dispose releases the scope before the provider.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.StartupExtensions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Identity
{
    /// <summary>
    /// Users, their repository roles and groups through the user manager, registered as the
    /// program registers it (AddInfoportUserIdentity/GroupIdentity/RepositoryIdentity), on PostgreSQL.
    /// </summary>
    public sealed class UserManagerTests : IClassFixture<PortalDatabase>, IDisposable
    {
        private readonly PortalDatabase _db;
        /// <summary>
        /// Built once per test instance; it owns the singletons and is disposed after the scope.
        /// </summary>
        private readonly ServiceProvider _services;
        /// <summary>
        /// The single scope every resolution goes through, so each scoped service, the context
        /// included, is created once for the whole test.
        /// </summary>
        private readonly IServiceScope _scope;

        public UserManagerTests(PortalDatabase db)
        {
            _db = db;
            var services = new ServiceCollection();
            services.AddLogging();
            services.AddMemoryCache();
            services.AddSingleton<IConfiguration>(new ConfigurationBuilder().Build());
            // Each scope gets a fresh context on the shared fixture's database; with one scope per
            // test, that is one context per test.
            services.AddScoped(_ => db.NewContext());
            services.AddInfoportUserIdentity();
            services.AddInfoportGroupIdentity();
            // The repository store as AddInfoportRepositoryIdentity registers it.
            services.AddScoped<IRepositoryStore<Repository, ApplicationUser, ApplicationGroup>, RepositoryStore<Repository, ApplicationUser, ApplicationGroup, InfoportDbContext>>();
            _services = services.BuildServiceProvider();
            _scope = _services.CreateScope();
        }

        private ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> Users =>
            _scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();

        private ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> Groups =>
            _scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository>>();

        /// <summary>
        /// Re-queried on every access; Single throws unless the fixture's database holds exactly
        /// one repository of Kind 2.
        /// </summary>
        private Repository ModelRepository => _scope.ServiceProvider.GetRequiredService<InfoportDbContext>().Repositories.Single(r => r.Kind == 2);

        private static ApplicationUser NewUser(string name) => new ApplicationUser { UserName = name, Email = name + "@infoport.example" };

        [Fact]
        public async Task UserCreatedInARepositoryHoldsItsRepositoryRole()
        {
            var repo = ModelRepository;
            var user = NewUser("carla");

            Assert.True((await Users.CreateUserInRepoAsync(user, repo, "secret")).Succeeded);

            Assert.Contains(await Users.GetUsersInRoleRepoAsync(repo, "Repository"), u => u.Id == user.Id);
            // The repository role is the only role the new user gets in that repository.
            Assert.Equal(new[] { "Repository" }, await Users.GetRolesFromRepoAsync(user, repo));
            Assert.True(await Users.CheckPasswordAsync(user, "secret"));
        }

        [Fact]
        public async Task EmptyTakenOrDeletedNameIsRefused()
        {
            var repo = ModelRepository;
            // Created without a password; only the name matters for the checks below.
            await Users.CreateUserInRepoAsync(NewUser("dora"), repo);
            var deleted = NewUser("erik");
            await Users.CreateUserInRepoAsync(deleted, repo);
            // Deletion keeps the user as deleted, so "erik" stays taken and is later refused as
            // deleted rather than as a duplicate.
            await Users.DeleteAsync(deleted);

            Assert.Equal("InvalidUserName", Assert.Single((await Users.CreateUserInRepoAsync(NewUser(""), repo)).Errors).Code);
            // Assert.Single requires exactly one error each time; "DORA" clashing with "dora"
            // shows that the name comparison ignores case.
            Assert.Equal("DuplicateUserName", Assert.Single((await Users.CreateUserInRepoAsync(NewUser("DORA"), repo)).Errors).Code);
            Assert.Equal("UserHasDeleted", Assert.Single((await Users.CreateUserInRepoAsync(NewUser("erik"), repo)).Errors).Code);
        }

        [Fact]
        public async Task DeletedUserLeavesTheListsAndComesBackRestored()
        {
            var repo = ModelRepository;
            var user = NewUser("fred");
            await Users.CreateUserInRepoAsync(user, repo);

            Assert.True((await Users.DeleteAsync(user)).Succeeded);
            Assert.DoesNotContain(await Users.GetUsersAsync(), u => u.Id == user.Id);
            Assert.DoesNotContain(await Users.GetUsersInRoleRepoAsync(repo, "Repository"), u => u.Id == user.Id);
            Assert.Contains(await Users.GetDeletedUsersAsync(), u => u.Id == user.Id);
            // While the user is deleted, role changes are refused with UserHasDeleted instead of
            // being applied.
            Assert.Equal("UserHasDeleted", Assert.Single((await Users.AddToRoleReposAsync(user, new[] { repo }, "Tree")).Errors).Code);

            Assert.True((await Users.RestoreAsync(user)).Succeeded);
            // Restore brings back the earlier repository role without adding it again, so the role
            // rows survive the deletion.
            Assert.Contains(await Users.GetUsersInRoleRepoAsync(repo, "Repository"), u => u.Id == user.Id);
        }

        [Fact]
        public async Task RepositoryRoleComesFromTheUserOrFromHisGroup()
        {
            var repo = ModelRepository;
            var gina = NewUser("gina");
            var hugo = NewUser("hugo");
            await Users.CreateUserInRepoAsync(gina, repo);
            await Users.CreateUserInRepoAsync(hugo, repo);
            // The group belongs to this repository by its id, so its Tree role applies there.
            var group = new ApplicationGroup("Tree group", repo.Id);
            await Groups.CreateAsync(group);
            await Groups.AddToRoleAsync(group, "Tree");

            Assert.True((await Users.AddToRoleRepoAsync(gina, repo, "AdminRepository")).Succeeded);
            // Adding a role the user already holds fails with UserInRoleRepo instead of creating a
            // second entry.
            Assert.Equal("UserInRoleRepo", Assert.Single((await Users.AddToRoleRepoAsync(gina, repo, "AdminRepository")).Errors).Code);
            Assert.False(await Users.IsInRoleRepoWithGroupsAsync(hugo, repo, "Tree"));
            Assert.True((await Users.AddToGroupAsync(hugo, group)).Succeeded);

            Assert.True(await Users.IsInRoleRepoWithGroupsAsync(hugo, repo, "Tree"));
            // Gina is in no group, so her Tree answer comes from AdminRepository: the check counts
            // that role as covering Tree, and removing it turns the answer to false.
            Assert.True(await Users.IsInRoleRepoWithGroupsAsync(gina, repo, "Tree"));
            Assert.True((await Users.RemoveFromRoleRepoAsync(gina, repo, "AdminRepository")).Succeeded);
            Assert.False(await Users.IsInRoleRepoWithGroupsAsync(gina, repo, "Tree"));
        }

        public void Dispose()
        {
            // The scope goes first, because its scoped services come from the provider that is
            // disposed next.
            _scope.Dispose();
            _services.Dispose();
        }
    }
}
