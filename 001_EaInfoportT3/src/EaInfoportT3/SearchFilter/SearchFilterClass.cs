using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.AspNetCore.Cache;
using EaInfoportT3.Services.Repository;

namespace EaInfoportT3.SearchFilter;

/// <summary>
/// Applies a repository's search-permission mode to result rows, editing the given list in place.
/// </summary>
public class SearchFilterClass
{
    private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
    private readonly MemoryCacheWrapper<Repository> _cachedDato;
    private readonly TreeManager _treeManager;

    public SearchFilterClass(
        RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager,
        MemoryCacheWrapper<Repository> cachedDato,
        TreeManager treeManager)
    {
        _repositoryManager = repositoryManager;
        _cachedDato = cachedDato;
        _treeManager = treeManager;
    }

    /// <summary>
    /// Rows are dictionaries keyed by column name; the same list instance is returned, trimmed or
    /// with Notes cleared.
    /// </summary>
    public async Task<IList<IDictionary<string, object>>> FilterItemsByPermissions(
        IList<IDictionary<string, object>> list,
        ApplicationUser user, bool decorateRequest)
    {
        // The repository is cached under "Repo" plus its id, e.g. "Repo3", so lookups after the
        // first skip the manager.
        Repository repo = await _cachedDato.GetOrCreateAsync(() =>
            _repositoryManager.FindByIdAsync(user.RepositoryId).AsTask(), "Repo" + user.RepositoryId);

        // This is the case if all items are allowed to be returned and there is no reason to filter items
        Calvovia.AspNetCore.Model.SearchWithPermission permission =
            (Calvovia.AspNetCore.Model.SearchWithPermission)repo.SearchWithPermission;

        if (permission == Calvovia.AspNetCore.Model.SearchWithPermission.NoFilterRowsAllowAllNotes)
        {
            return list;
        }

        // Remove all notes regardless if items are filtered, as they were not allowed 
        if (permission == Calvovia.AspNetCore.Model.SearchWithPermission.NoFilterRowsForbidNotes)
        {
            // Every Notes entry is set to null, which adds the key to rows that lacked it.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                list[i]["Notes"] = null;
            }

            return list;
        }

        // Walks backwards so RemoveAt(i) never shifts a row that is still to be visited.
        for (int i = list.Count - 1; i >= 0; i--)
        {
            bool permissionToElements;

            try
            {
                switch ((Type)list[i]["EaObjectType"])
                {
                    case var type when type == typeof(RepoTreeBranchPackage):
                        // Packages are checked by their GUID
                        permissionToElements =
                            await _treeManager.IsArtefactReadable(user, list[i]["GUID"]?.ToString());
                        break;
                    default:
                        // ParentPackageId must be a boxed int; any other numeric type fails the
                        // cast and the row counts as unreadable.
                        permissionToElements =
                            await _treeManager.IsArtefactReadable(user, (int)list[i]["ParentPackageId"],
                                list[i]["Name"]?.ToString(), (Type)list[i]["EaObjectType"]);
                        break;
                }
            }
            catch (Exception)
            {
                // Items whose read rights cannot be determined are treated as not readable
                permissionToElements = false;
            }

            // Readable rows are left exactly as they came in.
            if (permissionToElements)
            {
                continue;
            }

            try
            {
                // When we reach here we must filter the data, either by replacing notes with nothing, or removing the row
                switch (permission)
                {
                    case Calvovia.AspNetCore.Model.SearchWithPermission.NoFilterRowsAllowFilterNotes:
                        // This case requests to remove notes where user has no permission to data, but return all rows
                        list[i]["Notes"] = null;
                        break;
                    case Calvovia.AspNetCore.Model.SearchWithPermission.DoFilterRowsAllowNotes:
                        // This case requests to remove data (rows) where user has no permission to data, but wish
                        // to maintain a list as general information.
                        list.RemoveAt(i);
                        break;
                    default:
                        // Any other option - do nothing
                        break;
                }
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        return list;
    }

    /// <summary>
    /// Copies each row's Notes into ToolTip, or null when the row has no Notes key.
    /// </summary>
    public async Task<IList<IDictionary<string, object>>> DecorateItems(IList<IDictionary<string, object>> list)
    {
        for (int i = list.Count - 1; i >= 0; i--)
        {
            try
            {
                object toolTip = list[i].TryGetValue("Notes", out object notes) ? notes : null;
                // Add throws if ToolTip already exists; the catch keeps the existing value.
                list[i].Add("ToolTip", toolTip);
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        return list;
    }
}
