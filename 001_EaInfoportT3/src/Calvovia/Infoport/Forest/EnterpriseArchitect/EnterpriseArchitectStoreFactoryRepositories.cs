using System;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// A factory for creating <see cref="IEnterpriseArchitectStore"/>, based on <see cref="RepositoryDbContextList"/>. 
    /// </summary>
    public class EnterpriseArchitectStoreFactoryRepositories
    {
        /// <summary>
        /// The field containing a <see cref="RepositoryDbContextList"/>.
        /// </summary>
        public RepositoryDbContextList _detailDbContext;

        private readonly ILogger<EnterpriseArchitectStore> _logger;
        private readonly FilterEnumerableStore _filterEnumerableStore;

        /// <summary>
        /// Constructor for <see cref="EnterpriseArchitectStoreFactoryRepositories"/>.
        /// </summary>
        /// <param name="detailDbContext">An injected <see cref="RepositoryDbContextList"/> instance.</param>
        public EnterpriseArchitectStoreFactoryRepositories(RepositoryDbContextList detailDbContext, ILogger<EnterpriseArchitectStore> logger, FilterEnumerableStore filterEnumerableStore)
        {
            _detailDbContext = detailDbContext ?? throw new ArgumentNullException(nameof(detailDbContext));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _filterEnumerableStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));
        }

        /// <summary>
        /// Resolves a <see cref="IEnterpriseArchitectStore"/>, based on <see cref="RepositoryDbContextList"/>, retuning null if the given repository is not available.
        /// </summary>
        public IEnterpriseArchitectStore? TryResolve(int repo)
        {
            // A null entry means the repository has no usable context. The caller gets null to
            // test for, rather than an exception.
            if (_detailDbContext[repo] != null)
            {
                return new EnterpriseArchitectStore(_detailDbContext[repo], _logger, _filterEnumerableStore, repo);
            }

            return null;
        }

        /// <summary>
        /// Resolves a <see cref="IEnterpriseArchitectStore"/>, based on <see cref="RepositoryDbContextList"/>
        /// </summary>
        public IEnterpriseArchitectStore Resolve(int repo)
        {
            // Throws instead of returning null, so callers such as the cache factory always
            // receive a store. Use TryResolve where a missing repository is an expected case.
            var repositoryDbContext = _detailDbContext[repo] ?? throw new InvalidOperationException($"Repository {repo} database context is not available. The repository connection may have failed to initialize.");
            return new EnterpriseArchitectStore(repositoryDbContext, this._logger, this._filterEnumerableStore, repo);
        }

        /// <summary>
        /// Resolves a <see cref="IEnterpriseArchitectStoreWithoutTracking"/>, based on <see cref="RepositoryDbContextList"/>.
        /// </summary>
        public IEnterpriseArchitectStoreWithoutTracking ResolveWithoutTracking(int repo)
        {
            // This fails in the same way as Resolve when the repository's context is missing.
            var repositoryDbContext = _detailDbContext[repo] ?? throw new InvalidOperationException($"Repository {repo} database context is not available. The repository connection may have failed to initialize.");
            // The untracked store receives only the context. Unlike the tracked store, it gets no
            // logger, no filter store and no repository number.
            return new EnterpriseArchitectStoreWithoutTracking(repositoryDbContext);
        }
    }
}
