/*
 * Hosts only MVC and the program's controllers on an in-memory TestServer with the default route,
 * and checks that PhpRedirection's Index answers a legacy address with a 302 that carries the id
 * over, still encoded, as the guid query value of the repository page.
 */
using System.Net;
using EaInfoportT3.Controllers;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Xunit;

namespace EaInfoportT3.Tests.Permissions
{
    public class LegacyRedirectTests
    {
        [Fact]
        public async Task LegacyPhpAddressRedirectsToItsRepositoryPage()
        {
            var builder = WebApplication.CreateBuilder();
            builder.WebHost.UseTestServer();
            // The controllers live in the program's assembly, not the test assembly, so it is
            // added as an application part.
            builder.Services.AddControllersWithViews().AddApplicationPart(typeof(PhpRedirection).Assembly);
            await using var app = builder.Build();
            app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            await app.StartAsync();

            var client = app.GetTestClient();
            var response = await client.GetAsync("/PhpRedirection/Index?id=%7BA1B2%7D&force=true");

            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Equal("/Repository?guid=%7BA1B2%7D", response.Headers.Location?.OriginalString);
        }
    }
}
