/*
 * Turns raw visit records into display rows for one repository. Each visited element's tree branch
 * is resolved to get its name and icon, and the timestamp is split into separate date and time
 * strings.
 */
using System.Collections.Generic;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Repository;

namespace Calvovia.VisitedDetailManage
{
    public class VisitedDetailModel
    {
        public string Guid { get; set; }

        public string Date { get; set; }

        public string Time { get; set; }

        public string Icon { get; set; }

        public string Name { get; set; }
    }

    public static class HistoryExtensions
    {
        public static IList<VisitedDetailModel> ConvertToModel(this IList<VisitedDetail> details, int repoId, InfoportManager infoportManager, TreeManager treeManager)
        {
            var res = new List<VisitedDetailModel>();
            // Caches branches by Guid, so repeated visits to the same element reach the tree
            // manager once. Guids that resolve to no branch are not cached and are looked up again
            // each time they appear.
            var dictionary = new Dictionary<string, Calvovia.EA.Models.RepositoryNode.RepoTreeBranch>();
            foreach (var detail in details)
            {
                dictionary.TryGetValue(detail.Guid, out var treeBranch);
                if (treeBranch == null)
                {
                    treeBranch = treeManager.GetDetail<string>(repoId, detail.Guid, DetailProperty.Basic, false, false, false);
                    // Visits whose element no longer resolves in the tree are dropped. The output
                    // can therefore be shorter than the input, but it keeps the input order.
                    if (treeBranch == null)
                        continue;
                    dictionary.Add(detail.Guid, treeBranch);
                }
                if (treeBranch != null)
                    res.Add(new VisitedDetailModel()
                    {
                        Date = detail.VisitTimestamp.Date.ToString("dd/MM/yyyy"),
                        Guid = detail.Guid,
                        Time = detail.VisitTimestamp.TimeOfDay.ToString(@"hh\:mm"),
                        Icon = infoportManager.GetIcon(treeBranch),
                        Name = treeBranch.Name
                    });
            }

            return res;
        }
    }
}
