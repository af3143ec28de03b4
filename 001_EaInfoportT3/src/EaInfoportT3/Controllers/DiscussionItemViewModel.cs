/*
 * Builds a view model for one discussion entry from a repository TDocument. The constructor copies
 * the document's fields one to one, then derives Priority and Status from the PRI and STATUS tag
 * values read out of the Style string. The four permission flags start true, and nothing here
 * changes them.
 */
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using System;
using System.Linq;

namespace EaInfoportT3.Controllers
{
    public class DiscussionItemViewModel
    {
        public string DocId { get; set; }
        
        public string DocName { get; set; }
        
        public string Notes { get; set; }
        
        public string Style { get; set; }
        
        public string ElementId { get; set; }
        
        public string ElementType { get; set; }
         public string StrContent { get; set; }
        
        public byte[] BinContent { get; set; }
        
        public string DocType { get; set; }
        
        public string Author { get; set; }
        
        public string Version { get; set; }
        
        public int? IsActive { get; set; }
        
        public int? Sequence { get; set; }
        
        public DateTime? DocDate { get; set; }
        
        public DiscussionPriority Priority { get; set; }
        
        public DiscussionStatus Status { get; set; }
        
        public int NumberOfPosts { get; set; }

        public bool CanCreate = true;
        public bool CanRead = true;
        public bool CanUpdate = true;
        public bool CanDelete = true;
        
        /// <summary>
        /// Constructor to create from a TDocument.
        /// </summary>
        public DiscussionItemViewModel(TDocument tdocument)
        {
            // tdocument is read without a null check, so a null argument throws a
            // NullReferenceException at this first access.
            DocId = tdocument.DocId;
            DocName = tdocument.DocName;
            Notes = tdocument.Notes;
            Style = tdocument.Style;
            ElementId = tdocument.ElementId;
            ElementType = tdocument.ElementType;
            StrContent = tdocument.StrContent;
            // This assigns the array reference, so the view model and the TDocument share the same
            // byte array.
            BinContent = tdocument.BinContent;
            DocType = tdocument.DocType;
            Author = tdocument.Author;
            Version = tdocument.Version;
            IsActive = tdocument.IsActive;
            Sequence = tdocument.Sequence;
            DocDate = tdocument.DocDate;
            // Matching is exact and case-sensitive, so "low", a missing PRI tag or any other text
            // all give None rather than failing.
            string pri = Style.GetXmlTagValue("PRI");
            // Example: "MEDIUM" fails the LOW test, matches the second test and gives Medium.
            // "HIGH" falls through both earlier tests to the last one.
            Priority = pri == "LOW"
                ? DiscussionPriority.Low
                : pri == "MEDIUM"
                    ? DiscussionPriority.Medium
                    : pri == "HIGH" ? DiscussionPriority.High : DiscussionPriority.None;
            // Only the codes RS_PEND and RS_CLSD are recognised; every other STATUS value,
            // including an absent one, maps to None.
            string statusStr = Style.GetXmlTagValue("STATUS");
            // Both tags come from the same Style string, so a single Style value carries the
            // priority and the status together.
            Status = statusStr == "RS_PEND"
                ? DiscussionStatus.RS_Pend
                : statusStr == "RS_CLSD" ? DiscussionStatus.RS_Clsd : DiscussionStatus.None;
        }

    }
}
