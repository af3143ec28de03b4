using EaInfoportT3.AuditLog;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Services.Publication;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace EaInfoportT3.Services
{
    /// <summary>
    /// What the database services of the EA repositories and of the portal share: the repository
    /// contexts, the logger and the cap on search results.
    /// </summary>
    public abstract class DbmsDetail
    {
        /// <summary>
        /// At most this many rows are read by one search query.
        /// </summary>
        protected const int MAX_TAKE = 500;

        protected readonly ILogger _logger;
        protected readonly RepositoryDbContextList _repositoryDbContextList;

        /// <summary>
        /// Set per query from the provider of the repository's context.
        /// </summary>
        protected bool OracleDatabase;

        protected DbmsDetail(ILogger logger, RepositoryDbContextList repositoryDbContextList, InfoportDbContext infoportDbContext,
            IDbmsPublication dbmsPublication, IConfiguration configuration, IAuditServiceEADbChange auditService,
            InfoportEntArchDbService infoportEntArchDbService)
        {
            _logger = logger;
            _repositoryDbContextList = repositoryDbContextList;
        }
    }
}
