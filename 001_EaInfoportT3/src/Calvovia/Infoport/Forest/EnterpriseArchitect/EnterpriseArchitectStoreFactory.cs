/*
 * Two factories that create EnterpriseArchitectStore objects. The Infoport factory always wraps
 * its single InfoportDbContext and gives the store repository id 0. The Repositories factory looks
 * up a context by repository id in a RepositoryDbContextList and passes that same id to the store.
 * When the lookup finds no context, TryResolve returns null, while Resolve and
 * ResolveWithoutTracking throw InvalidOperationException. Each call builds a new store, but the
 * context, logger and filter store are shared by every store a factory creates.
 */
using System;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public class EnterpriseArchitectStoreFactoryInfoport(
        InfoportDbContext detailDbContext,
        ILogger<EnterpriseArchitectStore> logger,
        FilterEnumerableStore filterEnumerableStore)
    {
        /// <summary>
        /// The concrete InfoportDbContext is held through the IDetailDbContext interface.
        /// </summary>
        private readonly IDetailDbContext _detailDbContext = detailDbContext ?? throw new ArgumentNullException(nameof(detailDbContext));
        private readonly ILogger<EnterpriseArchitectStore> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        private readonly FilterEnumerableStore _filterEnumerableStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));

        public IEnterpriseArchitectStore Resolve()
        {
            // The repository id is fixed at 0 here, whereas the Repositories factory passes the
            // caller's id.
            return new EnterpriseArchitectStore(
                _detailDbContext,
                _logger,
                _filterEnumerableStore,
                0
            );
        }
    }

    public class EnterpriseArchitectStoreFactoryRepositories(
        RepositoryDbContextList detailDbContext,
        ILogger<EnterpriseArchitectStore> logger,
        FilterEnumerableStore filterEnumerableStore)
    {
        /// <summary>
        /// This list is indexed by repository id. A null entry means that id has no context, and
        /// every resolve method below checks for that case.
        /// </summary>
        public RepositoryDbContextList _detailDbContext = detailDbContext ?? throw new ArgumentNullException(nameof(detailDbContext));
        private readonly ILogger<EnterpriseArchitectStore> _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        private readonly FilterEnumerableStore _filterEnumerableStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));

        public IEnterpriseArchitectStore TryResolve(int repo)
        {
            // A missing context yields null instead of an exception, so callers must check the
            // result. For example, if entry 3 is null, TryResolve(3) returns null.
            return _detailDbContext[repo] != null ? new EnterpriseArchitectStore(
                _detailDbContext[repo], 
                _logger, 
                _filterEnumerableStore, 
                repo
            ) : null;
        }

        /// <summary>
        /// Resolves a store for the specified repository.
        /// </summary>
        /// <param name="repo">Repository ID</param>
        /// <returns>EnterpriseArchitectStore instance</returns>
        /// <exception cref="InvalidOperationException">Thrown when repository database context is not available</exception>
        public IEnterpriseArchitectStore Resolve(int repo)
        {
            // The context is read once, and that same instance is both checked and handed to the
            // store.
            var dbContext = _detailDbContext[repo];
            if (dbContext == null)
            {
                throw new InvalidOperationException(
                    $"Repository {repo} database context is not available. The repository connection may have failed to initialize.");
            }

            return new EnterpriseArchitectStore(
                dbContext,
                _logger,
                _filterEnumerableStore,
                repo
            );
        }

        /// <summary>
        /// Resolves a store without entity tracking.
        /// </summary>
        /// <param name="repo">Repository ID</param>
        /// <returns>EnterpriseArchitectStoreWithoutTracking instance</returns>
        /// <exception cref="InvalidOperationException">Thrown when repository database context is not available</exception>
        public IEnterpriseArchitectStoreWithoutTracking ResolveWithoutTracking(int repo)
        {
            var dbContext = _detailDbContext[repo];
            if (dbContext == null)
            {
                throw new InvalidOperationException(
                    $"Repository {repo} database context is not available. The repository connection may have failed to initialize.");
            }

            // Only the context is passed; the no-tracking store receives neither the logger, the
            // filter store nor the repository id.
            return new EnterpriseArchitectStoreWithoutTracking(dbContext);
        }
    }
}
