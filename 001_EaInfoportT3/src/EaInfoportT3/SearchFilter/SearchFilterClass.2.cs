/*
 * Applies a repository's search permission setting to search result rows, each row being a
 * dictionary of column values. FilterItemsByPermissions loads the user's repository through a
 * memory cache. Depending on the setting, it returns the rows unchanged, blanks every Notes value,
 * or checks each row with TreeManager and then blanks the notes or removes the row if it is not
 * readable. DecorateItems copies each row's Notes value into a new ToolTip column. Both methods
 * change the given list in place and return that same list.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Extensions.ActiveDirectory.Core;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.AspNetCore.Model;
using System.Collections.Generic;
using System.Net.Http;
using System.Runtime;
using System.Threading.Tasks;
using System;
using EaInfoportT3.AspNetCore.Cache;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.SearchFilter
{
    public class SearchFilterClass
    {
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        private readonly MemoryCacheWrapper<Repository> _cachedDato;
        private readonly TreeManager _treeManager;

        public SearchFilterClass(RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
            MemoryCacheWrapper<Repository> cachedDato, TreeManager treeManager)
        {
            _repositoryManager = repositoryManager;
            _cachedDato = cachedDato;
            _treeManager = treeManager;
        }

        public async Task<IList<IDictionary<string, object>>> FilterItemsByPermissions(IList<IDictionary<string, object>> list, ApplicationUser user, bool decorateRequest)
        {
            // The repository is cached under "Repo" plus its id, for example Repo7, so later calls
            // can reuse it.
            var searchRepository = await _cachedDato.GetOrCreateAsync(() => _repositoryManager.FindByIdAsync(user.RepositoryId).AsTask(), "Repo" + user.RepositoryId);
            var filterSetting = (SearchWithPermission)searchRepository.SearchWithPermission;


            if (filterSetting == SearchWithPermission.NoFilterRowsAllowAllNotes)
            {
                //DO NOT FILTER ANYTHING
                return list;
            }

            // Row count and order stay the same; only the Notes entries are overwritten, or added
            // as null where a row has none.
            if (filterSetting == SearchWithPermission.NoFilterRowsAllowNoNotes)
            {
                //Only filter Note, everything else is visible
                for (var i = list.Count - 1; i >= 0; i--)
                    list[i]["Notes"] = null;
                return list;
            }


            // Goes backwards so RemoveAt does not shift rows that have not yet been visited.
            for (var i = list.Count - 1; i >= 0; i--)
            {
                bool result;
                try
                {
                    // Packages are checked by GUID; other artefacts by parent package id, name and
                    // type. A missing key, or a ParentPackageId that is not an int, throws, and
                    // the catch below handles it. .Result waits for the check to finish before the
                    // next row.
                    result = (Type)list[i]["EaObjectType"] == typeof(RepoTreeBranchPackage) ? _treeManager.IsArtefactReadable(user, list[i]["GUID"]?.ToString()).Result : _treeManager.IsArtefactReadable(user, (int)list[i]["ParentPackageId"], list[i]["Name"]?.ToString(), (Type)list[i]["EaObjectType"]).Result;
                }
                catch (Exception)
                {
                    //Treated as not readable when the check cannot be made
                    result = false;
                }

                if (!result)
                {
                    // With neither of these two settings, an unreadable row is kept unchanged.
                    if (filterSetting == SearchWithPermission.NoFilterRowsAllowFilterNotes)
                    {
                        //Only filter Note, the rest is visible
                        list[i]["Notes"] = null;
                    }
                    else if (filterSetting == SearchWithPermission.DoFilterRowsAllowNotes)
                    {
                        //Filter all on Rows and Column without check for Hiddennes on Package.
                        list.RemoveAt(i);
                    }

                }
            }

            return list;

        }

        public async Task<IList<IDictionary<string, object>>> DecorateItems(IList<IDictionary<string, object>> list)
        {
            //DO NOT FILTER ANYTHING
            for (var i = list.Count - 1; i >= 0; i--)
                try
                {
                    object resourceResult = null;
                    // A row without Notes gets a null ToolTip.
                    object name = list[i].TryGetValue("Notes", out resourceResult) ? resourceResult : null;
                    // Add throws if the row already has a ToolTip key; that exception is ignored,
                    // so the row keeps its existing tooltip.
                    list[i].Add("ToolTip", name);
                }
                catch (Exception)
                {
                    //ignore
                }

            return list;
        }

    }


}
