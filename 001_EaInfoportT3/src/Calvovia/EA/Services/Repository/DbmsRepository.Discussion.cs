/*
 * Reads and writes element discussions and their replies as rows of a repository's document table,
 * choosing the database context by repository number. New discussions and replies go through
 * AddDocument. It stamps a new id, medium priority and pending status, then saves synchronously,
 * passing the request's user. Edits and deletes also save with that user and block until done.
 * Listings select rows by ElementId and ElementType, oldest first, while detail lookups match the
 * row's own DocId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Controllers;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Publication;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Calvovia.EA.Services.Repository
{
    /// <summary>
    /// Discussions of an element are t_document rows of element type "Post" whose ElementID is the
    /// element's GUID (as the store's recently discussed search reads them); their replies are rows
    /// of element type "Reply" whose ElementID is the discussion's DocID. Priority and status stand in Style as &lt;PRI&gt; and &lt;STATUS&gt;.
    /// </summary>
    public partial class DbmsRepository
    {
        private const string DiscussionElementType = "Post";
        /// <summary>
        /// Element type of reply rows; DiscussionDelete and GetNumberOfPosts find a discussion's
        /// replies by this value together with its DocId.
        /// </summary>
        private const string PostElementType = "Reply";

        /// <summary>
        /// Hands every dependency unchanged to the base constructor and adds no state.
        /// </summary>
        public DbmsRepository(ILogger<DbmsRepository> logger, RepositoryDbContextList repositoryDbContextList, InfoportDbContext infoportDbContext,
            IDbmsPublication dbmsPublication, IConfiguration configuration, IAuditServiceEADbChange auditService,
            InfoportEntArchDbService infoportEntArchDbService)
            : base(logger, repositoryDbContextList, infoportDbContext, dbmsPublication, configuration, auditService, infoportEntArchDbService)
        {
        }

        public IQueryable<TDocument> GetDiscussion(int repo, string guid)
        {
            // Matches DocId, the row's own id, not the ElementId that links it to an element or a
            // discussion.
            return _repositoryDbContextList[repo].TDocument.Where(d => d.DocId == guid);
        }

        public string DiscussionCreate(int repo, string elementGuid, string context, string writer, ControllerContext controllerContext)
        {
            // The new id is an upper-case GUID wrapped in braces. It is returned so the caller can
            // reach the discussion by DocId and attach replies to it.
            var docId = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            AddDocument(repo, docId, elementGuid, DiscussionElementType, context, writer, controllerContext);
            return docId;
        }

        public void DiscussionPostCreate(int repo, string discussionGuid, string context, string writer, ControllerContext controllerContext)
        {
            // The reply's ElementId is the discussion's DocId, which is how the post list, the
            // post count and the delete find it.
            AddDocument(repo, "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}", discussionGuid, PostElementType, context, writer, controllerContext);
        }

        public void DiscussionEdit(int repo, string discussionGuid, string discussionType, string priority, string status, string context,
            ControllerContext controllerContext)
        {
            var db = _repositoryDbContextList[repo];
            // Single throws if no row, or more than one row, has this DocId.
            var document = db.TDocument.Single(d => d.DocId == discussionGuid);
            document.DocType = discussionType;
            // Style is rewritten as a whole. For example, priority HIGH and status RS_PEND give a
            // PRI tag holding HIGH followed by a STATUS tag holding RS_PEND. DocName, Author and
            // DocDate keep their values.
            document.Style = "<PRI>" + priority + "</PRI><STATUS>" + status + "</STATUS>";
            document.Notes = context;
            // Wait blocks the request thread until the save finishes; a save error arrives wrapped
            // in an AggregateException.
            db.SaveChangesAsync(controllerContext.HttpContext.User).Wait();
        }

        /// <summary>
        /// Deletes the discussion or post with its posts.
        /// </summary>
        public void DiscussionDelete(int repo, string discussionGuid, ControllerContext controllerContext)
        {
            var db = _repositoryDbContextList[repo];
            // Removes the row with the given DocId and every Reply row whose ElementId is that id,
            // so a discussion and its replies go in one save.
            db.TDocument.RemoveRange(db.TDocument.Where(d => d.DocId == discussionGuid || (d.ElementId == discussionGuid && d.ElementType == PostElementType)));
            db.SaveChangesAsync(controllerContext.HttpContext.User).Wait();
        }

        public List<DiscussionItemViewModel> GetDiscussionsList(int repo, string elementGuid)
        {
            return Documents(repo, elementGuid, DiscussionElementType).Select(d => new DiscussionItemViewModel(d)).ToList();
        }

        public List<DiscussionItemViewModelWithReplies> GetNewDiscussionsList(int repo, string elementGuid)
        {
            return Documents(repo, elementGuid, DiscussionElementType).Select(d => new DiscussionItemViewModelWithReplies(d)).ToList();
        }

        public List<DiscussionItemViewModel> GetDiscussionsPostList(int repo, string discussionGuid)
        {
            return Documents(repo, discussionGuid, PostElementType).Select(d => new DiscussionItemViewModel(d)).ToList();
        }

        public int GetNumberOfPosts(int repo, string discussionGuid)
        {
            // Counted in the database without loading rows; only Reply rows pointing at this
            // discussion are counted.
            return _repositoryDbContextList[repo].TDocument.Count(d => d.ElementId == discussionGuid && d.ElementType == PostElementType);
        }

        public DiscussionItemViewModel GetEDiscDiscussionDetailData(int repo, string discussionGuid)
        {
            // The discussion and the post variant resolve through the same DocId lookup, because
            // discussions and replies share one table.
            return GetDiscussionDetailData(repo, discussionGuid);
        }

        public DiscussionItemViewModel GetEPostDiscussionDetailData(int repo, string postGuid)
        {
            return GetDiscussionDetailData(repo, postGuid);
        }

        public DiscussionItemViewModel GetDiscussionDetailData(int repo, string discussionGuid)
        {
            // SingleOrDefault gives null when no row has the id and throws when more than one
            // does.
            var document = GetDiscussion(repo, discussionGuid).SingleOrDefault();
            return document == null ? null : new DiscussionItemViewModel(document);
        }

        private List<TDocument> Documents(int repo, string elementId, string elementType)
        {
            // Ordered by DocDate, oldest first. AddDocument sets DocDate when the row is created
            // and DiscussionEdit leaves it unchanged, so listings follow creation order.
            return _repositoryDbContextList[repo].TDocument
                .Where(d => d.ElementId == elementId && d.ElementType == elementType)
                .OrderBy(d => d.DocDate)
                .ToList();
        }

        private void AddDocument(int repo, string docId, string elementId, string elementType, string context, string writer,
            ControllerContext controllerContext)
        {
            var db = _repositoryDbContextList[repo];
            // DocName repeats the element type. Each new row starts active, with medium priority
            // and pending status in Style, until DiscussionEdit rewrites it.
            db.TDocument.Add(new TDocument
            {
                DocId = docId,
                ElementId = elementId,
                ElementType = elementType,
                DocName = elementType,
                Notes = context,
                Author = writer,
                Style = "<PRI>MEDIUM</PRI><STATUS>RS_PEND</STATUS>",
                IsActive = 1,
                DocDate = DateTime.Now
            });
            db.SaveChangesAsync(controllerContext.HttpContext.User).Wait();
        }
    }
}
