/*
 * Checks what the audit writes: sign-in and sign-out through the AuditLogin middleware, a user
 * update through the audited user manager, and a new package access through ModelManager with an
 * audit callback. The first test configures Serilog with a sub-logger that keeps only events whose
 * SourceContext contains Audit and writes them one line each, as comma-separated fields, to a file
 * rolled daily under the audit folder. It then reads that file back through AuditManager. The
 * second test collects the audit objects in a list instead of a file, and the third checks that
 * AuditManager will not read a path that leaves the audit folder.
 */
using System.Security.Claims;
using System.Text;
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.AuditLog;
using EaInfoportT3.AuditLog.Login;
using EaInfoportT3.Extensions.CompareExtension;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Managers.Audit;
using Calvovia.AspNetCore.Model;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Xunit;

namespace EaInfoportT3.Tests.Notify;

/// <summary>
/// Each test makes its own NotifyFixture and disposes it at the end.
/// </summary>
public class AuditTests
{
    /// <summary>
    /// The audit sub-logger as the Setup wizard writes it into the Serilog settings.
    /// </summary>
    private static readonly Dictionary<string, string> AuditSettings = new()
    {
        ["Serilog:MinimumLevel:Default"] = "Information",
        ["Serilog:WriteTo:0:Name"] = "Logger",
        ["Serilog:WriteTo:0:Args:configureLogger:WriteTo:0:Name"] = "File",
        ["Serilog:WriteTo:0:Args:configureLogger:WriteTo:0:Args:path"] = "audit/audit-.csv",
        ["Serilog:WriteTo:0:Args:configureLogger:WriteTo:0:Args:rollingInterval"] = "Day",
        ["Serilog:WriteTo:0:Args:configureLogger:WriteTo:0:Args:outputTemplate"] = "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz},{Level},[{SourceContext:l}],{Message:l},{UserId:l}{NewLine}",
        ["Serilog:WriteTo:0:Args:configureLogger:Filter:0:Name"] = "ByIncludingOnly",
        ["Serilog:WriteTo:0:Args:configureLogger:Filter:0:Args:expression"] = "Contains(SourceContext, 'Audit')",
    };

