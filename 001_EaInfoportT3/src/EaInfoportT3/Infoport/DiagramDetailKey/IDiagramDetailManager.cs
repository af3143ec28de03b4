using System.Linq;
using System.Threading.Tasks;
using Calvovia.Models.Infoport;

namespace EaInfoportT3.Infoport.DiagramDetailKey
{
    /// <summary>
    /// Creates and reads access keys that open a diagram detail page.
    /// </summary>
    public interface IDiagramDetailManager
    {
        /// <summary>
        /// Metoda koja kreira i dohvaća DiagramDetail
        /// </summary>
        /// <param name="repoId">Id repozitorija u kojem želimo dohvatiti DiagramDetail</param>
        /// <param name="diagramGuid">Guid dijagrama za koji se stvara DiagramDetail</param>
        /// <returns>Povratna vrijednost se sastoji od kreiranog ključa pomoću kojeg se može otvoriti novi dijagram</returns>
        Task<string> GetDiagramDetailKey(int repoId, string diagramGuid);
        
        /// <summary>
        /// Metoda koja kreira url DiagramDetaila sa novim CorrelationId-em
        /// </summary>
        /// <param name="repoId">Id repoa u kojem se nalazi detail</param>
        /// <param name="diagramGuid">Diagram Guid detaila kojem se mijenja correlation id i vraća novi url</param>
        /// <returns>Full url DiagramDetaila sa novim CorrelationId-em</returns>
        Task<string> GetDiagramDetailUrl(int repoId, string diagramGuid);
        
        /// <summary>
        /// Metoda koja na osnovu repoId-a vraća listu dijagram sa Correlation Id-em
        /// </summary>
        /// <param name="repoId">Id repoa da bi se dohvatila ID-eva</param>
        /// <returns>Svi DetailDiagramKey koje u sebi imaju Correlation id-a</returns>
        IQueryable<DetailDiagramKey> GetDiagramAcessList(int repoId);
                
        /// <summary>
        /// Metoda kojom se brišu pristupni ključevi vezani uz dijagram
        /// </summary>
        /// <param name="ids">Id-evi svih podrazumjevanih prava koji nam trebaju da bi mogli vidjeti novi dijagram</param>
        /// <returns>Task je u obliku void</returns>
        Task DeleteDiagramAccess(int[] ids);

    }
}
