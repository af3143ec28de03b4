/*
 * Searches the diagrams of the repository chosen by the repo index for text in their GUID, name or
 * notes. Each match is joined to its package to get the package name, and is returned as a search
 * item. At most MAX_TAKE rows are read. On Oracle the notes are matched first with raw SQL, and
 * the resulting diagram IDs feed the LINQ filter. Each call also sets the shared OracleDatabase
 * field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Search;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Extensions;
using Microsoft.EntityFrameworkCore;
// ReSharper disable RedundantLambdaParameterType

// ReSharper disable RedundantArgumentDefaultValue

// ReSharper disable RedundantArgumentDefaultValue
namespace Calvovia.EA.Services.Repository
{
    public partial class DbmsRepository : EaInfoportT3.Services.DbmsDetail
{
        public IList<IDictionary<string, object>> SearchDiagram(Int32 repo, String text)
        {
            // This stores the provider of the repository searched last, so any later reader of
            // OracleDatabase sees that value.
            OracleDatabase = _repositoryDbContextList[repo].Database.ProviderName == "Oracle.EntityFrameworkCore";
            if (OracleDatabase)
            {
                List<Int32> IDs = new List<Int32>();

                // dbms_lob.compare returns 0 only when the whole NOTES value equals text, so on
                // Oracle notes must match exactly, while GUID and name match as substrings. Text
                // is sent as parameter {0}.
                using (var reader = this._repositoryDbContextList[repo].Database.ExecuteSqlQuery("select DIAGRAM_ID from T_DIAGRAM OBJ where dbms_lob.compare(OBJ.NOTES, {0}) = 0", text))
                {
                    while (reader.Read())
                    {
                        // Convert.ToInt32 accepts whichever numeric type the provider returns for
                        // DIAGRAM_ID.
                        IDs.Add(Convert.ToInt32(reader.DbDataReader[0]));
                    }
                }
                // Take runs before the items are built and Distinct is applied, so the result can
                // hold fewer than MAX_TAKE items.
                return _repositoryDbContextList[repo].TDiagram
                    .Join(_repositoryDbContextList[repo].TPackage,
                        d => d.PackageID,
                        package => package.PackageID,
                        (d, package) => new { PackageName = package.Name, d })
                    .Where(d => (d.d.DiagramGUID.Contains(text) || d.d.Name.Contains(text) || IDs.Contains(d.d.DiagramID)))
                    .Take(MAX_TAKE)
                    .ToList()
                    .Select(d => SearchItem.Create(typeof(Calvovia.EA.Models.RepositoryNode.RepoTreeBranchDiagram), d.d.Name, d.d.Type, d.d.Stereotype, d.d.Notes, d.d.DiagramGUID, d.d.Author, d.d.CreatedDate, d.d.ModifiedDate, d.d.Version, d.PackageName, null, d.d.PackageID))
                    .Distinct()
                    .ToList();
            }
            else
            {
                // Here notes are searched by substring inside the database query.
                return _repositoryDbContextList[repo].TDiagram
                    .Join(_repositoryDbContextList[repo].TPackage,
                        d => d.PackageID,
                        package => package.PackageID,
                        (d, package) => new { PackageName = package.Name, d })
                    .Where(d => (d.d.DiagramGUID.Contains(text) || d.d.Name.Contains(text) || d.d.Notes.Contains(text)))
                    .Take(MAX_TAKE)
                    .ToList()
                    .Select(d => SearchItem.Create(typeof(Calvovia.EA.Models.RepositoryNode.RepoTreeBranchDiagram), d.d.Name, d.d.Type, d.d.Stereotype, d.d.Notes, d.d.DiagramGUID, d.d.Author, d.d.CreatedDate, d.d.ModifiedDate, d.d.Version, d.PackageName, null, d.d.PackageID))
                    .Distinct()
                    .ToList();
            }
        }
    }
}
