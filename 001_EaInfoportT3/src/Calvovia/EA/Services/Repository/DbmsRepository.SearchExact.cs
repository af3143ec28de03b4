/*
 * Exact-match search over one repository, chosen by its index in _repositoryDbContextList,
 * returning both model objects and diagrams. Objects match when their name, alias, GUID or note
 * equals the text exactly, and diagrams match only by their GUID. Each side is joined to its
 * package to pick up the package name, capped in the database with MAX_TAKE, and then turned into
 * a SearchItem on the client. Oracle and other providers take separate paths, which differ in how
 * the note comparison is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services;
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.EA.Services.Repository
{
    public partial class DbmsRepository : DbmsDetail
    {
        /// <summary>
        /// The repo argument is a list index, so it must be in range for the context list. Elements
        /// and diagrams are capped separately, so with a MAX_TAKE of 50 the result can hold up to
        /// 100 items before duplicates are removed.
        /// </summary>
        public IList<IDictionary<string, object>> SearchSimpleExact(int repo, string text)
        {
            // This instance flag is reassigned on every call, so after a search it reflects the
            // provider of the repository searched last.
            OracleDatabase = _repositoryDbContextList[repo].Database.ProviderName == "Oracle.EntityFrameworkCore";

            if (OracleDatabase)
            {
                // Note matches are found first with raw SQL using dbms_lob.compare, which returns
                // 0 for equal content. EF Core turns the interpolated text into a parameter, and
                // the column is aliased Value because SqlQuery over a scalar type reads that
                // column name.
                List<int> IDs = _repositoryDbContextList[repo].Database
                    .SqlQuery<int>($"select OBJECT_ID as \"Value\" from T_OBJECT OBJ where dbms_lob.compare(OBJ.NOTE, {text}) = 0")
                    .ToList();

                // The note IDs fetched above enter this filter as a Contains over an in-memory
                // list, while name, alias and GUID are still compared in the query. The inner join
                // drops objects whose PackageID matches no package. Take runs in the database, and
                // SearchItem.Create only runs after ToList.
                return _repositoryDbContextList[repo].TObject
                    .Join(_repositoryDbContextList[repo].TPackage,
                        v => v.PackageID,
                        package => package.PackageID,
                        (v, package) => new
                        {
                            v.ObjectID,
                            v.Alias,
                            v.Name,
                            v.Type,
                            v.Stereotype,
                            v.Note,
                            v.ObjectGUID,
                            v.Author,
                            v.CreatedDate,
                            v.ModifiedDate,
                            v.Version,
                            package,
                            v.Status,
                            v.PackageID
                        })
                    .Where(o => o.Name.Equals(text) || IDs.Contains(o.ObjectID) ||
                                o.Alias.Equals(text) || o.ObjectGUID.Equals(text))
                    .Take(MAX_TAKE)
                    .ToList()
                    .Select(o => SearchItem.Create(
                        o.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement),
                        o.Name, o.Type, o.Stereotype, o.Note,
                        o.ObjectGUID, o.Author, o.CreatedDate, o.ModifiedDate, o.Version, o.package.Name,
                        o.Status, o.PackageID
                    ))
                    .Concat(
                        _repositoryDbContextList[repo].TDiagram
                            .Join(_repositoryDbContextList[repo].TPackage,
                                v => v.PackageID,
                                package => package.PackageID,
                                (v, package) => new
                                {
                                    v.Name,
                                    v.Type,
                                    v.Stereotype,
                                    v.Notes,
                                    v.DiagramGUID,
                                    v.Author,
                                    v.CreatedDate,
                                    v.ModifiedDate,
                                    v.Version,
                                    package,
                                    v.PackageID
                                })
                            .Where(d => d.DiagramGUID.Equals(text))
                            .Take(MAX_TAKE)
                            .ToList()
                            .Select(d => SearchItem.Create(
                                typeof(RepoTreeBranchDiagram), d.Name, d.Type, d.Stereotype, d.Notes,
                                d.DiagramGUID, d.Author, d.CreatedDate, d.ModifiedDate, d.Version, d.package.Name,
                                null, d.PackageID
                            ))
                    ).Distinct()
                    .ToList();
            }

            // On other providers the note is compared directly inside the query, so no separate ID
            // lookup is needed.
            var elements = _repositoryDbContextList[repo].TObject
                .Join(_repositoryDbContextList[repo].TPackage,
                    o => o.PackageID,
                    p => p.PackageID,
                    (o, p) => new {o, p})
                .Where(o => o.o.Name.Equals(text) || o.o.Note.Equals(text) ||
                            o.o.Alias.Equals(text) || o.o.ObjectGUID.Equals(text))
                .Take(MAX_TAKE)
                .ToList()
                .Select(o => SearchItem.Create(
                    o.o.Type == "Package" ? typeof(RepoTreeBranchPackage) : typeof(RepoTreeBranchElement),
                    o.o.Name, o.o.Type, o.o.Stereotype, o.o.Note,
                    o.o.ObjectGUID, o.o.Author, o.o.CreatedDate, o.o.ModifiedDate, o.o.Version, o.p.Name,
                    o.o.Status, o.o.PackageID
                ));
            // The element query has already run at ToList, so this log entry follows its database
            // round trip.
            _logger.LogInformation("Simple - Exact - Element - Finish");
            _logger.LogInformation("Simple - Exact - Diagram - Start");

            // Diagrams are matched on DiagramGUID only and pass null for the status argument,
            // because the projection carries no status for them.
            var diagrams = _repositoryDbContextList[repo].TDiagram
                .Join(_repositoryDbContextList[repo].TPackage,
                    d => d.PackageID,
                    p => p.PackageID,
                    (d, p) => new {d, p})
                .Where(d => d.d.DiagramGUID.Equals(text))
                .Take(MAX_TAKE)
                .ToList()
                .Select(d => SearchItem.Create(
                    typeof(RepoTreeBranchDiagram), d.d.Name, d.d.Type, d.d.Stereotype, d.d.Notes,
                    d.d.DiagramGUID, d.d.Author, d.d.CreatedDate, d.d.ModifiedDate, d.d.Version,
                    d.p.Name, null, d.p.PackageID
                ));

            _logger.LogInformation("Simple - Exact - Diagram - Finish");
            _logger.LogInformation("Simple - Exact - Finish (" + text + ")");
            // Element results are placed before diagram results, and Distinct keeps the first
            // occurrence of any repeated item.
            return elements.Concat(diagrams).Distinct().ToList();
        }
    }
}
