/*
 * Lets the same store code work against either kind of context. Each member is an Entity Framework
 * table set or the save call, and a context meets the interface only by declaring these properties
 * with exactly these names and types. Code typed to the interface can query and change only these
 * tables; it cannot reach any other set the context holds unless it casts to the concrete context.
 */
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// The EA repository tables that both the portal database and a repository database hold, as
    /// the EnterpriseArchitectStore reads and writes them.
    /// </summary>
    public interface IDetailDbContext
    {
        DbSet<TObject> TObject { get; set; }
        DbSet<TObjectProperties> TObjectProperties { get; set; }
        DbSet<TObjectProblems> TObjectProblems { get; set; }
        DbSet<TPackage> TPackage { get; set; }
        DbSet<TDiagram> TDiagram { get; set; }
        DbSet<TDiagramObjects> TDiagramObjects { get; set; }
        DbSet<TDiagramLinks> TDiagramLinks { get; set; }
        DbSet<TConnector> TConnectors { get; set; }
        DbSet<TConnectorTag> TConnectorTags { get; set; }
        DbSet<TObjectRequires> TObjectRequires { get; set; }
        DbSet<TObjectConstraint> TObjectConstraint { get; set; }
        DbSet<TObjectScenarios> TObjectScenarios { get; set; }
        DbSet<TObjectFiles> TObjectFiles { get; set; }
        DbSet<TOperation> TOperation { get; set; }
        DbSet<TOperationParams> TOperationParams { get; set; }
        DbSet<TOperationTag> TOperationTags { get; set; }
        DbSet<TAttribute> TAttribute { get; set; }
        DbSet<TXRef> TXRef { get; set; }
        DbSet<TObjectResource> TObjectResource { get; set; }
        DbSet<TObjectEffort> TObjectEffort { get; set; }
        DbSet<TObjectMetrics> TObjectMetrics { get; set; }
        DbSet<TObjectRisks> TObjectRisks { get; set; }
        DbSet<TObjectTests> TObjectTests { get; set; }
        DbSet<TAttributeConstraints> TAttributeConstraints { get; set; }
        DbSet<TAttributeTag> TAttributeTags { get; set; }
        DbSet<TPropertyTypes> TPropertyTypes { get; set; }
        DbSet<TAuthors> TAuthors { get; set; }
        DbSet<TDiagramTypes> TDiagramTypes { get; set; }
        DbSet<TObjectTypes> TObjectTypes { get; set; }

        /// <summary>
        /// This is not DbContext's own overload, which takes no user, so an implementing context
        /// must declare this signature itself. A caller may leave out the principal, which then
        /// arrives as null, and may leave out the token, which then defaults to none.
        /// </summary>
        Task<int> SaveChangesAsync(ClaimsPrincipal user = null, CancellationToken cancellationToken = default);
    }
}
