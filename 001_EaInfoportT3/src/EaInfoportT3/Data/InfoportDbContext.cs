/*
 * Maps the application's identity, repository, detail page, publication, notification and model
 * tables onto one Entity Framework Core context, and adjusts keys and naming to the database
 * provider in use. OnModelCreating runs the base identity setup first, then adds column length
 * limits, composite and alternate keys and a value conversion. Last, it sets the utf8mb4 character
 * set on MySQL, or rewrites the casing of table and column names on Oracle and PostgreSQL.
 * SaveChangesWithAuditAsync resolves the current request's user and has OnBeforeSaveChanges turn
 * pending package access changes into Audit records for a caller-supplied callback, and only then
 * writes to the database; the other SaveChangesAsync overload saves with no auditing.
 */
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Diagnostics;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.Extensions.DependencyInjection;
using Microting.EntityFrameworkCore.MySql.Infrastructure;
using Calvovia.AspNetCore.AD;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.NotificationModels;
using Calvovia.Models.Audit;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using EaInfoportT3.Filters;
using EaInfoportT3.Models.EaModel;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.NotificationModels;
using EaInfoportT3.Models.Publication;
using EaInfoportT3.Models.RepoView;
using EaInfoportT3.Models.Repository;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// Extends the generic identity context with this application's user, group, role and join
    /// types, string keys and Repository as the last type argument, and also serves as the
    /// IDetailDbContext.
    /// </summary>
    public class InfoportDbContext : ApplicationDbContext<ApplicationUser, ApplicationGroup, ApplicationRole,
    string, ApplicationUserRole, IdentityGroupRole<string>,
    IdentityGroupUser<string>, Repository>, IDetailDbContext
    {
        /// <summary>
        /// Options are typed to this context, so the provider chosen at registration decides which
        /// naming branch OnModelCreating follows.
        /// </summary>
        public InfoportDbContext(DbContextOptions<InfoportDbContext> options)
            : base(options)
        {
        }

        #region updateModels

        /// <summary>
        /// SearchWithPermission on these rows is stored through the boolean conversion set in
        /// OnModelCreating.
        /// </summary>
        public DbSet<Repository> Repositories { get; set; }
        public DbSet<Regid> Regids { get; set; }

        /// <summary>
        /// Each of the four join sets below gets a composite key of owner id plus DetailPageID in
        /// OnModelCreating, so an owner links to a given detail page at most once.
        /// </summary>
        public DbSet<Regid_DetailPage> Regid_DetailPages { get; set; }
        public DbSet<Group_DetailPage> Group_DetailPages { get; set; }
        public DbSet<User_DetailPage> User_DetailPages { get; set; }
        public DbSet<Repository_DetailPage> Repository_DetailPages { get; set; }

        public DbSet<DetailPage> DetailPages { get; set; }
        public DbSet<DetailBundle> DetailBundles { get; set; }
        /// <summary>
        /// Keyed by DetailBundleID plus DetailItemID, so an item appears in a bundle at most once.
        /// </summary>
        public DbSet<DetailBundle_DetailItem> DetailBundle_DetailItems { get; set; }
        public DbSet<DetailItem> DetailItems { get; set; }

        public DbSet<EA_icon> EA_icon_s { get; set; }
        public DbSet<Enum_artifact_type> Enum_artifact_type_s { get; set; }
        public DbSet<DetailAuthorizeKey> DetailAuthorizeKeys { get; set; }
        /// <summary>
        /// Key is configured as an alternate key, so each Key value is unique across rows.
        /// </summary>
        public DbSet<DetailDiagramKey> DetailDiagramKeys { get; set; }

        #endregion

        #region publication

        public DbSet<Section> Sections { get; set; }
        public DbSet<Envelope> Publications { get; set; }
        public DbSet<Artifact> Artifacts { get; set; }

        #endregion

        #region EA NormalFromReg

        /// <summary>
        /// Any of these entities whose table name starts with t_ or usys_ has its table and column
        /// casing rewritten in OnModelCreating on Oracle and PostgreSQL.
        /// </summary>
        public DbSet<TObject> TObject { get; set; }
        public DbSet<TObjectProperties> TObjectProperties { get; set; }
        /// <summary>
        /// Like most per-object sets here, this has no single key column; OnModelCreating gives it
        /// a composite key led by ObjectID.
        /// </summary>
        public DbSet<TObjectProblems> TObjectProblems { get; set; }

        public DbSet<TPackage> TPackage { get; set; }

        public DbSet<TDiagram> TDiagram { get; set; }
        public DbSet<TDiagramObjects> TDiagramObjects { get; set; }
        public DbSet<TDiagramLinks> TDiagramLinks { get; set; }

        public DbSet<TConnector> TConnectors { get; set; }
        public DbSet<TConnectorConstraint> TConnectorConstraints { get; set; }
        public DbSet<TConnectorTag> TConnectorTags { get; set; }

        public DbSet<TTaggedValue> TTaggedValue { get; set; }

        public DbSet<TObjectRequires> TObjectRequires { get; set; }
        public DbSet<TObjectConstraint> TObjectConstraint { get; set; }
        public DbSet<TObjectScenarios> TObjectScenarios { get; set; }
        public DbSet<TObjectFiles> TObjectFiles { get; set; }
        public DbSet<TOperation> TOperation { get; set; }
        public DbSet<TOperationParams> TOperationParams { get; set; }
        public DbSet<TOperationPosts> TOperationPosts { get; set; }
        public DbSet<TOperationPres> TOperationPres { get; set; }
        public DbSet<TOperationTag> TOperationTags { get; set; }
        public DbSet<TAttribute> TAttribute { get; set; }
        public DbSet<TSecLock> TSecLocks { get; set; }
        public DbSet<TSecUser> TSecUsers { get; set; }

        public DbSet<TComplexityTypes> TComplexityTypes { get; set; }

        public DbSet<TXRef> TXRef { get; set; }

        public DbSet<TObjectResource> TObjectResource { get; set; }
        public DbSet<TObjectEffort> TObjectEffort { get; set; }

        public DbSet<TObjectMetrics> TObjectMetrics { get; set; }
        public DbSet<TObjectRisks> TObjectRisks { get; set; }
        public DbSet<TObjectTests> TObjectTests { get; set; }

        public DbSet<TIssues> TIssues { get; set; }

        public DbSet<TAttributeConstraints> TAttributeConstraints { get; set; }
        public DbSet<TAttributeTag> TAttributeTags { get; set; }

        public DbSet<TPropertyTypes> TPropertyTypes { get; set; }

        #endregion EA

        #region EA Changelog

        public DbSet<EnvelopeStatusType> PublicationStatusType { get; set; }
        public DbSet<RelationType> PublicationRelationType { get; set; }
        public DbSet<SectionUserRelation> SectionUserRelation { get; set; }
        public DbSet<PublicationChangeType> PublicationChangeType { get; set; }
        public DbSet<PublicationChangeLog> PublicationChangeLog { get; set; }

        #endregion

        public DbSet<DiagramBoundary> DiagramBoundary { get; set; }
        /// <summary>
        /// PackageAccess and its user and group sets are the only entities that OnBeforeSaveChanges
        /// turns into audit records.
        /// </summary>
        public DbSet<PackageAccess> PackageAccess { get; set; }
        public DbSet<PackageAccess_User> PackageAccess_User { get; set; }
        public DbSet<PackageAccess_Group> PackageAccess_Group { get; set; }
        public DbSet<ArtifactImage> ArtifactImage { get; set; }

        public DbSet<ActiveDirectory> ActiveDirectories { get; set; }
        public DbSet<ActiveDirectoryGroup> ActiveDirectoryGroups { get; set; }
        /// <summary>
        /// Keyed by ActiveDirectoryGroupId plus ApplicationGroupId, so each directory group maps to
        /// a given application group once.
        /// </summary>
        public DbSet<IdentityDirectoryGroup> IdentityDirectoryGroups { get; set; }

        public DbSet<ApplicationUserRole> UserRoleRepositories { get; set; }
        public DbSet<TAuthors> TAuthors { get; set; }
        public DbSet<TDiagramTypes> TDiagramTypes { get; set; }
        public DbSet<TObjectTypes> TObjectTypes { get; set; }
        public DbSet<VisitedDetail> VisitedDetails { get; set; }
        public DbSet<Discussion> Discussions { get; set; }
        public DbSet<RepositoryView> RepositoryViews { get; set; }
        public DbSet<RepositoryViewArtefact> RepositoryViewArtefacts { get; set; }
        public DbSet<NotificationSubscribe> NotificationSubscribes { get; set; }
        /// <summary>
        /// One row per combination of RepositoryId, GUID and NotificationInterval, which together
        /// form the key.
        /// </summary>
        public DbSet<NotificationHash> NotificationHashes { get; set; }
        /// <summary>
        /// Keyed by RepositoryId plus ElementType, giving at most one settings row per element type
        /// in each repository.
        /// </summary>
        public DbSet<EaFilterSettings> EaFilterSettings { get; set; }
        public DbSet<EaModelStatus> EaModelStatus { get; set; }
        
        protected override void OnModelCreating(ModelBuilder builder)
        {
            // Runs first so the identity entities are already configured before their properties
            // are narrowed below.
            base.OnModelCreating(builder);

            // Bounds role and user string columns in the generated schema: names and e-mail
            // addresses at 255 characters, stamps at 40, phone numbers at 20.
            builder.Entity<ApplicationRole>().Property(x => x.Name).HasMaxLength(255);
            builder.Entity<ApplicationRole>().Property(x => x.NormalizedName).HasMaxLength(255);
            builder.Entity<ApplicationRole>().Property(x => x.ConcurrencyStamp).HasMaxLength(40);

            builder.Entity<ApplicationUser>().Property(x => x.UserName).HasMaxLength(255);
            builder.Entity<ApplicationUser>().Property(x => x.NormalizedUserName).HasMaxLength(255);
            builder.Entity<ApplicationUser>().Property(x => x.Email).HasMaxLength(255);
            builder.Entity<ApplicationUser>().Property(x => x.NormalizedEmail).HasMaxLength(255);
            builder.Entity<ApplicationUser>().Property(x => x.ConcurrencyStamp).HasMaxLength(40);
            builder.Entity<ApplicationUser>().Property(x => x.PhoneNumber).HasMaxLength(20);
            builder.Entity<ApplicationUser>().Property(x => x.SecurityStamp).HasMaxLength(40);

            // A row in this table is unique only by the full combination, so the same Id can
            // appear once for each distinct Constraint text.
            builder.Entity<TAttributeConstraints>()
                .HasKey(table => new
                {
                    table.Id,
                    table.Constraint
                });

            builder.Entity<TConnectorConstraint>()
                .HasKey(table => new
                {
                    table.ConnectorId,
                    table.Constraint,
                });

            // The key has three parts, so one object may repeat the same constraint text under
            // different ConstraintType values.
            builder.Entity<TObjectConstraint>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Constraint,
                    table.ConstraintType,
                });

            builder.Entity<TObjectEffort>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Effort,
                });

            builder.Entity<TObjectFiles>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.FileName,
                });

            builder.Entity<TObjectMetrics>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Metric,
                });

            // The same problem text may recur for one object as long as ProblemType differs.
            builder.Entity<TObjectProblems>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Problem,
                    table.ProblemType,
                });

            builder.Entity<TObjectResource>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Resource,
                    table.Role,
                });

            builder.Entity<TObjectRisks>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Risk,
                });

            builder.Entity<TObjectScenarios>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Scenario,
                });

            builder.Entity<TObjectTests>()
                .HasKey(table => new
                {
                    table.ObjectID,
                    table.Test,
                    table.TestClass
                });

            // Parameter names must be distinct within one operation, because OperationID plus Name
            // form the key.
            builder.Entity<TOperationParams>()
                .HasKey(table => new
                {
                    table.OperationID,
                    table.Name,
                });

            builder.Entity<TOperationPosts>()
                .HasKey(table => new
                {
                    table.OperationID,
                    table.PostCondition,
                });

            builder.Entity<TOperationPres>()
                .HasKey(table => new
                {
                    table.OperationID,
                    table.PreCondition,
                });

            // User, group, repository and Regid links to detail pages all share this key shape of
            // owner id plus DetailPageID.
            builder.Entity<User_DetailPage>()
                .HasKey(table => new
                {
                table.UserId,
                table.DetailPageID,
            });

            builder.Entity<Group_DetailPage>()
                .HasKey(table => new
                {
                    table.GroupId,
                    table.DetailPageID,
                });

            builder.Entity<Repository_DetailPage>()
                 .HasKey(table => new
                {
                 table.RepositoryID,
                 table.DetailPageID,
                });

            builder.Entity<Regid_DetailPage>()
                 .HasKey(table => new
                {
                 table.RegidID,
                 table.DetailPageID,
                });

            //ActiveDirectory

            builder.Entity<IdentityDirectoryGroup>()
                .HasKey(table => new
            {
                table.ActiveDirectoryGroupId,
                table.ApplicationGroupId,
            });

            //DetailIndex

            builder.Entity<DetailBundle_DetailItem>()
                .HasKey(table => new
            {
                table.DetailBundleID,
                table.DetailItemID,
            });

            //Notification hash

            builder.Entity<NotificationHash>()
                .HasKey(table => new
            {
                table.RepositoryId,
                table.GUID, 
                table.NotificationInterval
            });
            
            //EaFilterSettings

            builder.Entity<EaFilterSettings>()
                .HasKey(table => new
                {
                    table.RepositoryId,
                    table.ElementType,
                });

            // Makes Key unique under the constraint name AlternateKey_Key and lets other entities
            // reference it as a principal key; EF Core does not allow an alternate key value to be
            // changed once the row is saved.
            builder.Entity<DetailDiagramKey>()
                .HasAlternateKey(c => c.Key)
                .HasName("AlternateKey_Key");
            
            // The model property is numeric and the column is boolean: writing 0 stores false and
            // any other value stores true, so a value of 5 is written as true and reads back as 1.
            builder.Entity<Repository>()
                .Property(x => x.SearchWithPermission)
                .HasConversion(v => v != 0, v => v ? 1 : 0);

            // Only one provider branch applies; on any other provider the names keep the casing
            // set above.
            if (MySqlProvider.IsMySql(Database.ProviderName))
            {
                // Applies utf8mb4 to the database so text columns can hold the full Unicode range,
                // including four-byte characters.
                builder.HasCharSet(CharSet.Utf8Mb4, DelegationModes.ApplyToDatabases);
            }
            else if (Database.ProviderName == "Oracle.EntityFrameworkCore")
            {
                // Oracle branch: the table names and column names of matching tables are turned to
                // upper case.
                foreach (var table in builder.Model.GetEntityTypes())
                {

                    // The prefix test is case sensitive, so only lower-case t_ and usys_ names are
                    // rewritten.
                    if (table.GetTableName().StartsWith("t_") || table.GetTableName().StartsWith("usys_"))
                    {
                        // The table is renamed before the column loop, so objId below refers to
                        // the new upper-case table name.
                        table.SetTableName(table.GetTableName().ToUpper());
                        foreach (var property in table.GetProperties())
                        {
                            // Column names are resolved against that specific table, which matters
                            // when a property maps to different columns in different tables.
                            var objId = StoreObjectIdentifier.Table(table.GetTableName());
                            var r = property.GetColumnName(objId);
                            // Columns named exactly Constraint, Default or Resource keep their
                            // casing and are skipped.
                            if (r == "Constraint")
                            {
                                continue;
                            }

                            if (r == "Default")
                            {
                                continue;
                            }

                            if (r == "Resource")
                            {
                                continue;
                            }
                            // Every other column is upper-cased, for example t_object with column
                            // Object_ID becomes T_OBJECT with OBJECT_ID.
                            property.SetColumnName(r.ToUpper());
                        }
                    }
                }
            }
            else if (Database.ProviderName == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                // PostgreSQL branch: the same walk as for Oracle, but names are turned to lower
                // case.
                foreach (var table in builder.Model.GetEntityTypes())
                {

                    if (table.GetTableName().StartsWith("t_") || table.GetTableName().StartsWith("usys_"))
                    {
                        table.SetTableName(table.GetTableName().ToLower());
                        foreach (var property in table.GetProperties())
                        {
                            var objId = StoreObjectIdentifier.Table(table.GetTableName());
                            var r = property.GetColumnName(objId);
                            // Only Constraint and Default are exempt here; a column named Resource
                            // is lowered to resource.
                            if (r == "Constraint")
                            {
                                continue;
                            }

                            if (r == "Default")
                            {
                                continue;
                            }

                            // For example, a column named Object_ID in a matching table becomes
                            // object_id.
                            property.SetColumnName(r.ToLower());
                        }
                    }
                }
            }            
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);

            // Suppresses the pending model changes warning, so applying migrations does not stop
            // when the model differs from the latest migration snapshot.
            optionsBuilder.ConfigureWarnings(w => w.Ignore(RelationalEventId.PendingModelChangesWarning));
        }

        /// <summary>
        /// Audit records reach logAudit before the database write starts, so they are already
        /// handed over even if the save then fails or is cancelled.
        /// </summary>
        public virtual Task<int> SaveChangesWithAuditAsync(Action<Audit> logAudit, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The acting user is the signed-in user of the current request, read through the
            // application's HTTP context accessor; outside a request the user id is null.
            var user = this.GetService<IDbContextOptions>().FindExtension<CoreOptionsExtension>()?.ApplicationServiceProvider
                ?.GetService<IHttpContextAccessor>()?.HttpContext?.User;
            // The user id is the NameIdentifier claim value; it is null when there is no request,
            // no signed-in user or no such claim.
            OnBeforeSaveChanges(user?.FindFirst(ClaimTypes.NameIdentifier)?.Value, logAudit);
            // Saves through the base implementation, which the change tracker has already been
            // scanned for.
            return base.SaveChangesAsync(cancellationToken);
        }

        /// <summary>
        /// Builds one AuditEntry per pending package access change, then converts each to an Audit
        /// and passes it to logAudit.
        /// </summary>
        private void OnBeforeSaveChanges(string userId, Action<Audit> logAudit)
        {
            // Forces state detection so entity states and IsModified flags are current before they
            // are read, even if automatic detection is switched off.
            ChangeTracker.DetectChanges();
            var auditEntries = new List<AuditEntry>();
            foreach (var entry in ChangeTracker.Entries())
            {
                // Only PackageAccess, PackageAccess_User and PackageAccess_Group entries are
                // audited; every other tracked entity is ignored here.
                if (entry.Entity is PackageAccess || entry.Entity is PackageAccess_User || entry.Entity is PackageAccess_Group)
                {
                    // Unchanged and detached entries produce no audit entry.
                    if (entry.Entity is Audit || entry.State == EntityState.Detached || entry.State == EntityState.Unchanged)
                        continue;

                    // The table name recorded is the entity's runtime class name, not the database
                    // table name.
                    var auditEntry = new AuditEntry(entry)
                    {
                        TableName = entry.Entity.GetType().Name,
                        UserId = userId
                    };
                    auditEntries.Add(auditEntry);

                    foreach (var property in entry.Properties)
                    {
                        var propertyName = property.Metadata.Name;
                        // Key values are captured for every state and never counted as changed;
                        // for an added row whose key the database generates, the value recorded is
                        // the one held before the save.
                        if (property.Metadata.IsPrimaryKey())
                        {
                            auditEntry.KeyValues[propertyName] = property.CurrentValue;
                            continue;
                        }

                        switch (entry.State)
                        {
                            // Added rows record every non-key property as a new value.
                            case EntityState.Added:
                                auditEntry.AuditType = AuditType.Create;
                                auditEntry.NewValues[propertyName] = property.CurrentValue;
                                break;

                            // Deleted rows record every non-key property's original value.
                            case EntityState.Deleted:
                                auditEntry.AuditType = AuditType.Delete;
                                auditEntry.OldValues[propertyName] = property.OriginalValue;
                                break;

                            // Modified rows record only the properties actually changed; for
                            // example, a column changed from 3 to 5 is listed in ChangedColumns
                            // with old value 3 and new value 5.
                            case EntityState.Modified:
                                if (property.IsModified)
                                {
                                    auditEntry.ChangedColumns.Add(propertyName);
                                    auditEntry.AuditType = AuditType.Update;
                                    auditEntry.OldValues[propertyName] = property.OriginalValue;
                                    auditEntry.NewValues[propertyName] = property.CurrentValue;
                                }
                                break;
                        }
                    }
                }
            }

            // Conversion runs after the full scan, so logAudit receives the records in change
            // tracker order, one call each.
            foreach (var auditEntry in auditEntries)
            {
                var audit = auditEntry.ToAudit();
                logAudit(audit);
            }
        }
        
        /// <summary>
        /// Saves without creating audit records and goes straight to the base save.
        /// </summary>
        public Task<int> SaveChangesAsync(System.Security.Claims.ClaimsPrincipal user = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            return base.SaveChangesAsync(cancellationToken);
        }
    }
}
