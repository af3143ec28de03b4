using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Tests.Notify;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace EaInfoportT3.Tests.Permissions;

/// <summary>
/// The program's services with the tree services the licence keeps back (NotifyFixture), the
/// portal roles, and three users of its repository with the Tree role: an administrator of the
/// repository, the fixture's reader and a stranger.
/// </summary>
public sealed class PermissionsFixture : IAsyncLifetime
{
    private readonly NotifyFixture _portal = new NotifyFixture(treeServices: true);

    public IServiceProvider Services => _portal.App.Services;
    public Repository Repository => _portal.Repository;
    public ApplicationUser Admin, Reader, Stranger;

    public async Task InitializeAsync()
    {
        // The views are compiled into the program's assembly, which is not the test run's entry.
        Services.GetRequiredService<ApplicationPartManager>().ApplicationParts.Add(new CompiledRazorAssemblyPart(typeof(EaInfoportT3.Controllers.RepositoryController).Assembly));
        using var scope = Services.CreateScope();
        var sp = scope.ServiceProvider;
        foreach (var role in new[] { "Repository", "AdminRepository", "Tree" })
            await sp.GetRequiredService<RoleManager<ApplicationRole>>().CreateAsync(new ApplicationRole(role));
        Admin = await NewUser(sp, "admin", "AdminRepository");
        Reader = await NewUser(sp, null, existing: _portal.User.Id);
        Stranger = await NewUser(sp, "stranger");
        sp.GetRequiredService<TreeManager>().GetRepository(Repository.Id); // the tree as the tree page loads it
    }

    private async Task<ApplicationUser> NewUser(IServiceProvider sp, string name, string role = null, string existing = null)
    {
        var users = sp.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>();
        var user = existing != null ? await users.FindByIdAsync(existing)
            : new ApplicationUser { UserName = name, NormalizedUserName = name.ToUpperInvariant(), Email = name + "@example.org", RepositoryId = Repository.Id };
        if (existing == null) await sp.GetRequiredService<IUserStore<ApplicationUser>>().CreateAsync(user, default);
        foreach (var r in new[] { "Tree", role }.Where(r => r != null))
            Assert.True((await users.AddToRoleRepoAsync(user, Repository, r)).Succeeded);
        return user;
    }

    public Task DisposeAsync() => _portal.DisposeAsync().AsTask();
}
