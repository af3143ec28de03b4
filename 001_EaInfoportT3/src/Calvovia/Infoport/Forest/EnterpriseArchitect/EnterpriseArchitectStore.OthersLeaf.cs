/*
 * Builds a factory that turns one repository row, a dictionary of dynamic column values, into a
 * RepoTreeLeafOthers under a given parent branch. The returned delegate copies a fixed set of
 * columns into a new dictionary, converting Notes to HTML, trimming Alias and defaulting Hidden.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Extensions;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        /// <summary>
        /// builds the leaf of the parent branch from the values of a repository item
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        private static Func<Dictionary<string, dynamic>, RepoTreeLeaf> CreateOthersLeaf<Key>(RepoTreeBranch parent)
        {
            // The parent is captured by the closure, so every leaf this delegate builds hangs
            // under the same branch.
            return source =>
            {
                // Add throws on a repeated key, so each key must appear once.
                var item = new Dictionary<string, object>();
                item.Add("ID", source.GetValueOrDefault("ID"));
                item.Add("Name", source.GetValueOrDefault("Name"));
                item.Add("Notes", ConvertorEaHtmlString.EaStringToHtmlString(source.GetValueOrDefault("Notes")));
                item.Add("Type", source.GetValueOrDefault("Type"));
                item.Add("Stereotype", source.GetValueOrDefault("Stereotype"));
                // Width is always set to an empty string, not read from the row.
                item.Add("Width", "");
                item.Add("Color", source.GetValueOrDefault("Color"));
                // For example, "alias=Foo;" becomes "Foo", and a null value stays null.
                item.Add("Alias", source.GetValueOrDefault("Alias")?.Replace("alias=", "")?.Replace(";", ""));
                item.Add("SupplierID", source.GetValueOrDefault("SupplierID"));
                item.Add("ClientID", source.GetValueOrDefault("ClientID"));
                item.Add("SupplierGuid", source.GetValueOrDefault("SupplierGuid"));
                item.Add("ClientGuid", source.GetValueOrDefault("ClientGuid"));
                item.Add("SupplierName", source.GetValueOrDefault("SupplierName"));
                item.Add("ClientName", source.GetValueOrDefault("ClientName"));
                // A null Hidden value is stored as 0.
                item.Add("Hidden", source.GetValueOrDefault("Hidden") ?? 0);
                item.Add("DiagLinkId", source.GetValueOrDefault("DiagLinkId"));
                return new RepoTreeLeafOthers(parent, item);

            };
        }
    }
}
