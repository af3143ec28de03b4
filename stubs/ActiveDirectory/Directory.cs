// Stand-in for the directory server (Active Directory over LDAP) and for the client libraries
// System.DirectoryServices and System.DirectoryServices.AccountManagement, which work on Windows
// only: it answers the calls the portal makes (DirectoryEntry/DirectorySearcher for the AD screens
// and the SynchronizeADUsers job, PrincipalContext/UserPrincipal/GroupPrincipal for the sign-in)
// from a small directory of users and groups given in the settings, section "DirectoryStandIn":
//   "DirectoryStandIn": {
//     "Server": "localhost",                       the host in LDAP://host[:port]/... it answers for
//     "Groups": [ "Architects" ],
//     "Users": [ { "SamAccountName": "jnovak", "Password": "...", "GivenName": "Jan",
//                  "Surname": "Novak", "Mail": "jnovak@example.org", "Department": "IT",
//                  "Groups": [ "Architects" ] } ] }
// The settings are read from appsettings.json in the working folder unless
// StandInDirectory.Configuration is given.
using Microsoft.Extensions.Configuration;

namespace System.DirectoryServices
{
    /// <summary>The directory the stand-in serves: one entry per user and group, LDAP attributes
    /// by name, each with its values.</summary>
    public static class StandInDirectory
    {
        private static IConfiguration _configuration;

        public static IConfiguration Configuration
        {
            get => _configuration ??= new ConfigurationBuilder()
                .AddJsonFile(IO.Path.Combine(IO.Directory.GetCurrentDirectory(), "appsettings.json"), optional: true)
                .AddEnvironmentVariables().Build();
            set => _configuration = value;
        }

        private static IConfigurationSection Section => Configuration.GetSection("DirectoryStandIn");

        internal static List<Dictionary<string, List<string>>> Entries()
        {
            var entries = new List<Dictionary<string, List<string>>>();
            var groups = Section.GetSection("Groups").Get<List<string>>() ?? new List<string>();
            foreach (var user in Section.GetSection("Users").GetChildren())
            {
                var userGroups = user.GetSection("Groups").Get<List<string>>() ?? new List<string>();
                groups.AddRange(userGroups);
                var sam = user["SamAccountName"];
                entries.Add(new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["objectClass"] = new() { "top", "person", "organizationalPerson", "user" },
                    ["distinguishedName"] = new() { "CN=" + sam },
                    ["cn"] = new() { sam },
                    ["sAMAccountName"] = new() { sam },
                    ["userPrincipalName"] = new() { user["Mail"] ?? sam },
                    ["givenName"] = Values(user["GivenName"]),
                    ["sn"] = Values(user["Surname"]),
                    ["displayName"] = new() { $"{user["GivenName"]} {user["Surname"]}".Trim() },
                    ["mail"] = Values(user["Mail"]),
                    ["department"] = Values(user["Department"]),
                    ["userPassword"] = Values(user["Password"]),
                    ["memberOf"] = userGroups.Select(g => "CN=" + g).ToList(),
                });
            }
            foreach (var group in groups.Distinct(StringComparer.OrdinalIgnoreCase))
            {
                entries.Add(new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
                {
                    ["objectClass"] = new() { "top", "group" },
                    ["distinguishedName"] = new() { "CN=" + group },
                    ["cn"] = new() { group },
                    ["sAMAccountName"] = new() { group },
                    ["name"] = new() { group },
                });
            }
            return entries;
        }

        private static List<string> Values(string value) => value == null ? new List<string>() : new List<string> { value };

        internal static string Value(Dictionary<string, List<string>> entry, string name) =>
            entry.TryGetValue(name, out var values) && values.Count > 0 ? values[0] : null;

