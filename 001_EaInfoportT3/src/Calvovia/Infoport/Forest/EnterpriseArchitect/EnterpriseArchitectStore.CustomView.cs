/*
 * Turns the rows of a named custom view into a flat list of tree leaves. Each row from
 * GetElementsFromCustomView is copied into a new dictionary with a fixed set of keys, then wrapped
 * in a RepoTreeLeafOthers.
 */
using System.Dynamic;
using Calvovia.EA;
using Calvovia.EA.Models;
using Calvovia.EA.Models.RepositoryNode;
using EA;
using File = System.IO.File;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
    {
        /// <summary>
        /// Rows are added in the order they are enumerated, and the list is empty when the view
        /// yields no rows.
        /// </summary>
        public List<RepoTreeLeaf> GetCustomView(string name)
        {
            var customViewList = new List<RepoTreeLeaf>();

            foreach (Dictionary<string, dynamic> item in GetElementsFromCustomView(name))
            {
                // Every leaf gets its own fresh, empty branch, so no two leaves share a parent.
                var parent = new RepoTreeBranch();

                // Absent keys become null; Width is always empty, Notes is converted to HTML, and
                // Alias "alias=Foo;" becomes "Foo". Hidden falls back to 0 when absent or null.
                var leafItem = new Dictionary<string, dynamic>
                {
                    { "ID", item.GetValueOrDefault("ID") },
                    { "Name", item.GetValueOrDefault("Name") },
                    { "Notes", ConvertorEaHtmlString.EaStringToHtmlString(item.GetValueOrDefault("Notes")) },
                    { "Type", item.GetValueOrDefault("Type") },
                    { "Stereotype", item.GetValueOrDefault("Stereotype") },
                    { "Width", "" },
                    { "Color", item.GetValueOrDefault("Color") },
                    { "Alias", item.GetValueOrDefault("Alias")?.Replace("alias=", "")?.Replace(";", "") },
                    { "SupplierID", item.GetValueOrDefault("SupplierID") },
                    { "ClientID", item.GetValueOrDefault("ClientID") },
                    { "SupplierGuid", item.GetValueOrDefault("SupplierGuid") },
                    { "ClientGuid", item.GetValueOrDefault("ClientGuid") },
                    { "SupplierName", item.GetValueOrDefault("SupplierName") },
                    { "ClientName", item.GetValueOrDefault("ClientName") },
                    { "Hidden", item.GetValueOrDefault("Hidden") ?? 0 },
                    { "DiagLinkId", item.GetValueOrDefault("DiagLinkId") }
                };

                customViewList.Add(new RepoTreeLeafOthers(parent, leafItem));
            }

            return customViewList;
        }
    }
}
