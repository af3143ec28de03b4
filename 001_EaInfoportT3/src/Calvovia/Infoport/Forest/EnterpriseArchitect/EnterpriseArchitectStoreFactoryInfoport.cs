using System;
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// A factory for creating <see cref="IEnterpriseArchitectStore"/>, based on <see cref="InfoportDbContext"/>. 
    /// </summary>
    public class EnterpriseArchitectStoreFactoryInfoport
    {
        private readonly IDetailDbContext _detailDbContext;
        private readonly ILogger<EnterpriseArchitectStore> _logger;
        private readonly FilterEnumerableStore _filterEnumerableStore;

        /// <summary>
        /// Constructor for <see cref="EnterpriseArchitectStoreFactoryInfoport"/>.
        /// </summary>
        /// <param name="detailDbContext">An injected <see cref="InfoportDbContext"/> instance.</param>
        public EnterpriseArchitectStoreFactoryInfoport(InfoportDbContext detailDbContext, ILogger<EnterpriseArchitectStore> logger, FilterEnumerableStore filterEnumerableStore)
        {
            // The same context instance is kept for the factory's lifetime and handed to every
            // store that Resolve creates.
            _detailDbContext = detailDbContext ?? throw new ArgumentNullException(nameof(detailDbContext));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _filterEnumerableStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));
        }

        /// <summary>
        /// Resolves a <see cref="IEnterpriseArchitectStore"/>, based on <see cref="InfoportDbContext"/>.
        /// </summary>
        public IEnterpriseArchitectStore Resolve()
        {
            // Passes 0 in the slot where the repository factory passes the repository number. Each
            // call builds a new store, but all of them share the one context.
            return new EnterpriseArchitectStore(_detailDbContext, _logger, _filterEnumerableStore, 0);
        }
    }
}
