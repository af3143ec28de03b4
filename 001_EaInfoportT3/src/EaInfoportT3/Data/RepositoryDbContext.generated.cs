/*
 * An Entity Framework Core context over a repository's object, package, diagram, connector,
 * operation, attribute, security and lookup tables, with auditing of every save made through its
 * own overloads. OnModelCreating adds GUID indexes and composite keys, then rewrites table and
 * column names for Oracle (upper case) or PostgreSQL (lower case). Both SaveChangesAsync overloads
 * call OnBeforeSaveChanges first, which builds one audit record per added, modified or deleted
 * entity, stamped with the user id and RepoId. Those records go to AuditService before the base
 * save writes anything.
 */
using System;
using System.Collections.Generic;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Calvovia.Models.Model;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Audit;
using EaInfoportT3.AuditLog;

namespace EaInfoportT3.Data
{
    public class RepositoryDbContext: DbContext, IDetailDbContext
    {
        /// <summary>
        /// Used when saves should be audited; repoId is copied into every audit entry built by
        /// OnBeforeSaveChanges.
        /// </summary>
        public RepositoryDbContext(DbContextOptions<RepositoryDbContext> options, int repoId, IAuditServiceEADbChange auditService) : base (options)
        {
            RepoId = repoId;
            AuditService = auditService;
        }
        /// <summary>
        /// A context with no repository id and no audit, for work that saves through the base
        /// SaveChanges.
        /// </summary>
        public RepositoryDbContext(DbContextOptions<RepositoryDbContext> options) : base(options)
        {
        }

        /// <summary>
        /// Stamped onto each AuditEntry; stays 0 when the context comes from the options-only
        /// constructor.
        /// </summary>
        public int RepoId { get; set; }
        /// <summary>
        /// Must be non-null before an audited save that has any changes, since OnBeforeSaveChanges
        /// calls it once per changed entity.
        /// </summary>
        public IAuditServiceEADbChange AuditService { get; set; }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            base.OnModelCreating(builder);

            #region Index
            
            // Performance Index Indexer
            builder.Entity<TObject>()
                .HasIndex(o => o.ObjectGUID);
            // These indexes are plain, not unique, so duplicate GUID values are still allowed;
            // they only speed lookups by GUID.
            builder.Entity<TDiagram>()
                .HasIndex(o => o.DiagramGUID);
            builder.Entity<TPackage>()
                .HasIndex(o => o.PackageGUID);
            builder.Entity<TOperation>()
                .HasIndex(o => o.OperationGUID);
            builder.Entity<TAttribute>()
                .HasIndex(o => o.AttributeGUID);
            #endregion

            #region Unique key
            
            // Primary keys
            builder.Entity<TObjectConstraint>()
                .HasKey(o => new { o.ObjectID, o.Constraint, o.ConstraintType });
            // A row is identified by the whole tuple, so two TObjectResource rows with the same
            // ObjectID and Resource but different Role can coexist.
            builder.Entity<TObjectResource>()
                .HasKey(o => new { o.ObjectID, o.Resource, o.Role });
            builder.Entity<TObjectEffort>()
                .HasKey(o => new { o.ObjectID, o.Effort });
            builder.Entity<TObjectFiles>()
                .HasKey(o => new { o.ObjectID, o.FileName });
            builder.Entity<TObjectScenarios>()
                .HasKey(o => new { o.ObjectID, o.Scenario });
            builder.Entity<TObjectMetrics>()
                .HasKey(o => new {o.ObjectID, o.Metric});
            builder.Entity<TObjectProblems>()
                .HasKey(o => new {o.ObjectID, o.Problem, o.ProblemType});
            builder.Entity<TObjectRisks>()
                .HasKey(o => new {o.ObjectID, o.Risk});
            builder.Entity<TObjectTests>()
                .HasKey(o => new {o.ObjectID, o.Test, o.TestClass});

