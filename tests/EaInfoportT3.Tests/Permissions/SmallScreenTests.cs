/*
 * Runs against the started program shared through FullModeHost in the Start collection. One test
 * fetches the shared error and not-found views and checks their status codes and headings. The
 * other signs in as admin through the login form and checks that the licence page shows an empty
 * validity and PackagePermission No.
 */
using System.Net;
using EaInfoportT3.Tests.Start;
using Xunit;

namespace EaInfoportT3.Tests.Permissions
{
    /// <summary>
    /// The shared error and not-found views of CalvoviaController, as any of its controllers
    /// answers with them, and the licence page, from the started program.
    /// </summary>
    [Collection("Start")]
    public class SmallScreenTests : IClassFixture<FullModeHost>
    {
        private readonly StartHost _host;

        public SmallScreenTests(FullModeHost fullMode) => _host = fullMode.Host;

        [Fact]
        public async Task ErrorAndNotFoundViewsRenderWithTheirStatus()
        {
            var browser = _host.Browser();
            var error = await browser.GetAsync("/Php/SharedErrorView");
            var notFound = await browser.GetAsync("/Php/SharedNotFoundView");

            // Both statuses are compared as one tuple, so a failure shows the pair.
            Assert.Equal((HttpStatusCode.InternalServerError, HttpStatusCode.NotFound), (error.StatusCode, notFound.StatusCode));
            Assert.Contains("500 Error", await error.Content.ReadAsStringAsync());
            Assert.Contains("404 NotFound", await notFound.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task LicencePageShowsNoValidityAndNoLicensedModuleWithoutAKey()
        {
            var browser = _host.Browser();
            // The fields are read from the rendered login page, so the post carries its other
            // fields along with the two set here.
            var form = Form.Fields(await browser.GetStringAsync("/Account/Login"));
            await browser.PostAsync("/Account/Login", form.With("UserName", "admin").With("Password", "admin123"));

            var page = await browser.GetAsync("/License/Index");

            Assert.Equal(HttpStatusCode.OK, page.StatusCode);
            var html = await page.Content.ReadAsStringAsync();
            Assert.Contains("<dt>Valid to</dt><dd></dd>", html);
            Assert.Contains("<dt>PackagePermission</dt><dd>No</dd>", html);
        }
    }
}
