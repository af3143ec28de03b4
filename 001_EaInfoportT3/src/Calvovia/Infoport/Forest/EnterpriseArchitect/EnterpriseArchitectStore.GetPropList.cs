/*
 * Exposes EF Core tables of the shared Context as properties that are read again on each access.
 * The first four use Context as declared, while the rest cast it to RepositoryDbContext first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Model;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore
    {
        /// <summary>
        /// Private, so only code inside EnterpriseArchitectStore can query diagram types. Object
        /// types below are private in the same way.
        /// </summary>
        private DbSet<TDiagramTypes> DiagramTypes => Context.TDiagramTypes;

        private DbSet<TObjectTypes> ObjectTypes => Context.TObjectTypes;

        /// <summary>
        /// Public, so callers outside the store can query property types and cross references
        /// directly.
        /// </summary>
        public DbSet<TPropertyTypes> PropertyTypes => Context.TPropertyTypes;

        public DbSet<TXRef> XRefs => Context.TXRef;

        /// <summary>
        /// The direct cast throws InvalidCastException if Context is not a RepositoryDbContext, and
        /// it does so on every access of each property that uses it.
        /// </summary>
        public DbSet<TStatusTypes> StatusTypes => ((RepositoryDbContext)Context).TStatusTypes;

        public DbSet<TDocument> Documents => ((RepositoryDbContext)Context).TDocument;

        public DbSet<TSecUser> SecUsers => ((RepositoryDbContext)Context).TSecUsers;

        public DbSet<TSecUserGroup> SecUserGroups => ((RepositoryDbContext)Context).TSecUserGroups;

        public DbSet<TSecLock> SecLocks => ((RepositoryDbContext)Context).TSecLocks;

        public DbSet<UsysSystem> UsysSystem => ((RepositoryDbContext)Context).UsysSystem;

        /// <summary>
        /// Project roles, risk types, test types and glossaries are private, unlike the status,
        /// document, security and system sets above.
        /// </summary>
        private DbSet<TProjectRoles> ProjectRoles => ((RepositoryDbContext)Context).TProjectRoles;

        private DbSet<TRiskTypes> RiskTypes => ((RepositoryDbContext)Context).TRiskTypes;

        private DbSet<TTestTypes> TestTypes => ((RepositoryDbContext)Context).TTestTypes;

        private DbSet<TGlossary> Glossaries => ((RepositoryDbContext)Context).TGlossaries;
    }
}
