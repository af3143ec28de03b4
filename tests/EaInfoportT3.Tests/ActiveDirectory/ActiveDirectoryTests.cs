/*
 * Tests the Active Directory managers and the user synchronization job against a portal built by
 * the DirectoryPortal fixture with LDAP on. An LDAP-off fixture and a settings check that needs no
 * fixture follow. Every test in the first class shares one fixture database, so each registers its
 * directory under a name of its own (Corp, Listed, Linked, Synchronized, Removing); as the first
 * test shows, a repeated name fails. The synchronization tests set up links in one scope, run the
 * job, then check through managers from a new scope, carrying only the portal group's id across.
 */
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Extensions.ServiceStartup;
using EaInfoportT3.Handlers.ActiveDirectory;
using EaInfoportT3.Managers.UserActiveDirectory;
using EaInfoportT3.NullObjectPattern.ActiveDirectory;
using EaInfoportT3.Services.Scheduler;
using EaInfoportT3.Services.Scheduler.AD;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace EaInfoportT3.Tests.ActiveDirectory
{
    using ActiveDirectory = Calvovia.AspNetCore.AD.ActiveDirectory;

    /// <summary>
    /// What the administrator's Active Directory screens do, and the SynchronizeADUsers job, with
    /// LDAP on and the stand-in directory behind them.
    /// </summary>
    public class ActiveDirectoryTests : IClassFixture<DirectoryPortal>
    {
        /// <summary>
        /// Created once by xUnit for the whole class, so its database, and every directory and
        /// group the tests add to it, carries over from test to test.
        /// </summary>
        private readonly DirectoryPortal _portal;

        public ActiveDirectoryTests(DirectoryPortal portal)
        {
            _portal = portal;
        }

        private static async Task<ActiveDirectory> RegisterAsync(ActiveDirectoryManager manager, string name)
        {
            var directory = new ActiveDirectory { Name = name, Path = DirectoryPortal.DirectoryPath, UserName = "svc", Password = "svc-secret" };
            Assert.True((await manager.CreateActiveDirectoryAsync(directory)).Succeeded);
            return directory;
        }

        [Fact]
        public async Task RegisteredDirectoryIsListedAndItsNameTaken()
        {
            using var scope = _portal.Services.CreateScope();
            var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();

            var directory = await RegisterAsync(manager, "Corp");
            // Same name, no account: expected to fail with exactly one error, coded
            // DuplicateActiveDirectoryName; Assert.Single also fails if any other error comes with
            // it.
            var again = await manager.CreateActiveDirectoryAsync(new ActiveDirectory { Name = "Corp", Path = DirectoryPortal.DirectoryPath });

            Assert.Contains(manager.ActiveDirectories.ToList(), d => d.Id == directory.Id && d.Path == DirectoryPortal.DirectoryPath);
            Assert.Equal("DuplicateActiveDirectoryName", Assert.Single(again.Errors).Code);
        }

        [Fact]
        public async Task DirectorysGroupsAreListedAndOneIsRegistered()
        {
            using var scope = _portal.Services.CreateScope();
            var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();
            var directory = await RegisterAsync(manager, "Listed");

            var offered = ActiveDirectoryHelper.GetAllGroups(ActiveDirectoryHelper.Setup(directory.Path, directory.UserName, directory.Password));
            await manager.CreateActiveDirectoryGroupAsync(new ActiveDirectoryGroup { Name = "Readers", ActiveDirectory = directory });

            Assert.Equal(new[] { "Architects", "Readers" }, offered.Select(g => g.Item1).OrderBy(n => n));
            // Of the two groups offered, only the registered Readers comes back as belonging to
            // this directory.
            Assert.Equal("Readers", Assert.Single(await manager.GetActiveDirectoryGroupsInAD(directory)).Name);
        }

        [Fact]
        public async Task DirectoryGroupIsLinkedToAPortalGroupAndUnlinked()
        {
            using var scope = _portal.Services.CreateScope();
            var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();
            var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>();
            var directory = await RegisterAsync(manager, "Linked");
            var group = new ActiveDirectoryGroup { Name = "Readers", ActiveDirectory = directory };
            await manager.CreateActiveDirectoryGroupAsync(group);
            var portalGroup = new ApplicationGroup("Linked readers", RepositoryMVHelper.PortalId);
            await groups.CreateAsync(portalGroup);

            // The link shows from both sides: the directory group lists just this portal group's
            // id, and the portal group has one directory link.
            Assert.True((await manager.AddIdentityDirectoryGroupAsync(group, portalGroup)).Succeeded);
            Assert.Equal(new[] { portalGroup.Id }, manager.GetApplicationGroupIdsInADGroup(group));
            Assert.Single(await manager.GetActiveDirectorieLinqsInApplicationGroupAsync(portalGroup));

            // After unlinking, the directory group lists no portal group at all.
            Assert.True((await manager.RemoveIdentityDirectoryGroupAsync(group, portalGroup)).Succeeded);
            Assert.Empty(manager.GetApplicationGroupIdsInADGroup(group));
        }

        [Fact]
        public async Task SynchronizeADUsersJobCreatesTheLinkedGroupsUsers()
        {
            // Only the id leaves the first scope; the group is found again afresh after the job.
            string portalGroupId;
            using (var scope = _portal.Services.CreateScope())
            {
                var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();
                var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>();
                var directory = await RegisterAsync(manager, "Synchronized");
                var group = new ActiveDirectoryGroup { Name = "Architects", ActiveDirectory = directory };
                await manager.CreateActiveDirectoryGroupAsync(group);
                var portalGroup = new ApplicationGroup("Synchronized architects", RepositoryMVHelper.PortalId);
                await groups.CreateAsync(portalGroup);
                await manager.AddIdentityDirectoryGroupAsync(group, portalGroup);
                portalGroupId = portalGroup.Id;
            }

            await _portal.Services.GetRequiredService<SynchronizeADUsersService>().SynchronizeAsync();

            using (var scope = _portal.Services.CreateScope())
            {
                var users = scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository>>();
                var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>();
                var user = await users.FindByNameAsync("jnovak");
                Assert.NotNull(user);
                Assert.Equal("jnovak@example.org", user.Email);
                Assert.True(await groups.IsInUserAsync(await groups.FindByIdAsync(portalGroupId), user));
                // svc is only in Readers, and no test in this class leaves a Readers group linked
                // to a portal group, so the job must not create that user.
                Assert.Null(await users.FindByNameAsync("svc"));
            }
        }

        /// <summary>
        /// The job with RemoveUserFromGroup on (SchedulerJobs:SynchronizeADUsersJob) takes out of a
        /// linked group only those no longer in its directory group.
        /// </summary>
        [Fact]
        public async Task SynchronizingWithRemovalKeepsTheMembersStillInTheDirectoryGroup()
        {
            string portalGroupId;
            using (var scope = _portal.Services.CreateScope())
            {
                var manager = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>();
                var group = new ActiveDirectoryGroup { Name = "Architects", ActiveDirectory = await RegisterAsync(manager, "Removing") };
                await manager.CreateActiveDirectoryGroupAsync(group);
                var portalGroup = new ApplicationGroup("Removing architects", RepositoryMVHelper.PortalId);
                await scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>().CreateAsync(portalGroup);
                await manager.AddIdentityDirectoryGroupAsync(group, portalGroup);
                portalGroupId = portalGroup.Id;
            }
            // A throwaway provider only to get an options monitor whose named
            // SynchronizeADUsersJob options turn RemoveUserFromGroup on; the fixture's own
            // singleton keeps its options.
            var options = new ServiceCollection().Configure<SynchronizeADUsersJobOptions>("SynchronizeADUsersJob", o => o.RemoveUserFromGroup = true)
                .BuildServiceProvider().GetRequiredService<IOptionsMonitor<SynchronizeADUsersJobOptions>>();

            // Built by hand with those options but with the fixture's scope factory, so it works
            // on the same database as the setup above.
            await new SynchronizeADUsersService(options, NullLogger<SynchronizeADUsersService>.Instance, _portal.Services.GetRequiredService<IServiceScopeFactory>()).SynchronizeAsync();

            using (var scope = _portal.Services.CreateScope())
            {
                var groups = scope.ServiceProvider.GetRequiredService<ApplicationGroupManager<ApplicationGroup, ApplicationUser, Calvovia.AspNetCore.Identity.Repository>>();
                var jnovak = await scope.ServiceProvider.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Calvovia.AspNetCore.Identity.Repository>>().FindByNameAsync("jnovak");
                Assert.True(await groups.IsInUserAsync(await groups.FindByIdAsync(portalGroupId), jnovak));
            }
        }
    }

    public class ActiveDirectoryOffTests : IClassFixture<DirectoryPortalLdapOff>
    {
        private readonly DirectoryPortalLdapOff _portal;

        public ActiveDirectoryOffTests(DirectoryPortalLdapOff portal)
        {
            _portal = portal;
        }

        [Fact]
        public void WithLdapOffTheNullObjectsServe()
        {
            using var scope = _portal.Services.CreateScope();

            var directories = scope.ServiceProvider.GetRequiredService<ActiveDirectoryManager>().ActiveDirectories.ToList();
            var signIn = scope.ServiceProvider.GetRequiredService<IUserActiveDirectoryManager>();

            // With LDAP off, the manager lists a single directory named [STUB] and the store is
            // the stub store. A directory sign-in gives null even for jnovak's right password.
            Assert.Equal("[STUB]", Assert.Single(directories).Name);
            Assert.IsType<StubActiveDirectoryStore>(scope.ServiceProvider.GetRequiredService<IActiveDirectoryStore>());
            Assert.Null(signIn.CheckAndSyncLoginAgainstActiveDirectory(new ActiveDirectoryLoginInfo { UserName = "jnovak", Password = "novak-secret" }));
        }
    }

    public class SignInSettingsTests
    {
        [Fact]
        public void LdapAndOpenIdBothOnStopTheStart()
        {
            // Both LDAP and KeyCloak are on, with an empty connection string: registration itself
            // throws before any database is needed, and the message names both keys.
            var settings = DirectoryPortal.Settings(ldap: true, openId: true, connection: "");

            var error = Assert.Throws<InvalidOperationException>(() => new ServiceCollection().AddCalvoviaAuthenticationCollection(settings));

            Assert.Contains("'LDAP:active'", error.Message);
            Assert.Contains("'KeyCloak:active'", error.Message);
        }
    }
}
