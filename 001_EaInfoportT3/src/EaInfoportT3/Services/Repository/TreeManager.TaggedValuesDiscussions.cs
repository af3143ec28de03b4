/*
 * Serves repository data for one numbered repository: document downloads, status lists, operation
 * parameters, element and connector status, display HTML for tagged values, and discussion threads
 * with their posts. Store calls resolve a store from _eaStoreFactory by repository number, and
 * discussion calls go to _repository. ConverTgvAsync loads every property type once, finds the
 * notes for each tag by its Name, and rewrites that tag's Type and Value in place according to the
 * notes' "Type=" prefix. The discussion methods set CanUpdate on each item by comparing its Author
 * with the user's name forms or the admin flag. GetDiscussionsListWithReplies reuses
 * GetDiscussionsPostList for each thread, so replies follow the same rule.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static System.Runtime.InteropServices.JavaScript.JSType;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Controllers;
using EaInfoportT3.Extensions;
using Microsoft.AspNetCore.Mvc;
using Npgsql;
using System.Web;
using static System.Net.Mime.MediaTypeNames;
using Calvovia.EA.Models.RepositoryNode;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
        // Document
        internal (byte[] Content, string? FileName) DownloadDocument(int repo, string guid)
        {
            var store = _eaStoreFactory.Resolve(repo);
            // The store's task is awaited synchronously through Result, so this blocks the calling
            // thread; the tuple gives the bytes and a file name that may be null.
            var res = store.DownloadDocument(guid);
            return res.Result;
        }

        // Status Enumeration

        public Dictionary<string, List<string>> GetEnums(int repo)
        {
            var store = _eaStoreFactory.Resolve(repo);
            // Blocks on Result; the status list is wrapped under the single key "Status".
            var result = store.LoadStatusTypeListAsync();
            var statusEnum = new Dictionary<string, List<string>>();
            statusEnum.Add("Status", result.Result.ToList<string>());
            return statusEnum;
        }

        // EaGetOperationParams
        public IQueryable<IDictionary<string, object>> GetOperationParams(int repo, string operationGuid)
        {
            var store = _eaStoreFactory.Resolve(repo);
            var result = store.LoadOperationParametersProp(operationGuid);
            return result;
        }

        // EaGetElementStatus
        public async Task<string> GetElementStatusAsync(int repo, string guid)
        {
            var store = _eaStoreFactory.Resolve(repo);
            // The returned string is the element's status as the store reports it, despite the
            // variable's name.
            var operationGuid = await store.GetElementStatusAsync(guid);
            return operationGuid;
        }

        // EaSetElementStatus
        public async Task<string> SetElementStatus(int repo, string elementGuid, string status, ControllerContext? controllerContext)
        {
            var store = _eaStoreFactory.Resolve(repo);
            // The controllerContext may be null and is passed to the store unchanged.
            var operationGuid = await store.UpdateElementStatusAsync(elementGuid, status, controllerContext);
            return operationGuid;
        }

        // EaSetConnectorHiddenStatus
        public void SetConnectorHiddenStatus(int repo, string diagramGuid, int diagLinkId, int connectorId, bool hidden, ControllerContext controllerContext)
        {
            var store = _eaStoreFactory.Resolve(repo);
            // Result blocks until the update finishes and its value is discarded; a fault in the
            // task is rethrown here wrapped in an AggregateException.
            _ = store.UpdateConnectorHiddenStatusAsync(diagramGuid, diagLinkId, connectorId, hidden, controllerContext).Result;
        }

        // EaConvTgv (EaGetTgv)
        public async Task ConverTgvAsync(int repo, IList<RepoTreeLeaf> res)
        {
            var store = _eaStoreFactory.Resolve(repo);
            var propertyTypes = await store.LoadAllPropertyTypesListAsync();
            // Property types with an empty or null Property are skipped; ToDictionary throws
            // ArgumentException if two types share the same Property.
            var propertyTypesLookup = propertyTypes
            .Where(pt => !string.IsNullOrEmpty(pt.Property))
            .ToDictionary(pt => pt.Property!, pt => pt);

            foreach (var tag in res)
            {
                string? name = tag.Properties["Name"]?.ToString();
                string? notes = null;

                // Notes from a matching property type take precedence over the tag's own Notes.
                if (name is not null && propertyTypesLookup.TryGetValue(name, out var propertyType))
                {
                    notes = propertyType.Notes?.Trim();
                }
                else
                {
                    notes = tag?.Properties["Notes"]?.ToString()?.Trim();
                }

                if (!string.IsNullOrEmpty(notes))
                {
                    // Dropping "<br>" in any case and CRLF leaves the notes as one line for the
                    // prefix checks and the key/value split below.
                    notes = notes!
                        .Replace("<br>", "", StringComparison.OrdinalIgnoreCase)
                        .Replace("\r\n", "");

                    // Branches are tested in order and the first matching prefix wins;
                    // "Type=DateTime" notes fall into the Date branch because they also start with
                    // "Type=Date".
                    if (notes.StartsWith("Type=CheckList"))
                    {
                        tag.Properties["Type"] = "CheckList";

                        // Reformat Notes value.
                        var jj = notes.IndexOf("Values=");
                        if (jj != -1)
                        {
                            var j = notes.Substring(jj).IndexOf(";");
                            if (j != -1)
                            {
                                notes = notes.Substring(0, jj + j);
                            }
                        }

                        var keyValueDict = notes.SplitToDictionary(';');

                        var valuesString = keyValueDict.TryGetValue("Values", out var v) ? v : null;
                        // With no Values entry the array is empty, so no checkbox is built and
                        // Value becomes an empty string.
                        var values = valuesString?.Split(',') ?? [];
                        // Value holds one comma-separated flag per value: with Values A,B,C and
                        // Value "1,0,1", A and C are checked.
                        string[] selected = tag.Properties["Value"]?.ToString().Split(',') ?? Array.Empty<string>();
                        
                        var sb = new StringBuilder();
                        for (int i = 0; i < values.Length; i++)
                        {
                            var valueName = HttpUtility.HtmlEncode(values[i]);
                            // If the number of flags differs from the number of values, every box
                            // is left unchecked.
                            bool isSelected = selected.Length == values.Length && selected[i] == "1";
                            string checkedAttribute = isSelected ? "checked" : "";

                            // Value names are HTML-encoded and each checkbox is disabled, so the
                            // result displays state only.
                            sb.Append("<div class='cshtmlFormContainer'>")
                              .Append("<div class='checkbox'>")
                              .Append($"<span style='color: black;'>{valueName}</span>")
                              .Append("<label>")
                              .Append($"<input type='checkbox' name='repos[]' {checkedAttribute} disabled='disabled'>")
                              .Append("<span class='fa'><i class='fas fa-check'></i></span>")
                              .Append("</label>")
                              .Append("</div></div>");
                        }

                        tag.Properties["Value"] = sb.ToString();
                    }
                    else if (notes.StartsWith("Type=Boolean"))
                    {
                        tag.Properties["Type"] = "Boolean";
                        // A null Value counts as "True" and is shown checked; any string other
                        // than "True" in any case is shown unchecked.
                        bool isChecked = (tag.Properties["Value"] ?? "True").ToString().Equals("True", StringComparison.OrdinalIgnoreCase);
                        string checkedAttribute = isChecked ? "checked" : "";
                        tag.Properties["Value"] = $"<div class='cshtmlFormContainer'><div class='checkbox'><label><input type='checkbox' name='repos[]' {checkedAttribute} disabled='disabled'><span class='fa'><i class='fas fa-check'></i></span></label></div></div>";
                    }
                    else if (notes.StartsWith("Type=DiagramRef"))
                    {
                        tag.Properties["Type"] = "DiagramRef";
                        // The Value is a ";"-separated list of key/value pairs, of which only "id"
                        // is used.
                        string vb = tag.Properties["Value"]?.ToString()?.Trim() ?? "";
                        var keyValueDict = vb.SplitToDictionary(';');

                        if (keyValueDict != null && keyValueDict.Count > 0 && keyValueDict.ContainsKey("id"))
                        {
                            // Convert.ToInt32 throws FormatException if the id is not numeric; if
                            // no diagram is found, Value keeps its original text.
                            var diag = await store.LoadDiagramItemAsync<int>(Convert.ToInt32(keyValueDict["id"]), null);

                            if (diag != null)
                            {
                                // Name and GUID are both HTML-encoded before being placed in the
                                // markup; the span carries the GUID in data-guid.
                                string href = HttpUtility.HtmlEncode(diag.Name);
                                string diagGuidAttr = HttpUtility.HtmlEncode(diag.Guid);
                                tag.Properties["Value"] = $"<div><span class=\"colored-href\" data-guid=\"{diagGuidAttr}\">{href}</span></div>";
                            }
                        }
                    }
                    else if (notes.StartsWith("<memo>"))
                    {
                        // Memo notes are shown as a DiagramRef, with the tag's Notes HTML-encoded
                        // into a div in Value, as the other DiagramRef values are.
                        tag.Properties["Type"] = "DiagramRef";
                        tag.Properties["Value"] = $"<div>{HttpUtility.HtmlEncode(tag.Properties["Notes"]?.ToString()).TextAreaToDiv()}</div>";
                    }
                    else if (notes.StartsWith("Type=RefGUID"))
                    {
                        // Type is left unchanged in this branch; only Value is rewritten.
                        string? diagramGuid = tag.Properties["Value"]?.ToString()?.Trim();

                        if (diagramGuid != null)
                        {
                            string? href = null;

                            // The GUID is tried as an element, then an operation, then an
                            // attribute, and the first name found is used; if none match, the link
                            // text is empty but the span still carries the GUID.
                            var diag = await store.LoadElementItemAsync<string>(diagramGuid, null);
                            if (diag == null)
                            {
                                var oper = await store.LoadOperationItemAsync<string>(diagramGuid, null);
                                if (oper == null)
                                {
                                    var attr = await store.LoadAttributeItemAsync<string>(diagramGuid, null);
                                    href = HttpUtility.HtmlEncode(attr?.Name ?? "");
                                }
                                else
                                    href = HttpUtility.HtmlEncode(oper?.Name ?? "");
                            }
                            else
                                href = HttpUtility.HtmlEncode(diag?.Name ?? "");
                        
                            string guidAttr = HttpUtility.HtmlEncode(diagramGuid);
                            tag.Properties["Value"] = $"<div><span class=\"colored-href\" data-guid=\"{guidAttr}\">{href}</span></div>";
                        }
                    }
                    else if (notes.StartsWith("Type=Time") && tag.Properties["Value"] == null)
                    {
                        tag.Properties["Value"] = "00:00:00";
                    }
                    else if (notes.StartsWith("Type=Date") || notes.StartsWith("Type=DateTime"))
                    {
                        if (tag.Properties["Value"] == null)
                        {
                            // Date and DateTime tags with no value get an empty string instead of
                            // null.
                            tag.Properties["Value"] = "";
                        }
                    }
                }
            }
        }

        // Discussion
        // Discussions (e-discuss extension)
        // EaGetNumberOfPosts
        // EaGetDiscussionsList
        public List<DiscussionItemViewModel> GetDiscussionsListWithNumberOfPosts(int repo, string elementGuid, ApplicationUser user, bool isAdmin)
        {
            // list with eDiscussions
            var discussionState = _repository.GetDiscussionsList(repo, elementGuid);
            // fill collecion with  number of posts for each discussion
            discussionState.ForEach(d => d.NumberOfPosts = _repository.GetNumberOfPosts(repo, d.DocId));
            // check if user can update discussion;
            discussionState.ForEach(d => d.CanUpdate =
                    d.Author.Equals(user.UserName)
                    || d.Author.Equals(user.FirstName + " " + user.SurName)
                    || d.Author.Equals(user.FirstName + " " + user.SurName + "(" + user.UserName + ")")
                    || d.Author.Contains("(" + user.UserName + ")")
                    || d.Author == user.UserName.Split(@"\").Last()
                    || isAdmin);
            // GetNumberOfPosts runs once per discussion. CanUpdate is true for admins or when
            // Author equals the user name, "First Sur", "First Sur(user)", contains "(user)", or
            // equals the part after the last backslash of the user name, so user name "CORP\jdoe"
            // matches author "jdoe".
            return discussionState;
        }

        // EaGetDiscussionsPostList 
        public List<DiscussionItemViewModel> GetDiscussionsPostList(int repo, string discussionGuid, ApplicationUser user, bool isAdmin)
        {
            // Posts use the same author rule as the discussion list.
            var discsussionPosts = _repository.GetDiscussionsPostList(repo, discussionGuid);
            //Check if user can update post
            discsussionPosts.ForEach(d => d.CanUpdate =
                d.Author.Equals(user.UserName)
                || d.Author.Equals(user.FirstName + " " + user.SurName)
                || d.Author.Equals(user.FirstName + " " + user.SurName + "(" + user.UserName + ")")
                || d.Author.Contains("(" + user.UserName + ")")
                || d.Author == user.UserName.Split(@"\").Last()
                || isAdmin);

            return discsussionPosts;
        }

        // New Design
        public List<DiscussionItemViewModelWithReplies> GetDiscussionsListWithReplies(int repo, string elementGuid, ApplicationUser user, bool isAdmin)
        {
            List<DiscussionItemViewModelWithReplies> threadList = _repository.GetNewDiscussionsList(repo, elementGuid);

            foreach (var thread in threadList)
            {
                // Each thread costs a separate post-list call, so replies get CanUpdate set with
                // the same user and admin flag.
                thread.Replies = GetDiscussionsPostList(repo, thread.DocId, user, isAdmin);
            }

            return threadList;
        }

        // EaGetDiscussionDetailData
        public DiscussionItemViewModel GetDiscussionDetailDataWithNumberOfPosts(int repo, string discussionGuid)
        {
            var result = _repository.GetEDiscDiscussionDetailData(repo, discussionGuid);
            // The post count is looked up with the DocId from the detail data, not with the
            // discussion GUID passed in.
            result.NumberOfPosts = _repository.GetNumberOfPosts(repo, result.DocId);
            return result;
        }

        public DiscussionItemViewModel GetDiscussionDetail(int repo, string discussionGuid)
        {
            // Unlike GetDiscussionDetailDataWithNumberOfPosts, this uses a different repository
            // query and leaves NumberOfPosts unset.
            var result = _repository.GetDiscussionDetailData(repo, discussionGuid);
            return result;
        }


        // EaGetPostDiscussionDetailData
        public DiscussionItemViewModel GetDiscussionPostDetailData(int repo, string postGuid)
        {
            // The post is looked up by its own GUID, and CanUpdate is not set here.
            var result = _repository.GetEPostDiscussionDetailData(repo, postGuid);
            return result;
        }

    }
}
