/*
 * Wraps directory lookups and syncs application groups with directory groups. The sync method
 * reads from the database every non-deleted repository whose application groups link to directory
 * groups. It groups those rows by directory group name and connection settings, opens a directory
 * entry per group, reads its members and passes them with the linked (group id, repository id)
 * pairs to the user manager. Check and the Get methods use a static entry that only the sync loop
 * assigns, so they read through the connection the latest pass set; before any sync it is null.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Handlers.ActiveDirectory;
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;
using System.Security.Principal;

namespace Calvovia.AspNetCore.ActiveDirectory
{
    public class ActiveDirectoryService
    {

        /// <summary>
        /// Static, so one entry is shared by every instance of the service; each sync pass
        /// overwrites it, and concurrent syncs on different instances replace each other's value.
        /// </summary>
        private static DirectoryEntry _DirectoryEntry;
        private readonly InfoportDbContext _infoportDbContext;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;

        public ActiveDirectoryService(
            InfoportDbContext infoportDbContext,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager)
        {
            _infoportDbContext = infoportDbContext;
            _userManager = userManager;
            _groupManager = groupManager;
            _repositoryManager = repositoryManager;
        }
        internal string Check()
        {
            return ActiveDirectoryHelper.Check(_DirectoryEntry);
        }

        internal List<(string, string)> GetAllGroups()
        {
            return ActiveDirectoryHelper.GetAllGroups(_DirectoryEntry);
        }

        internal List<(string, string, string)> GetAllUsers()
        {
            return ActiveDirectoryHelper.GetAllUsers(_DirectoryEntry);
        }

        /// <summary>
        /// The deep flag is handed to the helper unchanged; the sync loop always passes false.
        /// </summary>
        internal List<Dictionary<string,string>> GetGroupUsers(string group, bool deep)
        {
            return ActiveDirectoryHelper.GetGroupUsers(_DirectoryEntry, group, deep);
        }
        /// <summary>
        /// Values combine bitwise, so Create | Update gives 3 and Create | Add | Remove gives 49.
        /// </summary>
        [Flags]
        public enum UserGroupSynchronizeFlag
        {
            None = 0,           //  0000 0000
            Create = 1,         //  0000 0001                               
            Update = 2,         //  0000 0010
            Delete = 4,         //  0000 0100
            Add = 16,          //   0001 0000
            Remove = 32,         //  0010 0000
        }
        internal void SyncRepositoryGroupsWithActiveDirectoryGroups(UserGroupSynchronizeFlag optionFlags)
        {
            // Inner joins drop any repository or application group with no directory group link,
            // so those never reach Synchronize.
            var ret = (from r in _infoportDbContext.Repositories where r.IsDeleted == false
                       join ig in _infoportDbContext.ApplicationGroups on r.Id equals ig.RepositoryId

                       join idg in _infoportDbContext.IdentityDirectoryGroups on ig.Id equals idg.ApplicationGroupId

                       join adg in _infoportDbContext.ActiveDirectoryGroups on idg.ActiveDirectoryGroupId equals adg.Id

                       join ad in _infoportDbContext.ActiveDirectories on adg.ActiveDirectory.Id equals ad.Id

                       select new
                       {
                           Path = ad.Path,
                           UserName = ad.UserName,
                           Password = ad.Password,
                           Name = adg.Name,
                           GroupRepo = Tuple.Create(ig.Id, ig.RepositoryId),
                           Jmeno = ig.Name

                       }).GroupBy(x => new
                       {
                           x.Name,
                           x.Path,
                           x.UserName,
                           x.Password
                       });

            foreach (var item in ret)
            {
                // Members are read through this pass's own entry; the shared entry is still updated
                // for Check and the Get methods.
                var entry = ActiveDirectoryHelper.Setup(item.Key.Path, item.Key.UserName, item.Key.Password);
                _DirectoryEntry = entry;
                var users = ActiveDirectoryHelper.GetGroupUsers(entry, item.Key.Name, false);
                var groupsRepos = item.Select(x => x.GroupRepo).ToList();
                Synchronize(users, groupsRepos, optionFlags);
            }
        }

        public void Synchronize(List<Dictionary<string, string>> users, List<Tuple<string, int>> groupsRepos, UserGroupSynchronizeFlag flag)
        {
            // Wait blocks the caller until the async sync completes, and a failure inside it is
            // rethrown wrapped in an AggregateException.
            _userManager.Synchronize(users, groupsRepos, flag).Wait();
        }
    }
}
