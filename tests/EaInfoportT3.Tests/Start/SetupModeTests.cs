/*
 * Tests setup mode. A StartHost started with no settings shows the setup wizard, checks of a
 * section report their failure in the form, and Save writes appsettings.json and ends the program.
 * The last test runs the built program as a separate dotnet process in an empty temporary
 * directory and polls until it answers. Whatever the outcome, that test kills the process if it is
 * still running and deletes the directory.
 */
using System.Diagnostics;
using System.Net;
using System.Text.Json.Nodes;
using Xunit;

namespace EaInfoportT3.Tests.Start
{
    [Collection("Start")]
    public class SetupModeTests
    {
        /// <summary>
        /// The local PostgreSQL server, used on port 5432 by the Infoport database section.
        /// </summary>
        private const string Postgres = "127.0.0.1";

        /// <summary>
        /// Takes the page's own fields and sets the Infoport database section over them. "wrong"
        /// makes the check fail, while "infoport" matches the credentials that BrowsingHost
        /// connects with.
        /// </summary>
        private static List<KeyValuePair<string, string>> InfoportDatabase(string page, string password) => Form.Fields(page)
            .With("IpDBMS", "Npgsql").With("IpServer", Postgres).With("IpPort", "5432")
            .With("IpDatabase", "postgres").With("IpName", "infoport").With("IpPassword", password);

        [Fact]
        public async Task WithoutSettingsTheSetupWizardOpens()
        {
            // With no settings given, the host starts in setup mode, and the wizard answers at the
            // root.
            using var host = new StartHost().Start();

            var page = await host.Browser().GetStringAsync("/");

            Assert.Contains("<title>Setup - Infoport</title>", page);
            Assert.Contains("Infoport database", page);
            Assert.Contains("name=\"IpServer\"", page);
            Assert.Contains("Prefetch Repository Cache Job", page);
            Assert.Contains("XFrame Settings", page);
        }

        [Fact]
        public async Task ACheckedSectionShowsWhyItFailed()
        {
            using var host = new StartHost().Start();
            var browser = host.Browser();

            var response = await browser.PostAsync("/Setup/CheckInfoportSection", InfoportDatabase(await browser.GetStringAsync("/"), "wrong"));
            var page = await response.Content.ReadAsStringAsync();

            Assert.Contains("Error:", page);
            // The section's hidden field records the result of its check.
            Assert.Contains("name=\"SectionIpId\" value=\"unsuccessful\"", page);
        }

        [Fact]
        public async Task CheckAllChecksTheDatabaseMaintenanceJobToo()
        {
            using var host = new StartHost().Start();
            var browser = host.Browser();

            // "x" is not a valid minute for the maintenance cron, so CheckAll must mark that job's
            // section unsuccessful.
            var form = Form.Fields(await browser.GetStringAsync("/")).With("DatabaseMaintenanceCron1Minute", "x");
            var page = await (await browser.PostAsync("/Setup/CheckAll", form)).Content.ReadAsStringAsync();

            Assert.Contains("name=\"SectionDatabaseMaintenanceJobId\" value=\"unsuccessful\"", page);
        }

        /// <summary>
        /// As a new user does: the program started with no settings in its directory, the form
        /// filled in and saved; the settings file is written and the program ends to be started
        /// again with it.
        /// </summary>
        [Fact]
        public async Task SaveWritesTheSettingsFile()
        {
            var directory = Directory.CreateTempSubdirectory("infoport-setup-").FullName;
            // The working directory is the new empty folder, so the program finds no settings file
            // there and starts the wizard.
            using var program = Process.Start(new ProcessStartInfo("dotnet", $"\"{typeof(Program).Assembly.Location}\"")
            {
                WorkingDirectory = directory,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            try
            {
                // Redirects are not followed, so Save's answer can be checked as a Redirect
                // status. The cookie container keeps the session between requests.
                using var browser = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = new CookieContainer() })
                {
                    // No address is configured for the child process, so the default Kestrel HTTP
                    // port is used.
                    BaseAddress = new Uri("http://127.0.0.1:5000"),
                };
                string page = null;
                // Tries up to 120 times, 500 ms apart, while the process starts up. A refused
                // connection surfaces as an HttpRequestException.
                for (var attempt = 0; page == null && attempt < 120; attempt++)
                {
                    try
                    {
                        page = await browser.GetStringAsync("/");
                    }
                    catch (HttpRequestException)
                    {
                        await Task.Delay(500);
                    }
                }

                var response = await browser.PostAsync("/Setup/Save", InfoportDatabase(page, "infoport"));

                Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
                var settings = JsonNode.Parse(File.ReadAllText(Path.Combine(directory, "appsettings.json")));
                Assert.Contains("Database=postgres", (string)settings["ConnectionStrings"]["InfoportConnection_Npgsql"]);
                // After saving, the program must end by itself within 30 seconds.
                Assert.True(program.WaitForExit(30_000));
            }
            finally
            {
                if (!program.HasExited)
                {
                    // Kills the whole process tree so that no child process outlives the test.
                    program.Kill(true);
                }

                Directory.Delete(directory, true);
            }
        }
    }
}
