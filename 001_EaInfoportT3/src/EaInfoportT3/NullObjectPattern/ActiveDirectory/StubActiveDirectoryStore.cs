/*
 * Serves an in-memory, read-only view of Active Directory data built once, in the constructor,
 * from the ActiveDirectory:StubGroups configuration section. Each configured entry becomes an
 * ActiveDirectoryGroup under a single fixed directory, plus an IdentityDirectoryGroup that links
 * that group to an application group id. The queryable properties and the lookup methods search
 * these three lists. Every create, update, delete, add and remove call returns
 * IdentityResult.Success without touching the lists, so the data stays as configured for the
 * instance's lifetime.
 */
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.AD.Models;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Configuration;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace EaInfoportT3.NullObjectPattern.ActiveDirectory
{
    using ActiveDirectory = Calvovia.AspNetCore.AD.ActiveDirectory;

    /// <summary>
    /// A stub (null-object) implementation of <see cref="IActiveDirectoryStore"/> that replaces the real DB-backed store
    /// when no Active Directory is configured. All write operations are silently ignored (returning <see cref="IdentityResult.Success"/>),
    /// while queries return values derived from the <c>ActiveDirectory:StubGroups</c> section of appsettings.
    /// </summary>
    /// <remarks>
    /// <para>
    /// Expected appsettings shape:
    /// </para>
    /// <code>
    /// "ActiveDirectory": {
    ///   "StubGroups": [
    ///     {
    ///       "AdGroupName":         "Admin_Group",
    ///       "InfoportGroupId":     "502CF70F-AFF5-4FC5-82DF-3ECBA940B5C1"
    ///     }
    ///   ]
    /// }
    /// </code>
    /// </remarks>
    public class StubActiveDirectoryStore : IActiveDirectoryStore, IDisposable, IQueryableActiveDirectoryStore
    {
        /// <summary>
        /// Represents a single stub AD-group entry read from configuration.
        /// </summary>
        private record StubGroupEntry(string AdGroupName, string InfoportGroupId);

        /// <summary>
        /// These three lists are filled only in the constructor and are not changed afterwards;
        /// every query below reads from them.
        /// </summary>
        private readonly List<ActiveDirectory> _activeDirectories;
        private readonly List<ActiveDirectoryGroup> _activeDirectoryGroups;
        private readonly List<IdentityDirectoryGroup> _identityDirectoryGroups;

        /// <summary>
        /// Example: with two configured entries A and B, this yields one directory (Id 1) and
        /// groups A (Id 1) and B (Id 2), both pointing at it. It also yields links from group 1 to
        /// A's InfoportGroupId and from group 2 to B's. With the section missing, Get returns null,
        /// the fallback gives an empty list, and only the single directory exists.
        /// </summary>
        public StubActiveDirectoryStore(IConfiguration configuration)
        {
            // ----------------------------------------------------------------
            // 1. Load stub group entries from appsettings
            // ----------------------------------------------------------------
            List<StubGroupEntry> stubEntries = configuration.GetSection("ActiveDirectory:StubGroups")
                                                   .Get<List<StubGroupEntry>>()
                                               ?? new List<StubGroupEntry>();

            // ----------------------------------------------------------------
            // 2. Build the in-memory ActiveDirectory lifts (1 entry covers all stubs)
            // ----------------------------------------------------------------
            ActiveDirectory stubAd = new ActiveDirectory
            {
                Id       = 1,
                Name     = "[STUB]",
                Path     = "STUB",
                UserName = null,
                Password = null
            };

            // Only this one directory exists, so FindActiveDirectoryByIdAsync succeeds only for id
            // 1 and FindActiveDirectoryByNameAsync only for "[STUB]".
            _activeDirectories = new List<ActiveDirectory> { stubAd };

            // ----------------------------------------------------------------
            // 3. Build one ActiveDirectoryGroup per stub entry
            // ----------------------------------------------------------------
            _activeDirectoryGroups = stubEntries
                .Select((entry, index) => new ActiveDirectoryGroup
                {
                    Id               = index + 1,
                    Name             = entry.AdGroupName,
                    ActiveDirectory = stubAd
                })
                .ToList();

            // ----------------------------------------------------------------
            // 4. Build IdentityDirectoryGroup lifts (AD group ↔ InfoportGroup mapping)
            // ----------------------------------------------------------------
            _identityDirectoryGroups = stubEntries
                .Select((entry, index) =>
                {
                    // Step 3 built the groups from the same stubEntries in the same order, so
                    // position index is the group created for this entry. Running this before step
                    // 3, or filtering one list but not the other, would mismatch or overrun the
                    // indexes.
                    ActiveDirectoryGroup adGroup = _activeDirectoryGroups[index];
                    return new IdentityDirectoryGroup
                    {
                        ActiveDirectoryGroup       = adGroup,
                        ActiveDirectoryGroupId     = adGroup.Id,
                        ApplicationGroupId         = entry.InfoportGroupId,
                        Recursive                 = false
                    };
                })
                .ToList();
        }

        /// <summary>
        /// AsQueryable wraps in-memory lists, so callers' LINQ runs as LINQ to Objects against the
        /// constructor-built data.
        /// </summary>
        public IQueryable<ActiveDirectory> ActiveDirectories => _activeDirectories.AsQueryable();
        public IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups => _activeDirectoryGroups.AsQueryable();
        public IQueryable<IdentityDirectoryGroup> ActiveDirectoryGroupsApplicationGroupsRel => _identityDirectoryGroups.AsQueryable();

        public Task<ActiveDirectory> FindActiveDirectoryByNameAsync(string name, CancellationToken cancellationToken)
        {
            // The name match uses string ==, which is ordinal and case-sensitive; anything other
            // than "[STUB]" yields a completed task holding null.
            return Task.FromResult(_activeDirectories.FirstOrDefault(a => a.Name == name));
        }

        public Task<ActiveDirectory> FindActiveDirectoryByIdAsync(int? id, CancellationToken cancellationToken)
        {
            // A null id, or any id other than 1, returns null because the only directory has Id 1.
            return Task.FromResult(_activeDirectories.FirstOrDefault(a => a.Id == id));
        }

        public Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByNameAsync(string name, CancellationToken cancellationToken)
        {
            // This is a case-sensitive match on AdGroupName; if the configuration lists the same
            // name twice, the entry with the lower Id is returned.
            return Task.FromResult(_activeDirectoryGroups.FirstOrDefault(g => g.Name == name));
        }

        public Task<ActiveDirectoryGroup> FindActiveDirectoryGroupByIdAsync(int? id, CancellationToken cancellationToken)
        {
            // Group ids run from 1 to n in configuration order, so id 3 is the third StubGroups
            // entry; null or out-of-range ids give null.
            return Task.FromResult(_activeDirectoryGroups.FirstOrDefault(g => g.Id == id));
        }

        public Task<List<ActiveDirectoryGroup>> GetActiveDirectoryGroupsInADAsync(ActiveDirectory activeDirectory,
            CancellationToken cancellationToken)
        {
            // A null directory yields an empty list rather than an exception.
            if (activeDirectory == null)
                return Task.FromResult(new List<ActiveDirectoryGroup>());

            // Every group points at the single directory, so passing it (Id 1) returns all groups
            // and any other Id returns none.
            List<ActiveDirectoryGroup> groups = _activeDirectoryGroups
                .Where(g => g.ActiveDirectory?.Id == activeDirectory.Id)
                .ToList();

            return Task.FromResult(groups);
        }

        public Task<List<IdentityDirectoryGroup>>
            GetActiveDirectorieLinqsInApplicationGroupAsync(ApplicationGroup applicationGroup,
                CancellationToken cancellationToken)
        {
            if (applicationGroup == null)
                return Task.FromResult(new List<IdentityDirectoryGroup>());

            // Returns one link per configured entry whose InfoportGroupId equals the application
            // group's Id, so several AD group names mapped to the same id all come back; a null
            // group gives an empty list.
            List<IdentityDirectoryGroup> result = _identityDirectoryGroups
                .Where(idg => idg.ApplicationGroupId == applicationGroup.Id)
                .ToList();

            return Task.FromResult(result);
        }

        public List<string> GetApplicationGroupIdsInADGroup(ActiveDirectoryGroup activeDirectoryGroup,
            CancellationToken cancellationToken)
        {
            if (activeDirectoryGroup == null)
                return new List<string>();

            // Each group has exactly one link, so this returns a single-element list holding that
            // entry's InfoportGroupId; an unknown or null group gives an empty list.
            return _identityDirectoryGroups
                .Where(idg => idg.ActiveDirectoryGroupId == activeDirectoryGroup.Id)
                .Select(idg => idg.ApplicationGroupId)
                .ToList();
        }

        /// <summary>
        /// Write operations from here down report success but change nothing, so a created
        /// directory or group never appears in later queries and a deleted one remains.
        /// </summary>
        public Task<IdentityResult> CreateActiveDirectoryAsync(IActiveDirectory activeDirectory,
            CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> DeleteActiveDirectoryAsync(ActiveDirectory activeDirectory,
            CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> CreateActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup,
            CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> DeleteActiveDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup,
            CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> AddIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup,
            ApplicationGroup group, CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(ActiveDirectoryGroup activeDirectoryGroup,
            ApplicationGroup group, CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> RemoveIdentityDirectoryGroupAsync(IdentityDirectoryGroup identityDirectoryGroup,
            CancellationToken cancellationToken = default)
            => Task.FromResult(IdentityResult.Success);

        public Task<IdentityResult> UpdateActiveDirectoryAsync(ActiveDirectory activeDirectory,
            CancellationToken cancellationToken)
            => Task.FromResult(IdentityResult.Success);

        /// <summary>
        /// No-op — stub instance holds no disposable resources.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
