namespace EaInfoportT3.Models.Paging
{
    using Microsoft.EntityFrameworkCore;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    /// Metoder til opdeling af IEnumerables og IQueryables i PagedResult- stykker.
    /// </summary>
    public static class PagingExtensions
    {
        /// <summary>
        /// Konverterer opgørelses til et ret simpelt paged-resultat.
        /// OBS: Metoden måler ikke på forbrugt server - tid, men aktiverer fuld enumeration.
        /// </summary>
        /// <typeparam name="T">Elementtype</typeparam>
        /// <param name="source">Opgørelse</param>
        /// <param name="pageNumber">1-baseret sidenummer</param>
        /// <param name="pageSize">Sidestørrelse</param>
        /// <returns>Et simpelt synkron-paginationresultat</returns>
        public static PagedResult<T> ToPagedResult<T>(this IEnumerable<T> source, int pageNumber, int pageSize)
        {
            // Enumerer til liste for enkelhedens skyld og giver UI nemmere tilgang senere.
            IList<T> list = source as IList<T> ?? source?.ToList() ?? new List<T>();

            // Page 2 at size 10 skips 10 and takes 10; a page past the end yields an empty list
            // but keeps the full count.
            var pageItems = list.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            return new PagedResult<T>(pageItems, pageNumber, pageSize, list.Count);
        }

        /// <summary>
        /// Konverterer opgørelse til et ret simpelt paged-resultat.
        /// Tæller alle elementer og henter kun den ønskede side.
        /// </summary>
        /// <typeparam name="T">Elementtype</typeparam>
        /// <param name="source">Opgørelse</param>
        /// <param name="pageNumber">1-baseret sidenummer</param>
        /// <param name="pageSize">Sidestørrelse</param>
        /// <returns>Et simpelt synkron-paginationresultat</returns>
        public static PagedResult<T> ToPagedResult<T>(this IQueryable<T> source, int pageNumber, int pageSize)
        {
            // Counts before paging so the total covers every page, costing a second query against
            // the source.
            int entityCountBeforePaging = source.Count();

            // Without a stable ordering on the source, pages fetched by separate queries may
            // overlap or skip rows.
            var pageItems = source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToList();

            return new PagedResult<T>(pageItems, pageNumber, pageSize, entityCountBeforePaging);
        }

        /// <summary>
        /// Konverterer opgørelse asynkront til et ret simpelt paged-resultat.
        /// Tæller alle elementer og henter kun den ønskede side.
        /// </summary>
        /// <typeparam name="T">Elementtype</typeparam>
        /// <param name="source">Opgørelse</param>
        /// <param name="pageNumber">1-baseret sidenummer</param>
        /// <param name="pageSize">Sidestørrelse</param>
        /// <returns>Et asynkront paginationresultat</returns>
        /// <param name="cancellationToken">Annullerings-token</param>
        public static async Task<PagedResult<T>> ToPagedResultAsync<T>(
            this IQueryable<T> source,
            int pageNumber,
            int pageSize,
            CancellationToken cancellationToken = default)
        {
            // Count and page are two separate awaits; rows changed in between can make the total
            // disagree with the page.
            int entityCountBeforePaging = await source.CountAsync(cancellationToken);

            // A page number below 1 gives a negative skip, which fails before the constructor's
            // own check is reached.
            var pageItems = await source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync(cancellationToken);

            return new PagedResult<T>(pageItems, pageNumber, pageSize, entityCountBeforePaging);
        }
    }
}
