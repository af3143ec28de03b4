/*
 * Builds the Entity Framework Core model for an Identity store that adds groups and
 * repository-scoped user roles. OnModelCreating first lets the base Identity context define its
 * standard tables. It then maps the group table and the group-user and group-role join tables, and
 * gives the user-role table a new key that includes the repository. DropForeignKeys is a separate
 * helper that strips every foreign key from a given ModelBuilder and hands the same builder back.
 */
using System;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// Derived contexts supply their own user, group, role, join and repository types, while
    /// claims, logins, role claims and tokens use the stock Identity types keyed by TKey.
    /// </summary>
    public class ApplicationDbContext<TUser, TGroup, TRole, TKey, TUserRole, TGroupRole, TGroupUser, TRepo> :
        IdentityDbContext<TUser, TRole, TKey, Microsoft.AspNetCore.Identity.IdentityUserClaim<TKey>, TUserRole,
            Microsoft.AspNetCore.Identity.IdentityUserLogin<TKey>,
            Microsoft.AspNetCore.Identity.IdentityRoleClaim<TKey>, Microsoft.AspNetCore.Identity.IdentityUserToken<TKey>>
        where TUser : ApplicationUser<TKey>
        where TGroup : ApplicationGroup
        where TRole : ApplicationRole<TKey>
        where TKey : IEquatable<TKey>
        where TUserRole : ApplicationUserRole<TKey>
        where TGroupRole : IdentityGroupRole<TKey>
        where TGroupUser : IdentityGroupUser<TKey>
        where TRepo : Repository
    {
        public ApplicationDbContext(DbContextOptions<InfoportDbContext> options) : base(options)
        {
        }

        /// <summary>
        /// Options are left unset here, so a context built this way must supply them itself, for
        /// instance by overriding OnConfiguring.
        /// </summary>
        protected ApplicationDbContext()
        {
        }

        /// <summary>
        /// Removes every foreign key from every entity type and returns the same builder so the
        /// call can be chained.
        /// </summary>
        public ModelBuilder DropForeignKeys(ModelBuilder modelBuilder)
        {
            // clear previous FK constraints - fixes multiple ".WithOne" relation IDs that prevent creating new migrations
            var entityTypes = modelBuilder.Model.GetEntityTypes().ToList(); // ToList prevents the mutation error
            foreach (var type in entityTypes)
            {
                var fks = type.GetForeignKeys().ToList(); // ToList fixes the mutation error
                foreach (var fk in fks)
                {
                    // A foreign key is identified by its dependent properties, principal key and
                    // principal entity type together.
                    type.RemoveForeignKey(fk.Properties, fk.PrincipalKey, fk.PrincipalEntityType);
                }
            }
            return modelBuilder;
        }

        protected override void OnModelCreating(ModelBuilder builder)
        {
            // The base call must run first, because the user-role block below removes the primary
            // key that the base Identity configuration defines.
            base.OnModelCreating(builder);
            
            builder.Entity<TGroup>(b =>
            {
                b.HasKey(table => new {
                    table.Id
                });
                b.ToTable("AspNetGroups");
            });

            // Each group can have many users.
            builder.Entity<TGroup>(b =>
            {
                // The relationship has no navigation on either side, and IsRequired makes GroupId
                // mandatory, so a group-user row cannot exist without its group.
                b.HasMany<TGroupUser>()
                    .WithOne()
                    .HasForeignKey(gu => gu.GroupId)
                    .IsRequired();
            });

            // Each user can have many groups.
            builder.Entity<TUser>(b =>
            {
                b.HasMany<TGroupUser>()
                    .WithOne()
                    .HasForeignKey(gu => gu.UserId)
                    .IsRequired();
            });

            builder.Entity<TGroupUser>(b =>
            {
                // The composite key allows each user to be in a given group only once, and a
                // duplicate pair violates the key.
                b.HasKey(r => new { r.GroupId, r.UserId });
                b.ToTable("AspNetGroupUsers");
            });

            // Each group can have many roles
            builder.Entity<TGroup>(b =>
            {
                b.HasMany<TGroupRole>()
                    .WithOne()
                    .HasForeignKey(gr => gr.GroupId)
                    .IsRequired();
            });

            // Each role can have many groups.
            builder.Entity<TRole>(b =>
            {
                b.HasMany<TGroupRole>()
                    .WithOne()
                    .HasForeignKey(gr => gr.RoleId)
                    .IsRequired();
            });

            builder.Entity<TGroupRole>(b =>
            {
                b.HasKey(r => new { r.GroupId, r.RoleId });
                b.ToTable("AspNetGroupRoles");
            });

            builder.Entity<TRepo>(b =>
            {
                // Each user-role row must point at a repository through RepoId.
                b.HasMany<TUserRole>().WithOne().HasForeignKey(ur => (object)ur.RepoId).IsRequired();
            });
            
            builder.Entity<TUserRole>(b =>
            {
                // This replaces the base (UserId, RoleId) key with a three-part key: user U
                // holding role Admin in repositories 1 and 2 gives two rows, which would collide
                // under the old key.
                b.Metadata.RemoveKey(b.Metadata.FindPrimaryKey().Properties);
                b.HasKey(r => new { r.UserId, r.RoleId, r.RepoId });
                b.ToTable("AspNetUserRoles");
            });
            
            // Dbms is stored as a string column and converted on every read and write.
            builder.Entity<Repository>().Property(c => c.Dbms).HasConversion<string>();
        }

        /// <summary>
        /// These sets expose the group tables for querying, and the two join sets are typed with
        /// string keys.
        /// </summary>
        public DbSet<ApplicationGroup> ApplicationGroups { get; set; }
        public DbSet<IdentityGroupUser<string>> IdentityUserGroups { get; set; }
        public DbSet<IdentityGroupRole<string>> IdentityGroupRoles { get; set; }
    }
}
