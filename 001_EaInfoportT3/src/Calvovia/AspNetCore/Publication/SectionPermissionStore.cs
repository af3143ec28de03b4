using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Calvovia.Extensions.Publication.Core;
using Calvovia.Models.Publication;
using EaInfoportT3.Data;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    ///     Type representing a section permission store
    /// </summary>
    public class SectionPermissionStore : ISectionPermissionStore, IDisposable
    {
        private bool _disposed;

        /// <summary>
        ///     Gets or sets a flag indicating if changes should be persisted after CreateAsync, UpdateAsync and DeleteAsync are
        ///     called.
        /// </summary>
        /// <value>
        ///     True if changes should be automatically persisted, otherwise false.
        /// </value>
        public bool AutoSaveChanges { get; set; } = true;

        /// <summary>
        ///     Constructs a new instance of
        /// </summary>
        /// <param name="context">
        ///     <see cref="InfoportDbContext" />
        /// </param>
        /// <param name="describer">
        ///     <see cref="PublicationErrorDescriber" />
        /// </param>
        public SectionPermissionStore(InfoportDbContext context, PublicationErrorDescriber describer = null)
        {
            // The store reads and writes only through this context and never disposes it.
            Context = context ?? throw new ArgumentNullException(nameof(context));
            // When no describer is passed, a default one is created here so that
            // ConcurrencyFailure can always be called in RemoveReadPermissionsForSection.
            ErrorDescriber = describer ?? new PublicationErrorDescriber();
        }

        /// <summary>
        ///     Gets or sets the <see cref="PublicationErrorDescriber" /> for any error that
        ///     occurred with the current operation.
        /// </summary>
        public PublicationErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        ///     Gets the database context for this store.
        /// </summary>
        public InfoportDbContext Context { get; private set; }

        private DbSet<SectionUserRelation> SectionRelations { get { return Context.Set<SectionUserRelation>(); } }

        private DbSet<RelationType> PublicationRelationTypes { get { return Context.Set<RelationType>(); } }

        /// <summary>
        ///     Get the userIDs in the permission : Section
        /// </summary>
        /// <param name="section">The section to retrieve permissions from</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission for which userIDs should be
        ///     retrieved.
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>        
        public virtual async Task<IList<string>> GetUserIdsInSectionByPermissionAsync(Section section,string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Cancellation is checked first, then disposal, then the arguments, so a cancelled
            // token takes precedence over a null argument.
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            // Whitespace-only names are rejected as well as null or empty ones, so no database
            // lookup is made for them.
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            // An unknown permission name yields an empty list instead of an exception, the same
            // result as a known permission that nobody holds.
            if (publRelationType == null)
            {
                return new List<string>();
            }
            // The UserId != null test leaves out group grants, which live in the same table.
            var query = from sectionrelation in SectionRelations
                        where sectionrelation.RelationTypeId.Equals(publRelationType.ID) &&
                        sectionrelation.SectionId.Equals(section.ID) && sectionrelation.UserId != null
                        select sectionrelation.UserId;
            // The list holds one entry per matching row, so a user granted the same permission
            // twice appears twice.
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Add permission to user to section
        /// </summary>
        /// <param name="user">The user to add the permissions</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission that is to be added
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task AddToPermissionToUserInSectionAsync(ApplicationUser user,Section section, string sectionPermission,CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            if (publRelationType != null)
            {
                // A new relation row is added only when no grant for the same section, user and
                // permission exists yet. Nothing is added and no error is raised when
                // the permission name matches no RelationType.
                var existing = await FindSectionUserRelationAsync(section.ID, user.Id, publRelationType.ID, cancellationToken);
                if (existing == null)
                {
                    SectionRelations.Add(CreateSectionUserRelation(section, user, publRelationType));
                    await SaveChanges(cancellationToken);
                }
            }
        }

        /// <summary>
        ///     Remove permission to user to section
        /// </summary>
        /// <param name="user">The user to remove the permissions</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission that is to be removed
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>The Task that represents the asynchronous operation.</returns>
        public virtual async Task RemoveFromPermissionUserInSectionAsync(ApplicationUser user, Section section,string sectionPermission,CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            if (publRelationType != null)
            {
                // Removal needs the RelationType ID, so an unknown permission name is treated as
                // nothing to remove and returns quietly.
                var relation = await FindSectionUserRelationAsync(section.ID, user.Id, publRelationType.ID, cancellationToken);
                if (relation != null)
                {
                    // The row is saved only through SaveChanges, which does nothing while
                    // AutoSaveChanges is false.
                    SectionRelations.Remove(relation);
                    await SaveChanges(cancellationToken);
                }
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether the user is in permission:Section.
        /// </summary>
        /// <param name="user">The user whose permission to check.</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission to check for.
        ///     permission for.
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        /// A <see cref="Task{TResult}" /> that represents the result of the asynchronous operation, a flag indicating whether the specified
        /// user has the specified permission.
        /// </returns>
        public virtual async Task<bool> IsInPermissionUserAsync(ApplicationUser user, Section section,string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);

            // An unknown permission name gives false instead of throwing, the same answer as a
            // user without the grant.
            if (publRelationType != null)
            {
                var r = await FindSectionUserRelationAsync(section.ID, user.Id, publRelationType.ID, cancellationToken);

                return r != null;
            }

            return false;
        }

        /// <summary>
        ///     Get the permissionIDs for a user in a specific section
        /// </summary>
        /// <param name="section">The Section</param>
        /// <param name="user">The user</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<IList<int>> GetPermissionIdsInSectionByUserAsync(Section section, ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            // The result holds RelationType IDs rather than names, one per row, so repeated rows
            // give repeated IDs. An empty list means the user has no direct grant in the section.
            var query = from u in SectionRelations.Where(sur => sur.SectionId == section.ID).Where(sur => sur.UserId == user.Id)
                        select u.RelationTypeId;

            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Get the SectionUserRelations in relation to a user
        /// </summary>
        /// <param name="user">The user</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<IList<SectionUserRelation>> GetSectionUserRelations(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            // Only rows tied directly to this user ID are returned; grants the user gets through a
            // group are not included.
            var query = from u in SectionRelations.Where(sr => sr.UserId == user.Id)
                        select u;
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Get the SectionUserRelations for a user in a Section
        /// </summary>
        /// <param name="user">The user</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<SectionUserRelation> GetSectionUserRelationByUserIdAndSectionId(ApplicationUser user, Section section, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            var query = from u in SectionRelations.Where(sr => sr.UserId == user.Id && sr.SectionId == section.ID)
                        select u;
            // FirstOrDefaultAsync returns one of the relations when the user holds more than
            // one relation in the section, for example two different permissions. It returns null
            // when the user holds none.
            var result = await query.FirstOrDefaultAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Get the groupIDs in the permission : Section
        /// </summary>
        /// <param name="section">The section to retrieve permissions from</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission for which groupIDs
        ///     should be retrieved.
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<IList<string>> GetGroupIdsInSectionByPermissionAsync(
            Section section,
            string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            if (publRelationType == null)
            {
                return new List<string>();
            }
            // The GroupId != null test leaves out user grants, which live in the same table.
            var query = from sectionrelation in SectionRelations
                        where sectionrelation.RelationTypeId.Equals(publRelationType.ID) &&
                        sectionrelation.SectionId.Equals(section.ID) && sectionrelation.GroupId != null
                        select sectionrelation.GroupId;
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Add permission to group to Section
        /// </summary>
        /// <param name="group">The group to add the permission</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission that is to be added
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task AddToPermissionToGroupInSectionAsync(ApplicationGroup group,Section section, string sectionPermission,CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            if (publRelationType != null)
            {
                // A new relation row is added only when no grant for the same section, group and
                // permission exists yet. An unknown permission name is ignored without an error.
                var existing = await FindSectionGroupRelationAsync(section.ID, group.Id, publRelationType.ID, cancellationToken);
                if (existing == null)
                {
                    SectionRelations.Add(CreateSectionGroupRelation(section, group, publRelationType));
                    await SaveChanges(cancellationToken);
                }
            }
        }

        /// <summary>
        ///     Remove permission from group
        /// </summary>
        /// <param name="group">The group to remove the permission</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission that is to be
        ///     removed
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>The Task that represents the asynchronous operation.</returns>
        public virtual async Task RemoveFromPermissionGroupInSectionAsync(ApplicationGroup group, Section section,string sectionPermission,CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);
            if (publRelationType != null)
            {
                // An unknown permission name or a missing grant makes this a no-op with no save.
                var relation = await FindSectionGroupRelationAsync(section.ID, group.Id, publRelationType.ID, cancellationToken);
                if (relation != null)
                {
                    SectionRelations.Remove(relation);
                    await SaveChanges(cancellationToken);
                }
            }
        }

        /// <summary>
        ///     Gets a flag indicating whether the group is in permission:Section.
        /// </summary>
        /// <param name="group">The group whose permission to check.</param>
        /// <param name="sectionPermission">
        ///     The string representation of the permission to check for.
        ///     permission for.
        /// </param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        /// A <see cref="Task{TResult}" /> that represents the result of the asynchronous operation, a flag indicating whether the specified
        /// group has the specified permission.
        /// </returns>
        public virtual async Task<bool> IsInPermissionGroupAsync(ApplicationGroup group, Section section, string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            if (string.IsNullOrWhiteSpace(sectionPermission))
            {
                throw new ArgumentException(PublicationResources.ValueCannotBeNullOrEmpty, nameof(sectionPermission));
            }
            var publRelationType = await FindPermissionAsync(sectionPermission, cancellationToken);

            // An unknown permission name gives false, the same answer as a group without the
            // grant.
            if (publRelationType != null)
            {
                var r = await FindSectionGroupRelationAsync(section.ID, group.Id, publRelationType.ID, cancellationToken);

                return r != null;
            }

            return false;
        }

        /// <summary>
        ///     Get the permissionIDs for a group in a specific section
        /// </summary>
        /// <param name="section">The section</param>
        /// <param name="group">The group</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<IList<int>> GetPermissionIdsInSectionByGroupAsync(Section section, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            // The result holds RelationType IDs, one per row, for grants made directly to this
            // group in the section.
            var query = from u in SectionRelations.Where(sur => sur.SectionId == section.ID).Where(sur => sur.GroupId == @group.Id)
                        select u.RelationTypeId;
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Get the SectionUserRelations in relation to a group
        /// </summary>
        /// <param name="group">The group</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<IList<SectionUserRelation>> GetSectionGroupRelations(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            // Only rows whose GroupId matches are returned; user rows have no GroupId and are
            // never part of this result.
            var query = from u in SectionRelations.Where(sr => sr.GroupId == @group.Id)
                        select u;
            var result = await query.ToListAsync(cancellationToken);
            return result;
        }

        /// <summary>
        ///     Get the SectionUserRelations in relation to a group and a Section
        /// </summary>
        /// <param name="group">The group</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>A task that represents the result of the asynchronous query.</returns>
        public virtual async Task<SectionUserRelation> GetSectionGroupRelationByGroupIdAndSectionId(ApplicationGroup group, Section section, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            var query = from u in SectionRelations.Where(sr => sr.GroupId == @group.Id && sr.SectionId == section.ID)
                        select u;
            // FirstOrDefaultAsync returns one of the relations when the group holds more than
            // one relation in the section. It returns null when the group holds none.
            var result = await query.FirstOrDefaultAsync(cancellationToken);
            return result;
        }

        public virtual Task<object> GetPermissionSource(Section section, ApplicationUser user, string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The source returned is always the user passed in, including null when no user is
            // given.
            return Task.FromResult(user as object);
        }

        /// <summary>
        ///     Used to attempt to Find a Permission by the string sectionPermission.
        ///     The operation will attempt to Find the Permission;
        ///     otherwise it will return null.
        /// </summary>
        /// <param name="sectionPermission">The string representation of the permission to Find.</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing
        ///     the found PublicationRelationType, otherwise
        ///     null.
        /// </returns>
        protected virtual Task<RelationType> FindPermissionAsync(string sectionPermission, CancellationToken cancellationToken = default(CancellationToken))
        {
            // SingleOrDefaultAsync throws InvalidOperationException when more than one
            // RelationType has the same Type, and returns null when none does. Every public method
            // that takes a permission name depends on that null to treat an unknown name as "no
            // grant". The match is exact, so the name must be spelled the same way it is stored.
            return
            PublicationRelationTypes.SingleOrDefaultAsync(
            r => r.Type == sectionPermission, cancellationToken);
        }

        /// <summary>
        ///     Create a relation in the context class SectionUserRelation between a user and a permission and the section
        /// </summary>
        /// <param name="section">The section</param>        
        /// <param name="user">The user </param>
        /// <param name="publRelationType">The PublicationRelationType</param>
        /// <returns>
        ///     The <see cref="SectionUserRelation" /> that represents the a joining of the section, the user, and the
        ///     permission.
        /// </returns>
        protected virtual SectionUserRelation CreateSectionUserRelation(Section section,ApplicationUser user, RelationType publRelationType)
        {
            return new SectionUserRelation
            {
                RelationTypeId = publRelationType.ID,
                SectionId = section.ID,
                UserId = user.Id
            };
        }

        /// <summary>
        ///     Create a relation in the context class SectionUserRelation between a group and a permission and the section
        /// </summary>
        /// <param name="section">The section</param>        
        /// <param name="group">The group </param>
        /// <param name="publRelationType">The PublicationRelationType</param>
        /// <returns>
        ///     The <see cref="SectionUserRelation" /> that represents the a joining of the section, the group, and the
        ///     permission.
        /// </returns>
        protected virtual SectionUserRelation CreateSectionGroupRelation(Section section, ApplicationGroup group, RelationType publRelationType)
        {
            // A group row sets GroupId only and leaves UserId unset, which is what the user
            // queries filter on.
            return new SectionUserRelation
            {
                RelationTypeId = publRelationType.ID,
                SectionId = section.ID,
                GroupId = group.Id
            };
        }

        /// <summary>
        ///     Used to retrieve a Section relation, from a section which has a permissions that applies too, by its sectionID,
        ///     userId and relationTypeId ID.
        /// </summary>
        /// <param name="sectionId">The section which is part of the relation.</param>
        /// <param name="userId">The user which is part of the relation.</param>
        /// <param name="relationId">The relation type the retrieve the SectionUserRelation by.</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the permission matching the
        ///     specified permission if it exists.
        /// </returns>
        protected virtual Task<SectionUserRelation> FindSectionUserRelationAsync(
            int sectionId, string userId, int relationId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // FirstOrDefaultAsync returns one matching row even if several rows hold the same
            // triple. A remove through this lookup deletes only that one row, and a check through
            // it is true while any such row remains.
            return
            SectionRelations.Where(a => a.RelationTypeId == relationId && a.SectionId == sectionId && a.UserId == userId).FirstOrDefaultAsync(cancellationToken);
        }
        /// <summary>
        ///     Used to retrieve a Section relation, from a section which has a permissions that applies too, by its sectionID,
        ///     groupId and relationTypeId ID.
        /// </summary>
        /// <param name="sectionId">The section which is part of the relation.</param>        
        /// <param name="groupId">The group which is part of the relation.</param>        
        /// <param name="relationId">The relation type the retrieve the SectionUserRelation by.</param>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        ///     The <see cref="Task" /> that represents the asynchronous operation, containing the permission matching the
        ///     specified permission if it exists.
        /// </returns>
        protected virtual Task<SectionUserRelation> FindSectionGroupRelationAsync(
            int sectionId, string groupId, int relationId,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // FirstOrDefaultAsync returns one matching row even if several rows hold the same
            // triple, so a remove through this lookup deletes only one of them.
            return
            SectionRelations.Where(a => a.RelationTypeId == relationId && a.SectionId == sectionId && a.GroupId == groupId).FirstOrDefaultAsync(cancellationToken);
        }

        /// <summary>
        ///     Saves the current store.
        /// </summary>
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>
        ///     A <see cref="Task" /> that represents the asynchronous operation.
        /// </returns>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            // With AutoSaveChanges false, the Add and Remove calls stay tracked in the context
            // until the caller saves it, so reads made through this store in between do not yet
            // see them in the database.
            if (AutoSaveChanges)
            {
                await Context.SaveChangesAsync(cancellationToken);
            }
        }
        #region IDisposable

        /// <summary>
        ///     Dispose the stores
        /// </summary>
        public void Dispose()
        {
            // This only sets the flag that ThrowIfDisposed checks. The context passed to the
            // constructor is not disposed here, so it remains owned by whoever created it.
            _disposed = true;
        }

        /// <summary>
        ///     If the store is disposed an ObjectDisposedException is thrown.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            // Every public operation calls this right after the cancellation check, so a disposed
            // store fails before any argument is checked or any query is run.
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }
        #endregion
        /// <summary>
        ///     Remove all read permissions for section
        /// </summary>
        /// <param name="section">The section to remove the read permissions from</param>        
        /// <param name="cancellationToken">
        ///     The <see cref="CancellationToken" /> used to propagate notifications that the
        ///     operation should be canceled.
        /// </param>
        /// <returns>Task{IdentityResult}</returns>
        public virtual async Task<IdentityResult> RemoveReadPermissionsForSection(Section section, CancellationToken cancellationToken = default(CancellationToken))
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();
            if (section == null)
            {
                throw new ArgumentNullException(nameof(section));
            }
            // Retrieve the read relations of the section
            SectionRelations.RemoveRange(from sr in SectionRelations
                                             where sr.SectionId == section.ID
                                                   && sr.RelationTypeId == 5
                                             select sr);
            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return IdentityResult.Failed(ErrorDescriber.ConcurrencyFailure());
            }
            return IdentityResult.Success;
        }
    }
}
