using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.NotificationModels;
using Calvovia.EA.Models.RepositoryNode;

namespace EaInfoportT3.Models.NotificationModels
{
    /// <summary>
    /// One subscribed diagram with its image and path, for changing the interval of its subscription.
    /// </summary>
    public class NotificationSubscribeDiagramItemMV
    {
        public string ImgPath { get; set; }
        public RepoTreeBranch RepoTreeBranch { get; set; }
        public NotificationSubscribe NotificationSubscribe { get; set; }
        public ApplicationUser User { get; set; }
        public List<RepoTreeBranch> Path { get; set; }
        public string BackPath { get; set; }
    }
}