        /// <summary>The stand-in answers only for the server named in its settings.</summary>
        internal static void Connect(string server)
        {
            // An unknown server gives InvalidOperationException here; the real libraries throw a
            // COMException or PrincipalServerDownException.
            if (!string.Equals(server, Section["Server"], StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("The server is not operational: " + server);
        }

        /// <summary>No user name binds anonymously; a user name must come with its password.</summary>
        internal static bool Bind(string userName, string password)
        {
            // An empty user name is accepted here without any check; the real DirectoryEntry and
            // PrincipalContext then bind with the Windows credentials of the process.
            if (string.IsNullOrEmpty(userName)) return true;
            var user = FindUser(userName);
            return user != null && Value(user, "userPassword") == password;
        }

        /// <summary>Finds a user by account name, with or without "DOMAIN\" or "@domain".</summary>
        internal static Dictionary<string, List<string>> FindUser(string name)
        {
            name = name.Split('\\').Last().Split('@').First();
            return Entries().FirstOrDefault(e => e["objectClass"].Contains("user") &&
                string.Equals(Value(e, "sAMAccountName"), name, StringComparison.OrdinalIgnoreCase));
        }

        internal static Dictionary<string, List<string>> FindGroup(string name) =>
            Entries().FirstOrDefault(e => e["objectClass"].Contains("group") &&
                string.Equals(Value(e, "cn"), name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Evaluates an LDAP filter: (&amp;...), (|...), (!...) and (attribute=value), where
        /// value may hold * wildcards; matching ignores case.</summary>
        internal static bool Matches(Dictionary<string, List<string>> entry, string filter)
        {
            var position = 0;
            return Match(entry, filter, ref position);
        }

        private static bool Match(Dictionary<string, List<string>> entry, string filter, ref int position)
        {
            if (filter[position] != '(') throw new ArgumentException("Invalid filter: " + filter);
            position++;
            var op = filter[position];
            if (op is '&' or '|' or '!')
            {
                position++;
                var results = new List<bool>();
                while (filter[position] == '(') results.Add(Match(entry, filter, ref position));
                position++;
                return op == '&' ? results.All(r => r) : op == '|' ? results.Any(r => r) : !results[0];
            }
            var end = filter.IndexOf(')', position);
            var parts = filter.Substring(position, end - position).Split('=', 2);
            position = end + 1;
            if (!entry.TryGetValue(parts[0], out var values)) return false;
            var pattern = "^" + Text.RegularExpressions.Regex.Escape(parts[1]).Replace("\\*", ".*") + "$";
            return values.Any(v => Text.RegularExpressions.Regex.IsMatch(v, pattern, Text.RegularExpressions.RegexOptions.IgnoreCase));
        }
    }

    /// <summary>A bound place in the directory: LDAP://host[:port][/container].</summary>
    public class DirectoryEntry : IDisposable
    {
        public DirectoryEntry(string path, string username, string password)
        {
            Path = path;
            Username = username;
            Password = password;
        }

        public string Path { get; }
        public string Username { get; }
        public string Password { get; }

        /// <summary>Connects and binds, as the first search does.</summary>
        internal void Bind()
        {
            StandInDirectory.Connect(new Uri(Path).Host);
            if (!StandInDirectory.Bind(Username, Password))
                throw new UnauthorizedAccessException("The user name or password is incorrect.");
        }

        public void Dispose()
        {
        }
    }

    public class DirectorySearcher : IDisposable
    {
        public DirectorySearcher(DirectoryEntry searchRoot, string filter)
        {
            SearchRoot = searchRoot;
            Filter = filter;
        }

        public DirectoryEntry SearchRoot { get; }
        public string Filter { get; }

        /// <summary>
        /// The search runs over the whole directory and ignores the container in SearchRoot's path,
        /// unlike the real searcher, which searches only below it.
        /// </summary>
        public SearchResultCollection FindAll()
        {
            SearchRoot.Bind();
            return new SearchResultCollection(StandInDirectory.Entries()
                .Where(e => StandInDirectory.Matches(e, Filter))
                .Select(e => new SearchResult(new ResultPropertyCollection(e))).ToList());
        }

        public SearchResult FindOne() => FindAll().FirstOrDefault();

        public void Dispose()
        {
        }
    }

    public class SearchResultCollection : List<SearchResult>, IDisposable
    {
        public SearchResultCollection(IEnumerable<SearchResult> results) : base(results)
        {
        }

        public void Dispose()
        {
        }
    }

    public class SearchResult
    {
        public SearchResult(ResultPropertyCollection properties) => Properties = properties;

        public ResultPropertyCollection Properties { get; }
    }

    /// <summary>The attributes of one entry; a missing attribute reads as no values.</summary>
    public class ResultPropertyCollection
    {
        private readonly Dictionary<string, List<string>> _entry;

        public ResultPropertyCollection(Dictionary<string, List<string>> entry) => _entry = entry;

        public ResultPropertyValueCollection this[string name] =>
            new(_entry.TryGetValue(name, out var values) ? values.Cast<object>().ToList() : new List<object>());

        public bool Contains(string propertyName) => _entry.ContainsKey(propertyName);
    }

    public class ResultPropertyValueCollection : List<object>
    {
        public ResultPropertyValueCollection(IEnumerable<object> values) : base(values)
        {
        }
    }
}

namespace System.DirectoryServices.AccountManagement
{
    public enum ContextType
    {
        Machine = 0,
        Domain = 1,
        ApplicationDirectory = 2,
    }

    [Flags]
    public enum ContextOptions
    {
        Negotiate = 1,
        SimpleBind = 2,
        SecureSocketLayer = 4,
        Signing = 8,
        Sealing = 16,
        ServerBind = 32,
    }

    public enum IdentityType
    {
        SamAccountName = 0,
        Name = 1,
        UserPrincipalName = 2,
        DistinguishedName = 3,
    }

    /// <summary>A connection to the directory; a machine context has no directory behind it.</summary>
    public class PrincipalContext : IDisposable
    {
        /// <summary>
        /// A machine context has no accounts in this stub: ValidateCredentials gives false and
        /// FindByIdentity gives null, where the real one uses the local machine's accounts.
        /// </summary>
        public PrincipalContext(ContextType contextType)
        {
            ContextType = contextType;
            Name = Environment.MachineName;
            ConnectedServer = Environment.MachineName;
        }

        /// <summary>Connects to name ("host" or "host:port") and binds with the given account.</summary>
        public PrincipalContext(ContextType contextType, string name, string container, ContextOptions options, string userName, string password)
        {
            ContextType = contextType;
            Name = name;
            Container = container;
            var server = name.Split(':')[0];
            StandInDirectory.Connect(server);
            if (!StandInDirectory.Bind(userName, password))
                throw new UnauthorizedAccessException("The user name or password is incorrect.");
            ConnectedServer = server;
        }

        public ContextType ContextType { get; }
        public string Name { get; }
        public string Container { get; }
        public string ConnectedServer { get; }

        internal bool HasDirectory => ContextType != ContextType.Machine;

        public bool ValidateCredentials(string userName, string password) =>
            HasDirectory && !string.IsNullOrEmpty(userName) && StandInDirectory.Bind(userName, password);

        public void Dispose()
        {
        }
    }

    public abstract class Principal : IDisposable
    {
        protected Principal(PrincipalContext context) => Context = context;

        public PrincipalContext Context { get; }
        public string SamAccountName { get; set; }
        public string Name { get; set; }
        public string DisplayName { get; set; }

        /// <summary>Direct membership, as the entry's memberOf lists it.</summary>
        public bool IsMemberOf(GroupPrincipal group)
        {
            var entry = Context.HasDirectory ? StandInDirectory.FindUser(SamAccountName) : null;
            return entry != null && entry["memberOf"].Contains("CN=" + group.Name, StringComparer.OrdinalIgnoreCase);
        }

        public void Dispose()
        {
        }
    }

    public class UserPrincipal : Principal
    {
        public UserPrincipal(PrincipalContext context) : base(context)
        {
        }

        public string GivenName { get; set; }
        public string Surname { get; set; }
        public string EmailAddress { get; set; }
        public string UserPrincipalName { get; set; }

        /// <summary>
        /// identityType is ignored here: the value is always matched as an account name once any
        /// domain part is cut off, whereas the real method matches by the given type.
        /// </summary>
        public static UserPrincipal FindByIdentity(PrincipalContext context, IdentityType identityType, string identityValue)
        {
            var entry = context.HasDirectory && identityValue != null ? StandInDirectory.FindUser(identityValue) : null;
            if (entry == null) return null;
            return new UserPrincipal(context)
            {
                SamAccountName = StandInDirectory.Value(entry, "sAMAccountName"),
                Name = StandInDirectory.Value(entry, "cn"),
                DisplayName = StandInDirectory.Value(entry, "displayName"),
                GivenName = StandInDirectory.Value(entry, "givenName"),
                Surname = StandInDirectory.Value(entry, "sn"),
                EmailAddress = StandInDirectory.Value(entry, "mail"),
                UserPrincipalName = StandInDirectory.Value(entry, "userPrincipalName"),
            };
        }
    }

    public class GroupPrincipal : Principal
    {
        public GroupPrincipal(PrincipalContext context) : base(context)
        {
        }

        public static GroupPrincipal FindByIdentity(PrincipalContext context, string identityValue)
        {
            var entry = context.HasDirectory && identityValue != null ? StandInDirectory.FindGroup(identityValue) : null;
            if (entry == null) return null;
            var name = StandInDirectory.Value(entry, "cn");
            return new GroupPrincipal(context) { SamAccountName = name, Name = name, DisplayName = name };
        }
    }
}
