using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Infoport.DiagramDetailKey
{
    /// <summary>
    /// Storage for diagram access keys.
    /// </summary>
    public interface IDiagramDetailStore
    {
        /// <summary>
        /// Upisuje novi DiagramDetail u bazu
        /// </summary>
        Task<int> CreateDiagramDetailAsync(DetailDiagramKey detailDiagramKey,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Pretraživanje DiagramKey-eva po Id-u
        /// </summary>
        ValueTask<DetailDiagramKey> FindByIdAsync(int id,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Pretraživanje DiagramKeya po Guid-u i repoId-u
        /// </summary>
        Task<DetailDiagramKey> FindByGuidAndRepoAsync(int repoId, string guid,
            CancellationToken cancellationToken = default);

        /// <summary>
        /// Pregled svih detail diagram keya u repou
        /// </summary>
        IQueryable<DetailDiagramKey> GetDiagramAcessList(int repoId);

        /// <summary>
        /// Brisanje detaila po ključu
        /// </summary>
        Task<bool> DeleteAsync(DetailDiagramKey detailDiagramKey,
            CancellationToken cancellationToken = default);
    }
}
