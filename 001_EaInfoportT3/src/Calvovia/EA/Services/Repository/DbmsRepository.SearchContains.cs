/*
 * Searches one repository database for elements, packages and diagrams whose text fields contain a
 * search string, returning at most a fixed number of hits from each kind. Element rows are joined
 * to their owning package, filtered, capped at MAX_TAKE, loaded, and then mapped to search items.
 * Diagram rows go through the same steps. The two result sets are concatenated and deduplicated.
 * The caseT flag picks between matching fields as stored and matching after upper-casing both
 * sides.
 */
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.EA.Services.Repository
{
    public partial class DbmsRepository : DbmsDetail
    {
        /// <summary>
        /// The repo argument indexes _repositoryDbContextList. The results of the two queries are
        /// appended one after the other, so the list can hold up to twice MAX_TAKE items. For
        /// example, with MAX_TAKE of 100 there could be 100 element hits and 100 diagram hits.
        /// </summary>
        public IList<IDictionary<string, object>> SearchSimpleContains(int repo, string text, bool caseT)
        {
            // When caseT is true, the fields and the text are compared without any case folding in
            // this code. Any case handling is left to the database comparison.
            if (caseT)
            {
                _logger.LogInformation("Simple - Contains - Start (" + text + ")");
                #region Element - Start

                _logger.LogInformation("Simple - Contains - Element - Start");
                var _elm = _repositoryDbContextList[repo].TObject;
                var _elmp = _repositoryDbContextList[repo].TPackage;
                // This is an inner join, so objects whose PackageID matches no package row are
                // dropped. An object matches if any one of Name, Note, Alias or ObjectGUID
                // contains the text. Take runs in the query before ToList loads the rows. The
                // Select that follows is deferred, so SearchItem.Create only runs when the final
                // ToList enumerates the list, which is after the Finish log lines have been
                // written. Objects whose Type is "Package" are tagged as package branches, and all
                // other types as element branches.
                var _elm1 = _elm.Join(_elmp, o => o.PackageID, p => p.PackageID, (o, p) => new { o, p }).Where(o => o.o.Name.Contains(text) || o.o.Note.Contains(text) || o.o.Alias.Contains(text) || o.o.ObjectGUID.Contains(text)).Take(MAX_TAKE).ToList()
                    .Select(o => SearchItem.Create(
                            (o.o.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement)),
                            o.o.Name,
                            o.o.Type,
                            o.o.Stereotype,
                            o.o.Note,
                            o.o.ObjectGUID,
                            o.o.Author,
                            o.o.CreatedDate,
                            o.o.ModifiedDate,
                            o.o.Version,
                            o.p.Name,
                            o.o.Status,
                            o.o.PackageID
                        ));
                _logger.LogInformation("Simple - Contains - Element - Finish");
                #endregion Element - Finish
                #region Diagram - Start

                _logger.LogInformation("Simple - Contains - Diagram - Start");
                var _dia = _repositoryDbContextList[repo].TDiagram;
                var _diap = _repositoryDbContextList[repo].TPackage;
                // Diagrams are matched only on DiagramGUID, not on name or notes. Status is passed
                // as null because this mapping supplies no status for diagrams. The package id
                // comes from the joined package rather than from the diagram.
                var _dia1 = _dia.Join(_diap, d => d.PackageID, p => p.PackageID, (d, p) => new { d, p }).Where(d => d.d.DiagramGUID.Contains(text)).Take(MAX_TAKE).ToList()
                    .Select(d => SearchItem.Create(
                            typeof(RepoTreeBranchDiagram),
                            d.d.Name,
                            d.d.Type,
                            d.d.Stereotype,
                            d.d.Notes,
                            d.d.DiagramGUID,
                            d.d.Author,
                            d.d.CreatedDate,
                            d.d.ModifiedDate,
                            d.d.Version,
                            d.p.Name,
                            null,
                            d.p.PackageID
                        ));

                _logger.LogInformation("Simple - Contains - Diagram - Finish");
                #endregion Diagram - Start
                _logger.LogInformation("Simple - Contains - Finish (" + text + ")");

                // The element items come first, followed by the diagram items. Distinct runs over
                // the mapped items, and the closing ToList is what triggers both deferred Select
                // mappings.
                return _elm1.Concat(_dia1).Distinct().ToList();
            }
            else
            {
                _logger.LogInformation("Simple - Contains - Start (" + text + ")");
                #region Element - Start

                _logger.LogInformation("Simple - Contains - Element - Start");
                var _elm = _repositoryDbContextList[repo].TObject;
                var _elmp = _repositoryDbContextList[repo].TPackage;
                // Each field and the search text are upper-cased before Contains is applied. For
                // example, text "abc" becomes "ABC", and a Name of "MyAbcClass" becomes
                // "MYABCCLASS", which contains it. The joins, the MAX_TAKE cap and the type
                // tagging are the same as in the case-as-stored branch.
                var _elm1 = _elm.Join(_elmp, o => o.PackageID, p => p.PackageID, (o, p) => new { o, p }).Where(o => o.o.Name.ToUpper().Contains(text.ToUpper()) || o.o.Note.ToUpper().Contains(text.ToUpper()) || o.o.Alias.ToUpper().Contains(text.ToUpper()) || o.o.ObjectGUID.ToUpper().Contains(text.ToUpper())).Take(MAX_TAKE).ToList()
                    .Select(o => SearchItem.Create(
                            (o.o.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement)),
                            o.o.Name,
                            o.o.Type,
                            o.o.Stereotype,
                            o.o.Note,
                            o.o.ObjectGUID,
                            o.o.Author,
                            o.o.CreatedDate,
                            o.o.ModifiedDate,
                            o.o.Version,
                            o.p.Name,
                            o.o.Status,
                            o.o.PackageID
                        ));
                _logger.LogInformation("Simple - Contains - Element - Finish");
                #endregion Element - Finish
                #region Diagram - Start

                _logger.LogInformation("Simple - Contains - Diagram - Start");
                var _dia = _repositoryDbContextList[repo].TDiagram;
                var _diap = _repositoryDbContextList[repo].TPackage;
                // Matching here is again on DiagramGUID only, this time with both sides
                // upper-cased.
                var _dia1 = _dia.Join(_diap, d => d.PackageID, p => p.PackageID, (d, p) => new { d, p }).Where(d => d.d.DiagramGUID.ToUpper().Contains(text.ToUpper())).Take(MAX_TAKE).ToList()
                    .Select(d => SearchItem.Create(
                            typeof(RepoTreeBranchDiagram),
                            d.d.Name,
                            d.d.Type,
                            d.d.Stereotype,
                            d.d.Notes,
                            d.d.DiagramGUID,
                            d.d.Author,
                            d.d.CreatedDate,
                            d.d.ModifiedDate,
                            d.d.Version,
                            d.p.Name,
                            null,
                            d.p.PackageID
                        ));
                _logger.LogInformation("Simple - Contains - Diagram - Finish");
                #endregion Diagram - Start
                _logger.LogInformation("Simple - Contains - Finish (" + text + ")");

                // As in the other branch, enumerating this list is what runs SearchItem.Create for
                // every loaded row.
                return _elm1.Concat(_dia1).Distinct().ToList();
            }
        }
    }
}
