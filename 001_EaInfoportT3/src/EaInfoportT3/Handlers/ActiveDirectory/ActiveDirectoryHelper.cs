using System.DirectoryServices;

namespace EaInfoportT3.Handlers.ActiveDirectory;

/// <summary>
/// Reads groups and their users from a directory over LDAP.
/// </summary>
public static class ActiveDirectoryHelper
{
    /// <summary>
    /// The directory entry at path (LDAP://server[:port]/container), bound with the given account
    /// on its first search.
    /// </summary>
    public static DirectoryEntry Setup(string path, string userName, string password)
    {
        return new DirectoryEntry(path, userName, password);
    }

    /// <summary>
    /// Every group of the directory as (name, distinguished name).
    /// </summary>
    public static List<(string, string)> GetAllGroups(DirectoryEntry directoryEntry)
    {
        using var searcher = new DirectorySearcher(directoryEntry, "(objectClass=group)");
        using var results = searcher.FindAll();
        return results.Cast<SearchResult>().Select(r => (Property(r, "cn"), Property(r, "distinguishedName"))).ToList();
    }

    /// <summary>
    /// The users of the named group, each with the fields the user synchronization reads; with
    /// deep, the users of nested groups too. An unknown group has no users.
    /// </summary>
    public static List<Dictionary<string, string>> GetGroupUsers(DirectoryEntry directoryEntry, string groupName, bool deep, ILogger logger = null)
    {
        using var searcher = new DirectorySearcher(directoryEntry, $"(&(objectClass=group)(cn={groupName}))");
        var group = searcher.FindOne();
        if (group == null)
        {
            logger?.LogWarning("AD group {name} not found", groupName);
            return new List<Dictionary<string, string>>();
        }

        return GetMembers(directoryEntry, Property(group, "distinguishedName"), deep, logger, new HashSet<string>());
    }

    private static List<Dictionary<string, string>> GetMembers(DirectoryEntry directoryEntry, string groupDn, bool deep, ILogger logger, HashSet<string> visited)
    {
        var users = new List<Dictionary<string, string>>();
        // A group nested in itself is read once.
        if (!visited.Add(groupDn))
            return users;

        using (var searcher = new DirectorySearcher(directoryEntry, $"(&(objectClass=user)(memberOf={groupDn}))"))
        using (var results = searcher.FindAll())
        {
            foreach (SearchResult result in results)
            {
                var userName = Property(result, "sAMAccountName");
                logger?.LogDebug("AD user {name} in group {group}", userName, groupDn);
                users.Add(new Dictionary<string, string>
                {
                    ["UserName"] = userName,
                    ["NormalizedUserName"] = userName.ToUpperInvariant(),
                    ["FirstName"] = Property(result, "givenName"),
                    ["SurName"] = Property(result, "sn"),
                    ["Department"] = Property(result, "department"),
                    ["Email"] = Property(result, "mail"),
                });
            }
        }

        if (deep)
        {
            using var searcher = new DirectorySearcher(directoryEntry, $"(&(objectClass=group)(memberOf={groupDn}))");
            using var results = searcher.FindAll();
            foreach (SearchResult result in results)
                users.AddRange(GetMembers(directoryEntry, Property(result, "distinguishedName"), deep, logger, visited));
        }

        return users;
    }

    private static string Property(SearchResult result, string name)
    {
        var values = result.Properties[name];
        return values.Count > 0 ? values[0]?.ToString() : null;
    }
}
