/*
 * Adds a Replies list to the discussion item. The list is empty after construction, and the
 * constructor only passes the document to the base.
 */
using EaInfoportT3.Models.Repository;
using System.Collections.Generic;

namespace EaInfoportT3.Controllers
{
    public class DiscussionItemViewModelWithReplies : DiscussionItemViewModel
    {
        public List<DiscussionItemViewModel> Replies = new List<DiscussionItemViewModel>();

        public DiscussionItemViewModelWithReplies(TDocument tdocument) : base(tdocument)
        {
        }
    }
}
