/*
 * Exercises the group manager that PortalDatabase wires up, on a database migrated once for the
 * whole class. Each test makes a group in the model repository through NewGroup. It then drives
 * creation, membership, role assignment or deletion through the manager, and checks both the
 * returned error codes and what the repository, role and user queries list afterwards. All tests
 * share one fixture and so one database. Each test therefore uses its own group name, because a
 * name already taken by another test would be refused as a duplicate.
 */
using Calvovia.AspNetCore.Identity;
using Xunit;

namespace EaInfoportT3.Tests.Identity
{
    /// <summary>
    /// Groups of a repository on PostgreSQL: names, members and roles, as the group screens use them.
    /// </summary>
    public class GroupManagerTests : IClassFixture<PortalDatabase>
    {
        /// <summary>
        /// One instance, and so one database and one group manager, is shared by every test in the
        /// class.
        /// </summary>
        private readonly PortalDatabase _db;

        public GroupManagerTests(PortalDatabase db)
        {
            _db = db;
        }

        /// <summary>
        /// Each call builds a new, unsaved group bound to the model repository's id, with its
        /// description set to its name.
        /// </summary>
        private ApplicationGroup NewGroup(string name) => new ApplicationGroup(name, _db.ModelRepository.Id) { Description = name };

        [Fact]
        public async Task CreatedGroupIsListedInItsRepositoryWithTheRepositoryRole()
        {
            var result = await _db.GroupManager.CreateAsync(NewGroup("Architects"));

            Assert.True(result.Succeeded);
            // The predicate form of Assert.Single fails unless exactly one group in the repository
            // carries this name.
            var group = Assert.Single(await _db.GroupManager.GetGroupsInRepoAsync(_db.ModelRepository), g => g.Name == "Architects");
            // A newly created group holds exactly one role, "Repository", and nothing else.
            Assert.Equal(new[] { "Repository" }, await _db.GroupManager.GetRolesAsync(group));
        }

        [Fact]
        public async Task EmptyOrTakenGroupNameIsRefused()
        {
            Assert.True((await _db.GroupManager.CreateAsync(NewGroup("Reviewers"))).Succeeded);

            // This name differs from the saved one only in letter case, yet it is refused as a
            // duplicate: names are compared through the upper-invariant normalizer the manager is
            // built with.
            var taken = await _db.GroupManager.CreateAsync(NewGroup("reviewers"));
            // A name made only of a space counts as invalid, not as empty-but-allowed.
            var empty = await _db.GroupManager.CreateAsync(NewGroup(" "));

            Assert.Equal("DuplicateGroupName", Assert.Single(taken.Errors).Code);
            Assert.Equal("InvalidGroupName", Assert.Single(empty.Errors).Code);
            // Neither refused call left a row behind: the repository still lists the name exactly
            // once.
            Assert.Single(await _db.GroupManager.GetGroupsInRepoAsync(_db.ModelRepository), g => g.Name == "Reviewers");
        }

        [Fact]
        public async Task MembersAreAddedOnceAndRemoved()
        {
            var group = NewGroup("Modellers");
            await _db.GroupManager.CreateAsync(group);
            var anna = _db.AddUser("anna");
            var ben = _db.AddUser("ben");

            // Both users are added in one call.
            Assert.True((await _db.GroupManager.AddUsersAsync(group, new[] { anna, ben })).Succeeded);
            // Adding an existing member again yields the GroupAlreadyInUser error rather than a
            // second membership.
            var again = await _db.GroupManager.AddToUserAsync(group, anna);
            Assert.Equal("GroupAlreadyInUser", Assert.Single(again.Errors).Code);
            // The names are sorted before the comparison because the order GetUsersAsync returns
            // is not part of what is checked.
            Assert.Equal(new[] { "anna", "ben" }, (await _db.GroupManager.GetUsersAsync(group)).Select(u => u.UserName).OrderBy(n => n));
            // The membership is also visible from the user's side, through that user's groups in
            // the repository.
            Assert.Contains(await _db.GroupManager.GetGroupsInUserRepoAsync(ben, _db.ModelRepository), g => g.Id == group.Id);

            Assert.True((await _db.GroupManager.RemoveFromUserAsync(group, anna)).Succeeded);
            // Removing someone who is no longer a member fails with GroupNotInUser.
            var notMember = await _db.GroupManager.RemoveFromUserAsync(group, anna);
            Assert.Equal("GroupNotInUser", Assert.Single(notMember.Errors).Code);
            Assert.Equal(new[] { "ben" }, (await _db.GroupManager.GetUsersAsync(group)).Select(u => u.UserName));
        }

        [Fact]
        public async Task DeletedUserIsNotAddedAndNotListed()
        {
            var group = NewGroup("Auditors");
            await _db.GroupManager.CreateAsync(group);
            // The user is stored with IsDeleted already true.
            var gone = _db.AddUser("gone", deleted: true);

            var result = await _db.GroupManager.AddUsersAsync(group, new[] { gone });

            // The refusal adds nothing, so the group stays without members.
            Assert.Equal("UserHasDeleted", Assert.Single(result.Errors).Code);
            Assert.Empty(await _db.GroupManager.GetUsersAsync(group));
        }

        [Fact]
        public async Task GroupRoleIsGivenOnceAndFindsTheGroup()
        {
            var group = NewGroup("Tree readers");
            await _db.GroupManager.CreateAsync(group);

            Assert.True((await _db.GroupManager.AddToRoleAsync(group, "Tree")).Succeeded);
            // Giving the same role twice is refused with GroupAlreadyInRole.
            var twice = await _db.GroupManager.AddToRoleAsync(group, "Tree");

            Assert.Equal("GroupAlreadyInRole", Assert.Single(twice.Errors).Code);
            // The repository-and-role query reflects the grant, and after RemoveFromRoleAsync it
            // no longer lists the group.
            Assert.Contains(await _db.GroupManager.GetGroupsInRepoRoleAsync(_db.ModelRepository, "Tree"), g => g.Id == group.Id);
            Assert.True((await _db.GroupManager.RemoveFromRoleAsync(group, "Tree")).Succeeded);
            Assert.DoesNotContain(await _db.GroupManager.GetGroupsInRepoRoleAsync(_db.ModelRepository, "Tree"), g => g.Id == group.Id);
        }

        [Fact]
        public async Task DeletedGroupLeavesTheRepositoryListAndItsNameIsFree()
        {
            var group = NewGroup("Temporary");
            await _db.GroupManager.CreateAsync(group);

            Assert.True((await _db.GroupManager.DeleteAsync(group)).Succeeded);

            // A deleted group drops out of the repository's list, but with its last argument true
            // FindByNameRepoAsync still finds it by name, so its record remains.
            Assert.DoesNotContain(await _db.GroupManager.GetGroupsInRepoAsync(_db.ModelRepository), g => g.Id == group.Id);
            Assert.NotNull(await _db.GroupManager.FindByNameRepoAsync("Temporary", _db.ModelRepository.Id, true));
            // The name can nonetheless be taken again, so the duplicate check does not count the
            // deleted group.
            Assert.True((await _db.GroupManager.CreateAsync(NewGroup("Temporary"))).Succeeded);
        }
    }
}
