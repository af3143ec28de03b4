/*
 * Entity Framework Core store that adds, finds, lists and removes DetailDiagramKey rows in
 * InfoportDbContext. Create and delete stage the change on the context and then call SaveChanges,
 * which writes to the database only while AutoSaveChanges is true; otherwise the caller must save
 * the context itself. Concurrency failures during a save are logged and rethrown.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Infoport.DiagramDetailKey
{
    public class DiagramDetailStore : IDiagramDetailStore
    {
        private readonly ILogger _logger;


        /// <summary>
        /// Gets or sets a flag indicating whether or not changes should be persisted after 
        /// CreateAsync, UpdateAsync, and DeleteAsync are called.
        /// </summary>
        public bool AutoSaveChanges { get; set; } = true;

        public DiagramDetailStore(InfoportDbContext infoportDbContext, ILogger<DiagramDetailStore> logger)
        {
            InfoportDbContext = infoportDbContext;
            _logger = logger;
        }

        /// <summary>
        /// Gets or sets the <see cref="InfoportDbContext"/> for the current store.
        /// </summary>
        /// <value>The context used to access the store.</value>
        public InfoportDbContext InfoportDbContext { get; private set; }

        public DbSet<DetailDiagramKey> DiagramDetailKeys
        {
            get
            {
                return InfoportDbContext.Set<DetailDiagramKey>(); ;
            }
        }


        public async Task<int> CreateDiagramDetailAsync(DetailDiagramKey detailDiagramKey, CancellationToken cancellationToken = default)
        {
            // A token that is already cancelled stops the call before anything is staged on the
            // context.
            cancellationToken.ThrowIfCancellationRequested();


            InfoportDbContext.Add(detailDiagramKey);

            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                _logger.LogError(ex, ex.Message);
                throw;
            }

            // The ID is read after the save, so a value the database assigns on insert is what
            // gets returned.
            return detailDiagramKey.ID;
        }


        public ValueTask<DetailDiagramKey> FindByIdAsync(int id, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // FindAsync returns an entity the context already tracks without querying, and yields
            // null when no row has this id.
            return DiagramDetailKeys.FindAsync(new object[] { id }, cancellationToken);
        }

        public Task<DetailDiagramKey> FindByGuidAndRepoAsync(int repoId, string guid, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            // Ordering by ID makes the result the lowest-id key when several exist for the same
            // repository and GUID, and null when there is none.
            return DiagramDetailKeys.Where(d => d.RepositoryId == repoId && d.Guid == guid).OrderBy(d => d.ID).FirstOrDefaultAsync(cancellationToken);
        }


        public IQueryable<DetailDiagramKey> GetDiagramAcessList(int repoId)
        {
            // The query is not run here; each enumeration by the caller runs it against the
            // database.
            return DiagramDetailKeys.Where(d => d.RepositoryId == repoId);
        }


        public virtual async Task<bool> DeleteAsync(DetailDiagramKey detailDiagramKey, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            InfoportDbContext.Remove(detailDiagramKey);

            try
            {
                await SaveChanges(cancellationToken);
            }
            catch (DbUpdateConcurrencyException ex)
            {
                _logger.LogError(ex, ex.Message);
                throw;
            }

            // The result is true whenever no exception is thrown, including when saving is turned
            // off.
            return true;
        }

        /// <summary>
        /// Saves the current store.
        /// </summary>
        /// <param name="cancellationToken">The <see cref="CancellationToken"/> used to propagate notifications that the operation should be canceled.</param>
        /// <returns>A <see cref="Task"/> that represents the asynchronous operation.</returns>
        protected async Task SaveChanges(CancellationToken cancellationToken)
        {
            if (AutoSaveChanges)
            {
                await InfoportDbContext.SaveChangesAsync(cancellationToken);
            }
        }

    }
}
