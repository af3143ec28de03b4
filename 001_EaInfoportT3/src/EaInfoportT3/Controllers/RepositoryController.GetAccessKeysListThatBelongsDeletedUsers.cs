/*
 * Builds a paged, sortable and searchable table of the authorize keys that belong to deleted users
 * in the signed-in user's repository. The action resolves the caller and their repository, then
 * checks the "RequireRepositoryTreeRole" policy, and only then loads the keys, newest first. It
 * hands that list to NewGetTableSetup together with two delegates: one reorders the list by the
 * chosen column, the other narrows it for one search entry. The filtered result is paged into a
 * RepositoryAuthorizeKeyViewModel marked IsDeleted and rendered with the optional message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using EaInfoportT3.Models.Paging;
using EaInfoportT3.Models.ManageUserModels;
using Calvovia.AspNetCore.Identity;
using RepositoryManager = Calvovia.AspNetCore.Identity.RepositoryManager<Calvovia.AspNetCore.Identity.Repository, Calvovia.AspNetCore.Identity.ApplicationUser, Calvovia.AspNetCore.Identity.ApplicationGroup>;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Calvovia.AspNetCore.ModelViewModels;


namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// This function uses our "standard" Pagination for display and can be sorted on callback.
        /// </summary>
        public async Task<IActionResult> GetAccessKeysListThatBelongsDeletedUsers(TableSetupData tableSetupData,string message = "", string userId = "")
        {
            // The user is resolved from the request's claims principal; a null result means no
            // matching user record, so nothing below can be scoped to a repository.
            ApplicationUser applicationUser = await this._userManager.GetUserAsync(this.User);
            if (applicationUser == null)
            {
                // With no user name available the audit entry is recorded as "unidentified"; the
                // client address falls back to the local address when the remote one is null, and
                // the whole value may still be null.
                this._auditServiceHTTPStatusCode.LogUnauthorized("unidentified", this.HttpContext.Connection.RemoteIpAddress?.ToString() ?? this.HttpContext.Connection.LocalIpAddress?.ToString(), this.HttpContext.Request.Path);
                return this.Unauthorized();
            }
            // Every key shown later is scoped to this repository id, so a user whose repository no
            // longer resolves is stopped here before any data is read.
            Repository repository = await this._repositoryManager.FindByIdAsync(applicationUser.RepositoryId);
            if (repository == null)
            {
                // A known user without a repository gets the helper's forbidden result rather than
                // 401, which separates "not signed in" from "no repository".
                return ForbiddenViewMessageShowWithLog();
            }
            // Only callers who pass this policy reach the data; a failure skips the whole block
            // and falls through to the audit log and 401 at the end.
            if ((await this._authorizationService.AuthorizeAsync(base.User, "RequireRepositoryTreeRole")).Succeeded)
            {
                // The raw list starts in descending AuthorizeTimestamp order, so without a
                // matching sort column the table shows the most recent keys first.
                List<DetailAuthorizeKey> list = (from x in this._treeManager.GetAccessKeysListIDUsernameGuidNameofdiagramForDeletedUsers(applicationUser.RepositoryId)
                                                 orderby x.AuthorizeTimestamp descending
                                                 select x).ToList<DetailAuthorizeKey>();
                // The local name and the ViewData entry carry the same literal; if one is changed
                // without the other, the stored table setup and the name the view reads will
                // disagree.
                string tableName = "Repository_GetAccessKeysList";
                ViewData["TableSetupName"] = "Repository_GetAccessKeysList";
                // NewGetTableSetup returns a pair: Item1 carries the table settings, including
                // Paging, and Item2 the list after the delegates have run. Both are used when the
                // model is built below.
                var tableSetup = NewGetTableSetup<DetailAuthorizeKey>(tableName, list, tableSetupData, delegate (TableSetup inTableSetup, IList<DetailAuthorizeKey> inList, string tableName)
                {
                    // Sorting is chosen by column name. Sorting.Type "ASC" sorts ascending and any
                    // other value, null included, sorts descending. A name that matches none of
                    // the four columns leaves inList as it came in.
                    string name = inTableSetup.Sorting.Name;
                    if (!(name == "UserName"))
                    {
                        if (!(name == "ArtefactName"))
                        {
                            if (!(name == "Guid"))
                            {
                                // The timestamp is sorted on its own value rather than as text, so
                                // the order is chronological whatever display format is used.
                                if (name == "AuthorizeTimestamp")
                                {
                                    inList = ((inTableSetup.Sorting.Type == "ASC") ? (from x in inList
                                                                                      orderby x.AuthorizeTimestamp
                                                                                      select x).ToList<DetailAuthorizeKey>() : (from x in inList
                                                                                                                                orderby x.AuthorizeTimestamp descending
                                                                                                                                select x).ToList<DetailAuthorizeKey>());
                                }
                            }
                            else
                            {
                                // A null Guid is sorted as an empty string, so such rows come
                                // first when ascending and last when descending, and the
                                // comparison cannot throw.
                                inList = ((inTableSetup.Sorting.Type == "ASC") ? (from x in inList
                                                                                  orderby x.Guid ?? ""
                                                                                  select x).ToList<DetailAuthorizeKey>() : (from x in inList
                                                                                                                            orderby x.Guid ?? "" descending
                                                                                                                            select x).ToList<DetailAuthorizeKey>());
                            }
                        }
                        else
                        {
                            // ArtefactName follows the same null-as-empty rule as Guid, and
                            // UserName below does too, so the three text columns sort the same
                            // way.
                            inList = ((inTableSetup.Sorting.Type == "ASC") ? (from x in inList
                                                                              orderby x.ArtefactName ?? ""
                                                                              select x).ToList<DetailAuthorizeKey>() : (from x in inList
                                                                                                                        orderby x.ArtefactName ?? "" descending
                                                                                                                        select x).ToList<DetailAuthorizeKey>());
                        }
                    }
                    else
                    {
                        inList = ((inTableSetup.Sorting.Type == "ASC") ? (from x in inList
                                                                          orderby x.UserName ?? ""
                                                                          select x).ToList<DetailAuthorizeKey>() : (from x in inList
                                                                                                                    orderby x.UserName ?? "" descending
                                                                                                                    select x).ToList<DetailAuthorizeKey>());
                    }
                    // The delegate returns either a new sorted list or the untouched input
                    // reference when no column matched.
                    return inList;
                }, delegate (KeyValuePair<string, TableSearching> inTableSetup, IList<DetailAuthorizeKey> inList, string tableName)
                {
                    // Each call handles one search entry: the key names the column and Value holds
                    // the operator (Type) and the search text. An unknown column or operator
                    // leaves the list unchanged, so that entry filters nothing.
                    string key = inTableSetup.Key;
                    if (!(key == "UserName"))
                    {
                        if (!(key == "ArtefactName"))
                        {
                            if (!(key == "Guid"))
                            {
                                if (key == "AuthorizeTimestamp")
                                {
                                    // The timestamp is filtered on its formatted text, not its
                                    // value: it is rendered with the localized "DateTimeFormat"
                                    // pattern, and both sides are upper-cased so the match ignores
                                    // case. For example, "contains" with "10:" keeps every key
                                    // whose formatted time includes "10:".
                                    string type = inTableSetup.Value.Type;
                                    if (type == "equals")
                                    {
                                        // "equals" needs the whole formatted string to match, so
                                        // the search text has to follow the localized pattern
                                        // exactly.
                                        inList = (from x in inList
                                                  where x.AuthorizeTimestamp.ToString(this._sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                                  select x).ToList<DetailAuthorizeKey>();
                                    }
                                    else if (type == "contains")
                                    {
                                        // A null search value becomes "", and every string
                                        // contains, starts with and ends with "", so contains,
                                        // starts_with and ends_with with no text keep all rows.
                                        inList = (from x in inList
                                                  where x.AuthorizeTimestamp.ToString(this._sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                                  select x).ToList<DetailAuthorizeKey>();
                                    }
                                    else if (type == "starts_with")
                                    {
                                        inList = (from x in inList
                                                  where x.AuthorizeTimestamp.ToString(this._sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                                  select x).ToList<DetailAuthorizeKey>();
                                    }
                                    else if (type == "ends_with")
                                    {
                                        inList = (from x in inList
                                                  where x.AuthorizeTimestamp.ToString(this._sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                                  select x).ToList<DetailAuthorizeKey>();
                                    }
                                }
                            }
                            else
                            {
                                // The Guid is compared as plain text after null becomes "", so
                                // "equals" with an empty search keeps only rows whose Guid is null
                                // or empty.
                                string type2 = inTableSetup.Value.Type;
                                if (type2 == "equals")
                                {
                                    // Upper-casing both sides gives a case-insensitive match, so a
                                    // lower-case Guid typed by the user still matches an
                                    // upper-case stored one.
                                    inList = (from x in inList
                                              where (x.Guid ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                              select x).ToList<DetailAuthorizeKey>();
                                }
                                else if (type2 == "contains")
                                {
                                    inList = (from x in inList
                                              where (x.Guid ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                              select x).ToList<DetailAuthorizeKey>();
                                }
                                else if (type2 == "starts_with")
                                {
                                    inList = (from x in inList
                                              where (x.Guid ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                              select x).ToList<DetailAuthorizeKey>();
                                }
                                else if (type2 == "ends_with")
                                {
                                    inList = (from x in inList
                                              where (x.Guid ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                              select x).ToList<DetailAuthorizeKey>();
                                }
                            }
                        }
                        else
                        {
                            // ArtefactName uses the same four operators and the same
                            // null-as-empty, upper-cased comparison as the Guid branch.
                            string type3 = inTableSetup.Value.Type;
                            if (type3 == "equals")
                            {
                                inList = (from x in inList
                                          where (x.ArtefactName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                          select x).ToList<DetailAuthorizeKey>();
                            }
                            else if (type3 == "contains")
                            {
                                inList = (from x in inList
                                          where (x.ArtefactName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                          select x).ToList<DetailAuthorizeKey>();
                            }
                            else if (type3 == "starts_with")
                            {
                                inList = (from x in inList
                                          where (x.ArtefactName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                          select x).ToList<DetailAuthorizeKey>();
                            }
                            else if (type3 == "ends_with")
                            {
                                inList = (from x in inList
                                          where (x.ArtefactName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                          select x).ToList<DetailAuthorizeKey>();
                            }
                        }
                    }
                    else
                    {
                        // UserName follows the same rules. Because entries apply one at a time to
                        // the list returned by the previous one, several searches narrow the rows
                        // together, each row having to pass all of them.
                        string type4 = inTableSetup.Value.Type;
                        if (type4 == "equals")
                        {
                            inList = (from x in inList
                                      where (x.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())
                                      select x).ToList<DetailAuthorizeKey>();
                        }
                        else if (type4 == "contains")
                        {
                            inList = (from x in inList
                                      where (x.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())
                                      select x).ToList<DetailAuthorizeKey>();
                        }
                        else if (type4 == "starts_with")
                        {
                            inList = (from x in inList
                                      where (x.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                      select x).ToList<DetailAuthorizeKey>();
                        }
                        else if (type4 == "ends_with")
                        {
                            inList = (from x in inList
                                      where (x.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())
                                      select x).ToList<DetailAuthorizeKey>();
                        }
                    }
                    // The returned list becomes the input for the next search entry or the final
                    // Item2, so the return value must be the filtered list.
                    return inList;
                });

                // Paging runs last, on the sorted and filtered Item2, using the page number and
                // size kept in Item1.Paging, so page counts reflect the search and not the full
                // list.
                RepositoryAuthorizeKeyViewModel model = new RepositoryAuthorizeKeyViewModel
                {

                    DetailAuthorizeKeyList = tableSetup.Item2.ToPagedResult(tableSetup.Item1.Paging.PageNumber, tableSetup.Item1.Paging.PageSize),
                    ApplicationUser = string.IsNullOrEmpty(userId) ? applicationUser : this._userManager.FindByIdAsync(userId,repository).Result,
                    IsDeleted = true
                };

                // The message defaults to an empty string and reaches the view only through
                // ViewData, not through the model.
                ViewData["Message"] = message;
                return View(model);
            }
            // Reached only when the policy check fails. Unlike the earlier unauthorized path, the
            // caller is known here, so their user name is written to the audit log before the 401.
            this._auditServiceHTTPStatusCode.LogUnauthorized(applicationUser.UserName, this.HttpContext.Connection.RemoteIpAddress?.ToString() ?? this.HttpContext.Connection.LocalIpAddress?.ToString(), this.HttpContext.Request.Path);
            return this.Unauthorized();
        }
        
    }
}