    /// <summary>
    /// Runs the sign-in, sign-out, user edit and package access in turn, then expects all four in
    /// the single audit file.
    /// </summary>
    [Fact]
    public async Task SignInUserEditAndPackageAccessAreListedAndInTheCsv()
    {
        // Files from an earlier run are removed first, so Assert.Single below finds only the file
        // this run writes.
        if (Directory.Exists("audit")) Directory.Delete("audit", true);
        // The fixture is given the audit settings, so its logging writes the audit file.
        await using (var fixture = new NotifyFixture(AuditSettings))
        {
            using var scope = fixture.App.Services.CreateScope();
            var services = scope.ServiceProvider;
            // A hand-built POST to the login path whose form body carries the user name the audit
            // line reports.
            var request = new DefaultHttpContext { RequestServices = services };
            request.Request.Method = "POST";
            request.Request.Path = "/Account/Login";
            request.Request.Body = new MemoryStream(Encoding.UTF8.GetBytes("UserName=reader&Password=secret"));

            // The sign-in answers with its redirect; the audit in front of it writes the line.
            await new AuditLogin(context => { context.Response.StatusCode = 302; return Task.CompletedTask; },
                services.GetRequiredService<ILogger<AuditLogin>>()).Invoke(request);
            // The sign-out link is a GET without a form; the authentication behind the audit names the user.
            var logout = new DefaultHttpContext { RequestServices = services };
            // The sign-out request has no body, so the user name comes from context.User, which
            // the next delegate sets before the audit writes its line.
            logout.Request.Method = "GET";
            logout.Request.Path = "/Account/Logout";
            await new AuditLogin(context =>
                {
                    context.User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, "reader") }, "Identity.Application"));
                    context.Response.StatusCode = 302;
                    return Task.CompletedTask;
                },
                services.GetRequiredService<ILogger<AuditLogin>>()).Invoke(logout);

            // The audit information for the edit and the package access is built from the login
            // request's context.
            var information = new BasicAuditInformation(request);
            var user = await services.GetRequiredService<ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository>>().FindByIdAsync(fixture.User.Id);
            // The edited copy differs from the stored user only in its first name.
            var edited = new ApplicationUser { Id = user.Id, UserName = user.UserName, Email = user.Email, FirstName = "Ada" };
            // The difference is taken before user is changed on the next line; taken afterwards,
            // the two users would no longer differ.
            var diff = edited.DetailedCompare(user);
            user.FirstName = edited.FirstName;
            // The delegate gives UpdateAsync the filtered differences it audits; the update must
            // succeed.
            Assert.True((await services.GetRequiredService<AuditedFactoryApplicationUserManager>()
                .UpdateAsync(information, user, fixture.Repository, () => CompareExtension.FilterVariencesInUser(diff))).Succeeded);

            var packageAudit = services.GetRequiredService<IAuditServicePackageAccess>();
            // The package access is created with a callback that passes each audit object to the
            // package access audit service, which writes it to the log.
            await services.GetRequiredService<ModelManager>().CreatePackageAccessAsync(
                new PackageAccess { RepositoryId = fixture.Repository.Id, Package = "{00000000-0000-0000-0000-000000000003}", DefaultReadAllowed = true },
                audit => packageAudit.ParseAuditObjectToAuditLog(information, audit));

            var auditManager = services.GetRequiredService<AuditManager>();
            // Exactly one audit file is expected, since the folder was emptied before the run.
            var file = Assert.Single(await auditManager.GetAuditViewModels());
            var csv = Encoding.UTF8.GetString(await auditManager.GetFileBytes(file.FilePath));
            Assert.Contains("Successful login for user: reader", csv);
            Assert.Contains("Successful logout for user: reader", csv);
            // The user edit is logged with the changed property's name.
            Assert.Contains("updated user reader: FirstName", csv);
            // The package access line contains the package's GUID.
            Assert.Contains("{00000000-0000-0000-0000-000000000003}", csv);
        }
        // The audit folder is removed again after the using block has disposed the fixture.
        Directory.Delete("audit", true);
    }

    /// <summary>
    /// A package access change saved during a signed-in request is audited under that user's id.
    /// </summary>
    [Fact]
    public async Task APackageAccessChangeIsAuditedUnderTheActingUser()
    {
        // No audit settings are passed here, so the audit objects are checked in the list and not
        // in a file.
        await using var fixture = new NotifyFixture();
        using var scope = fixture.App.Services.CreateScope();
        var services = scope.ServiceProvider;
        // The accessor's HttpContext is set by hand, as it would be during a signed-in request,
        // with only a NameIdentifier claim.
        services.GetRequiredService<IHttpContextAccessor>().HttpContext = new DefaultHttpContext
        {
            User = new ClaimsPrincipal(new ClaimsIdentity(new[] { new Claim(ClaimTypes.NameIdentifier, fixture.User.Id) }, "Identity.Application"))
        };
        // The callback adds each audit object to this list instead of writing it to the log.
        var audits = new List<Calvovia.Models.Audit.Audit>();
        await services.GetRequiredService<ModelManager>().CreatePackageAccessAsync(
            new PackageAccess { RepositoryId = fixture.Repository.Id, Package = "{00000000-0000-0000-0000-000000000003}", DefaultReadAllowed = true },
            audits.Add);

        // Exactly one audit object is made, and it carries the id of the user from the
        // HttpContext.
        Assert.Equal(fixture.User.Id, Assert.Single(audits).UserId);
    }

    [Fact]
    public async Task AFileOutsideTheAuditFolderIsNotServed()
    {
        // The relative path starts in audit but leaves it through .. into audit2, so reading it
        // throws UnauthorizedAccessException.
        await Assert.ThrowsAsync<UnauthorizedAccessException>(() => new AuditManager().GetFileBytes("audit/../audit2/audit-20260101.csv"));
    }
}
