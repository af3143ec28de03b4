/*
 * Carries a discussion listing and its permission flags to a view. Only CanRead starts true here,
 * and both lists and Enums stay null until they are assigned.
 */
using EaInfoportT3.Models.Infoport;
using System;
using System.Collections.Generic;

namespace EaInfoportT3.Controllers
{
    public class DiscussionViewModel
    {
        public List<Discussion> ItemsDiscussions;
        public List<DiscussionItemViewModel> Items;
        public string Guid;
        public string Status;
        public bool CanCreate;
        public bool CanRead = true;
        public bool CanUpdate;
        public bool CanDelete;
        public IDictionary<string, List<string>> Enums { get; set; }
    }
}
