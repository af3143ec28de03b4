using System.Net;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;

namespace EaInfoportT3.Tests.Start
{
    /// <summary>
    /// The start tests change the working directory, which decides between setup and full mode,
    /// so they run one after another.
    /// </summary>
    [CollectionDefinition("Start", DisableParallelization = true)]
    public class StartCollection
    {
    }

    /// <summary>
    /// The program started from <see cref="Directory"/> (its working directory and content root),
    /// as `dotnet run` starts it from the directory that holds appsettings.json.
    /// </summary>
    public class StartHost : WebApplicationFactory<Program>
    {
        private readonly string _previous = System.IO.Directory.GetCurrentDirectory();

        public StartHost(string appsettingsJson = null)
        {
            Directory = System.IO.Directory.CreateTempSubdirectory("infoport-start-").FullName;
            if (appsettingsJson != null)
            {
                File.WriteAllText(Path.Combine(Directory, "appsettings.json"), appsettingsJson);
            }

        }

        public string Directory { get; }

        /// <summary>
        /// Starts the program from its directory; the working directory is put back once it runs.
        /// </summary>
        public StartHost Start()
        {
            System.IO.Directory.SetCurrentDirectory(Directory);
            try
            {
                _ = Server;
            }
            finally
            {
                System.IO.Directory.SetCurrentDirectory(_previous);
            }

            return this;
        }

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseContentRoot(Directory);
            builder.UseEnvironment("Production");
        }

        public HttpClient Browser() => CreateClient(new WebApplicationFactoryClientOptions { AllowAutoRedirect = false, HandleCookies = true });

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (System.IO.Directory.Exists(Directory))
            {
                System.IO.Directory.Delete(Directory, true);
            }
        }
    }

    /// <summary>
    /// The first form of a page as a browser posts it: text, hidden and number inputs, checked
    /// boxes and the selected options.
    /// </summary>
    public static class Form
    {
        public static List<KeyValuePair<string, string>> Fields(string html)
        {
            var fields = new List<KeyValuePair<string, string>>();
            foreach (Match input in Regex.Matches(html, "<input [^>]*>"))
            {
                var name = Attribute(input.Value, "name");
                var type = Attribute(input.Value, "type") ?? "text";
                if (name != null && (type != "checkbox" || input.Value.Contains("checked")))
                {
                    var value = WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "");
                    // A browser drops the line breaks of a text input's value.
                    fields.Add(new(name, type == "text" ? value.Replace("\r", "").Replace("\n", "") : value));
                }
            }

            // A text area's text as a browser sends it: without the line break after its tag, lines ended CRLF.
            foreach (Match area in Regex.Matches(html, "(<textarea [^>]*>)\r?\n?(.*?)</textarea>", RegexOptions.Singleline))
            {
                fields.Add(new(Attribute(area.Groups[1].Value, "name"), Regex.Replace(WebUtility.HtmlDecode(area.Groups[2].Value), "\r?\n", "\r\n")));
            }

            return fields;
        }

        public static List<KeyValuePair<string, string>> With(this List<KeyValuePair<string, string>> fields, string name, string value)
        {
            fields.RemoveAll(field => field.Key == name);
            fields.Add(new(name, value));
            return fields;
        }

        private static string Attribute(string tag, string name)
        {
            var match = Regex.Match(tag, $"\\s{name}=\"([^\"]*)\"");
            return match.Success ? match.Groups[1].Value : null;
        }

        public static async Task<HttpResponseMessage> PostAsync(this HttpClient client, string url, List<KeyValuePair<string, string>> fields)
            => await client.PostAsync(url, new FormUrlEncodedContent(fields));
    }
}
