/*
 * Synchronizes membership of application groups in non-deleted repositories with the members of
 * the Active Directory groups linked to them. A query joins repositories, application groups,
 * directory-group links and directory connection settings. Each row's directory group is read
 * through ActiveDirectoryHelper, and its users are gathered per group-and-repository pair. Each
 * gathered list then goes, with the caller's flags, to the user manager's Synchronize.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Handlers.ActiveDirectory;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.AspNetCore.AD;

public class ActiveDirectoryService {
	private readonly InfoportDbContext _infoportDbContext;
	private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;

	/// <summary>
	/// Values combine bitwise, for example Create | Update gives 3, and are passed on unchanged to
	/// the user manager.
	/// </summary>
	[Flags]
	public enum UserGroupSynchronizeFlag {
		None = 0,

		Create = 1,
		Update = 2,
		Delete = 4,

		Add = 16,
		Remove = 32,
	}

	public ActiveDirectoryService(InfoportDbContext infoportDbContext, ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager) {
		this._infoportDbContext = infoportDbContext;
		this._userManager = userManager;
	}

	internal void SyncRepositoryGroupsWithActiveDirectoryGroups(UserGroupSynchronizeFlag optionFlags, ILogger logger) {
		// The query yields one row per linked directory group, so an application group linked to
		// two directory groups gives two rows.
		var groups = from r in _infoportDbContext.Repositories
				where r.IsDeleted == false
				join ig in _infoportDbContext.ApplicationGroups on r.Id equals ig.RepositoryId
				join idg in _infoportDbContext.IdentityDirectoryGroups on ig.Id equals idg.ApplicationGroupId
				join adg in _infoportDbContext.ActiveDirectoryGroups on idg.ActiveDirectoryGroupId equals adg.Id
				join ad in _infoportDbContext.ActiveDirectories on adg.ActiveDirectory.Id equals ad.Id
				select new {
					Path = ad.Path,
					UserName = ad.UserName,
					Password = ad.Password,
					Name = adg.Name,
					GroupRepo = new Tuple<string, int>(ig.Id, ig.RepositoryId),
					Jmeno = ig.Name
				};

		var usersEntry = new List<ADGroupList>();
		// Count runs the query separately from the enumeration below.
		logger.LogDebug("Count AD groups for sync: {count}", groups.Count());

		foreach (var uu in groups) {
			logger.LogDebug("AD Group Name: {adname} RepositoryId: {repo} Infoport Group Name: {infoportname}", uu.Name, uu.GroupRepo.Item1, uu.GroupRepo.Item2);

			var group = uu.GroupRepo;
			// The first row for a pair creates its entry and later rows reuse it, so Single below
			// always finds exactly one.
			if (!usersEntry.Any(gl => gl.GroupID == group.Item1 && gl.RepositoryID == group.Item2)) {
				usersEntry.Add(new ADGroupList {
					GroupID = group.Item1,
					RepositoryID = group.Item2
				});
			}

			var dirEntry = ActiveDirectoryHelper.Setup(uu.Path, uu.UserName, uu.Password);
			var users = ActiveDirectoryHelper.GetGroupUsers(dirEntry, uu.Name, false, logger);

			usersEntry.Single(gl => gl.GroupID == group.Item1 && gl.RepositoryID == group.Item2).Users.AddRange(users);

			// Each row opens its own directory connection, released once its users are read.
			dirEntry.Dispose();
		}

		foreach (var user in usersEntry) {
			var distinctUsers = user.Users.Distinct().ToList();
			// This runs only after all rows are gathered, so users from every linked directory
			// group are synchronized together.
			Synchronize(distinctUsers, user.GroupID, user.RepositoryID, optionFlags);
		}
	}

	public void Synchronize(List<Dictionary<string, string>> users, string groupId, int repoId, UserGroupSynchronizeFlag flag) {
		// Wait blocks until the asynchronous call finishes, and its failures surface as an
		// AggregateException.
		_userManager.Synchronize(users, groupId, repoId, flag).Wait();
	}
}
