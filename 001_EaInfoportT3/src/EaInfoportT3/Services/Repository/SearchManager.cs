using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.EA.Services.Repository;
using Calvovia.Infoport.Forest.EnterpriseArchitect;

namespace EaInfoportT3.Services.Repository
{
    /// <summary>
    /// The searches of the search page, each over one repository.
    /// </summary>
    public class SearchManager
    {
        private readonly DbmsRepository _dbmsRepository;
        private readonly EnterpriseArchitectStoreFactoryRepositories _eaStoreFactory;

        public SearchManager(DbmsRepository dbmsRepository, EnterpriseArchitectStoreFactoryRepositories eaStoreFactory)
        {
            _dbmsRepository = dbmsRepository;
            _eaStoreFactory = eaStoreFactory;
        }

        /// <summary>
        /// Elements, packages and diagrams whose name, notes, alias or GUID contain the text, or
        /// equal it when exact is set.
        /// </summary>
        public IList<IDictionary<string, object>> SearchSimple(int repo, string text, bool caseSensitivity, bool exact)
        {
            return exact
                ? _dbmsRepository.SearchSimpleExact(repo, text)
                : _dbmsRepository.SearchSimpleContains(repo, text, caseSensitivity);
        }

        public IList<IDictionary<string, object>> SearchExact(int repo, string text, bool caseSensitivity, bool exact)
        {
            return _dbmsRepository.SearchSimpleExact(repo, text);
        }

        public IList<IDictionary<string, object>> SearchDiagram(int repo, string text)
        {
            return _dbmsRepository.SearchDiagram(repo, text);
        }

        /// <summary>
        /// Elements and diagrams discussed in the last days.
        /// </summary>
        public async Task<IList<IDictionary<string, object>>> SearchRecentlyDiscussedElements(int repo, int days)
        {
            return await _eaStoreFactory.Resolve(repo).GetRecentlyUpdatedElements(default, days);
        }

        /// <summary>
        /// Elements with problems reported in the last days.
        /// </summary>
        public async Task<IList<IDictionary<string, object>>> SearchRecentProblems(int repo, int days)
        {
            return await _eaStoreFactory.Resolve(repo).FindRecentProblemsAsync(days);
        }
    }
}
