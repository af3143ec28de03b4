using System;
using System.Collections.Generic;
using System.Drawing;
using Calvovia.AspNetCore.NotificationModels;
using EaInfoportT3.Models.DynamicDetailDynamicItems;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// The model of the detail page (Repository/Detail): the node and its detail, the detail and
    /// property bundles the user sees, the diagram image's scale and offset, and what the user may
    /// do with the node.
    /// </summary>
    public class RepositoryViewModels
    {
        public RepoTreeNode Node { get; set; }
        public RepoDetail<string> Detail { get; set; }
        public List<List<DynamicItem>> RepoDetailBundle { get; set; }
        public List<KeyValuePair<string, Tuple<List<string>, List<List<DynamicItem>>>>> RepoPropertyBundle { get; set; }
        public Size Scale { get; set; }
        public Point Offset { get; set; }
        public Dictionary<string, List<string>> Enums { get; set; }
        public int RepositoryId { get; set; }
        public bool Editable { get; set; }
        public bool Deletable { get; set; }
        public bool Reviewable { get; set; }
        public bool PublicKeys { get; set; }
        public bool Owner { get; set; }
        public bool Baseline { get; set; }
        public bool IsNormalView { get; set; }
        public bool IsNormalViewExist { get; set; }
        public bool IsUserViewExist { get; set; }
        public int ViewId { get; set; }
        public int Type { get; set; }
        public GetUserKind LoginKind { get; set; }
        public bool IsDiagram { get; set; }
        public bool IsPackage { get; set; }
        public bool HasDefaultDiagram { get; set; }
        public NotificationInterval NotificationInterval { get; set; }
        public bool TreeRole { get; set; }
        public IDictionary<string, string> DynamicItems { get; set; }
        public int ArchiveCount { get; set; }
        public bool NotificationActive { get; set; }
    }
}