            // Each user and group pair can appear only once.
            builder.Entity<TSecUserGroup>()
                .HasKey(o => new {o.UserId, o.GroupId});

            builder.Entity<TOperationPres>()
                .HasKey(o => new {o.OperationID, o.PreCondition});

            builder.Entity<TOperationPosts>()
                .HasKey(o => new {o.OperationID, o.PostCondition});

            builder.Entity<TOperationParams>()
                .HasKey(o => new {o.OperationID, o.Name});

            builder.Entity<TAttributeConstraints>()
                .HasKey(o => new {o.Id, o.Constraint});

            builder.Entity<TConnectorConstraint>()
                .HasKey(o => new {o.ConnectorId, o.Constraint});
            #endregion


            // The provider name must match exactly; any other provider keeps the names as mapped.
            if (Database.ProviderName == "Oracle.EntityFrameworkCore")
            {
                // Walks every entity type in the model, including ones not configured above.
                foreach (var entity in builder.Model.GetEntityTypes())
                {
                    // Replace table names
                    if (entity.GetTableName().StartsWith("t_") || entity.GetTableName().StartsWith("usys_"))
                    {
                        // Only tables named with the t_ or usys_ prefix are renamed, for example
                        // t_object becomes T_OBJECT; other tables keep their names.
                        entity.SetTableName(entity.GetTableName().ToUpper());
                    }
                    foreach (var property in entity.GetProperties())
                    {
                        // The identifier is built from the table name after the rename above, so
                        // the column lookup matches the table as now mapped.
                        var storeId = StoreObjectIdentifier.Table(entity.GetTableName());
                        var columnName = property.GetColumnName(storeId);
                        //Oracle has Reserved Keywords, therefore some columns to be left as is.
                        if (columnName != "Constraint" && columnName != "Default" && columnName != "Resource")
                        {
                            // Column names are upper-cased for every entity, even when its table
                            // was not renamed; Constraint, Default and Resource keep their exact
                            // case.
                            property.SetColumnName(columnName.ToUpper());
                        }
                    }
                }
            }
            else if (Database.ProviderName == "Npgsql.EntityFrameworkCore.PostgreSQL")
            {
                foreach (var entity in builder.Model.GetEntityTypes())
                {
                    // Replace table names
                    if (entity.GetTableName().StartsWith("t_") || entity.GetTableName().StartsWith("usys_"))
                    {
                        // Same prefix rule as the Oracle branch, but table names are lowered.
                        entity.SetTableName(entity.GetTableName().ToLower());
                    }
                    foreach (var property in entity.GetProperties())
                    {
                        var storeId = StoreObjectIdentifier.Table(entity.GetTableName());
                        var columnName = property.GetColumnName(storeId);
                        //Postgres has Reserved Keywords, therefore some columns to be left as is.
                        if (columnName != "Constraint" && columnName != "Default")
                        {
                            // Unlike the Oracle branch, Resource is not excluded here, so it
                            // becomes resource.
                            property.SetColumnName(columnName.ToLower());
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Adds nothing beyond the base; provider and connection come from the options passed to
        /// the constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            base.OnConfiguring(optionsBuilder);

        }


        /// <summary>
        /// Saves all changes made in this context to the database.
        /// </summary>
        /// <param name="user">The user that made the changes.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Task.</returns>
        public virtual async Task<int> SaveChangesAsync(ClaimsPrincipal user = null, CancellationToken cancellationToken = new CancellationToken())
        {
            // A null user or a missing NameIdentifier claim gives a null user id, and the changes
            // are still audited with that null.
            OnBeforeSaveChanges(user?.FindFirst(ClaimTypes.NameIdentifier)?.Value);
            // Runs only after every audit record has been handed to AuditService.
            var result = await base.SaveChangesAsync(cancellationToken);
            return result;
        }

        /// <summary>
        /// Saves all changes made in this context to the database.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <returns>Task.</returns>
        public virtual async Task<int> SaveChangesAsync(string userId = null, CancellationToken cancellationToken = new CancellationToken())
        {
            // The user id is taken as given, with no claim lookup.
            OnBeforeSaveChanges(userId);
            var result = await base.SaveChangesAsync(cancellationToken);
            return result;
        }

        /// <summary>
        /// Builds one AuditEntry for each tracked entity that is added, modified or deleted, then
        /// sends the converted records to AuditService.
        /// </summary>
        private void OnBeforeSaveChanges(string userId)
        {
            // Brings entity states up to date with property edits so the states read below are
            // current.
            ChangeTracker.DetectChanges();
            var auditEntries = new List<AuditEntry>();
            foreach (var entry in ChangeTracker.Entries())
            {
                // Audit entities are skipped so audit rows are never audited, and untouched or
                // detached entries produce no record.
                if (entry.Entity is Audit || entry.State == EntityState.Detached || entry.State == EntityState.Unchanged)
                    continue;
                // TableName is the entity's type name, such as TObject, not the mapped table name,
                // so the provider renaming above does not affect it.
                var auditEntry = new AuditEntry(entry)
                {
                    TableName = entry.Entity.GetType().Name,
                    UserId = userId,
                    RepoId = RepoId
                };
                auditEntries.Add(auditEntry);
                foreach (var property in entry.Properties)
                {
                    var propertyName = property.Metadata.Name;
                    // Key values are read before the save for every state, so a key the database
                    // generates is not yet known here.
                    if (property.Metadata.IsPrimaryKey())
                    {
                        auditEntry.KeyValues[propertyName] = property.CurrentValue;
                        continue;
                    }

                    // AuditType is set from each non-key property; a Modified entity whose
                    // properties are all unmodified keeps the entry's default type.
                    switch (entry.State)
                    {
                        case EntityState.Added:
                            auditEntry.AuditType = AuditType.Create;
                            auditEntry.NewValues[propertyName] = property.CurrentValue;
                            break;

                        case EntityState.Deleted:
                            auditEntry.AuditType = AuditType.Delete;
                            auditEntry.OldValues[propertyName] = property.OriginalValue;
                            break;

                        case EntityState.Modified:
                            // For example, a Name changed from A to B adds Name to ChangedColumns,
                            // A to OldValues and B to NewValues; unchanged columns are left out.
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
            // Records are sent only after every entry has been scanned, and before the base save
            // runs.
            foreach (var auditEntry in auditEntries)
            {
                var audit = auditEntry.ToAudit();
                AuditService.LogDbContextChange(audit);
            }
        }
        
        #region Tables

        /// <summary>
        /// Each set exposes one mapped table to queries; some property names, such as TConnectors,
        /// differ from their entity type names.
        /// </summary>
        public DbSet<TObject> TObject { get; set; }
        public DbSet<TObjectProperties> TObjectProperties { get; set; }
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
        public DbSet<TSecUserGroup> TSecUserGroups { get; set; }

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
        public DbSet<TDocument> TDocument { get; set; }
        public DbSet<TStatusTypes> TStatusTypes { get; set; }
        public DbSet<TPropertyTypes> TPropertyTypes { get; set; }
        public DbSet<TAuthors> TAuthors { get; set; }
        public DbSet<TDiagramTypes> TDiagramTypes { get; set; }

        public DbSet<TObjectTypes> TObjectTypes { get; set; }
        
        public DbSet<UsysSystem> UsysSystem { get; set; }
        public DbSet<TProjectRoles> TProjectRoles { get; set; }
        public DbSet<TRiskTypes> TRiskTypes { get; set; }
        public DbSet<TTestTypes> TTestTypes { get; set; }
        
        #endregion

        /// <summary>
        /// Declared outside the Tables region, but mapped like the other sets.
        /// </summary>
        public DbSet<TGlossary> TGlossaries { get; set; }
    }
}
