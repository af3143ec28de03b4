/*
 * Serves a GET page listing the change log of one publication section, optionally including its
 * child sections. The action checks the signed-in user and their permission flags on the section,
 * builds a trail of ancestor sections the user may see, and loads the log entries. It then passes
 * the entries to NewGetTableSetup with two callbacks, one that sorts by a named column and one
 * that filters by a column key and match kind. The filtered result is paged. Every section and
 * envelope named by the full log is looked up once with the user's permission and stored by ID for
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Calvovia.Models.Publication;
using Calvovia.AspNetCore.Publication;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Calvovia.AspNetCore.PublicationViewModels;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.EntityFrameworkCore;
using Calvovia.Models;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Resources;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Mvc.Localization;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {

        /// <summary>
        /// Handles a GET request for one section's log. The id parameter selects the section,
        /// tableSetupData carries the table's sorting, filter and paging input, and recursive
        /// chooses whether child sections' entries are included. It returns Unauthorized when no
        /// user is signed in or the SectionLog flag is missing, and NotFound when no section has
        /// that id.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SectionLog(TableSetupData tableSetupData, int id, bool recursive = false)
        {
            // The user is resolved before anything else because every later permission check needs
            // it. A null user means the request is not signed in, so the action stops with 401
            // before touching the section.
            var user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();
            // A missing section returns 404 before any permission work, so the permission
            // conversion below never receives a null section.
            Section section = await _publicationManager.FindSectionByIdAsync(id);
            if (section == null)
                return NotFound();

            // Converts the user's claims on this section into a flag set. Only the SectionLog bit
            // gates this page; any other bits the user holds are ignored for access.
            var sectionPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, section);
            if (!sectionPermission.HasFlag(PublicationSectionPermissionFlag.SectionLog))
                return Unauthorized();

            // The model's Permission is the user's flags with the SectionLog bit cleared. For
            // example, flags SectionLog|Structure become Structure alone. Sections and Envelopes
            // stay null here.
            var _model = new PublicationSectionViewModel()
            {
                Section = section,
                Permission = sectionPermission & ~PublicationSectionPermissionFlag.SectionLog,
                Sections = null,
                Envelopes = null,
            };
            // Walks the section's ancestors in the order GetParentPathAsync returns them and
            // checks the user's flags on each.
            var path = await _publicationManager.GetParentPathAsync(section);
            foreach (var pathSection in path)
            {
                PublicationSectionPermissionFlag permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, pathSection);
                // An ancestor joins SectionPath only if the user holds Structure on it. Ancestors
                // without it are skipped, not replaced, so the trail can have gaps.
                if (permission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    _model.SectionPath.Add(new PublicationSectionViewModel()
                    {
                        Section = pathSection,
                        Permission = permission,
                        Envelopes = null,
                        SectionPath = null,
                        Sections = null
                    });
                }
            }

            // Holds the unfiltered entries. Both the table setup below and the later section and
            // envelope lookups read from this same list.
            IList<PublicationChangeLog> publicationChangeLogs;
            // When recursive is true, entries for the section and its children are fetched;
            // otherwise only the section's own. Both calls pass false as their second argument.
            if (recursive)
            {
                publicationChangeLogs = await _publicationManager.GetPublicationChangeLogsForSectionAndChildsAsync(section, false);
            }
            else
            {
                publicationChangeLogs = await _publicationManager.GetPublicationChangeLogsForSectionAsync(section, false);
            }


            // The name stored in ViewData is the same string passed to NewGetTableSetup as the
            // table name; the two should be kept equal.
            ViewData["TableSetupName"] = "Publication_SectionLog";
            // NewGetTableSetup receives the table name, the full list, the request's setup data
            // and two callbacks. The first callback sorts and the second filters. Each receives a
            // setup object, the current list and the table name, and returns a new list. The
            // result is a tuple used below.
            var res = NewGetTableSetup("Publication_SectionLog", publicationChangeLogs, tableSetupData,
            (inTableSetup, inList, tableName) =>
            {
                // Sort callback. It switches on the column name. A name with no matching case
                // leaves the list in its current order. A Sorting.Type of exactly "ASC" sorts
                // ascending; any other value sorts descending.
                switch (inTableSetup.Sorting.Name)
                {
                    // Timestamps are compared as values, not as formatted text, so the order is
                    // chronological whatever the display format.
                    case "ChangeTimestamp":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.ChangeTimestamp).ToList()
                            : inList.OrderByDescending(x => x.ChangeTimestamp).ToList());
                        break;

                    // Null user names are compared as "", so those rows come first ascending and
                    // last descending. The same rule holds for the name columns below.
                    case "ChangeUser.UserName":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.ChangeUser.UserName ?? "").ToList()
                            : inList.OrderByDescending(x => x.ChangeUser.UserName ?? "").ToList());
                        break;

                    case "ChangeUser.FirstName":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.ChangeUser.FirstName ?? "").ToList()
                            : inList.OrderByDescending(x => x.ChangeUser.FirstName ?? "").ToList());
                        break;

                    case "ChangeUser.SurName":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.ChangeUser.SurName ?? "").ToList()
                            : inList.OrderByDescending(x => x.ChangeUser.SurName ?? "").ToList());
                        break;


                    // Sorts by the name of the envelope's section. In recursive mode the entries
                    // can belong to different child sections, so this column tells them apart.
                    case "Section.Name":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.Envelope.Section.Name ?? "").ToList()
                            : inList.OrderByDescending(x => x.Envelope.Section.Name ?? "").ToList());
                        break;

                    case "Envelope.Name":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => x.Envelope.Name ?? "").ToList()
                            : inList.OrderByDescending(x => x.Envelope.Name ?? "").ToList());
                        break;


                    // Sorts by the localized label found under "stat_pub_" plus the change type,
                    // not by the raw type. For example, type "Status" looks up "stat_pub_Status".
                    // The order therefore follows the current display language.
                    case "Status.Type":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value).ToList()
                            : inList.OrderByDescending(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value).ToList());
                        break;

                    // Entries whose change type is "Status" sort by the localized label under
                    // "perm_pub_" plus OldValue. All other entries sort by the raw OldValue. The
                    // trailing ?? covers the whole conditional, so a null from either branch sorts
                    // as "".
                    case "OldValue":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => ((x.ChangeType.Type == "Status") ?_sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue) ?? "").ToList()
                            : inList.OrderByDescending(x => (  (x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue) ?? "").ToList());
                        break;

                    // Same rule as OldValue, applied to NewValue.
                    case "NewValue":
                        inList = (inTableSetup.Sorting.Type == "ASC"
                            ? inList.OrderBy(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue) ?? "").ToList()
                            : inList.OrderByDescending(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue) ?? "").ToList());
                        break;
                }

                // The sorted list is returned to NewGetTableSetup; a new list is built for each
                // sort, never sorted in place.
                return inList;
            },
            (inTableSetup, inList, tableName) =>
            {
                // Filter callback. Key names the column, Value.Type gives the match kind and
                // Value.Value the search text. Both sides are upper-cased, so matching ignores
                // case. Null search text becomes "", so contains, starts_with and ends_with then
                // keep every row while equals keeps only empty fields. An unknown key or match
                // kind leaves the list unchanged.
                string key = inTableSetup.Key;
                switch (key)
                {
                    // The timestamp is first formatted with the localized "DateTimeFormat" string.
                    // The filter therefore matches the text as shown in the current culture, not
                    // the stored value. For example, starts_with keeps rows whose formatted text
                    // begins with the typed prefix.
                    case "ChangeTimestamp":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Null user names are treated as "", so they never throw here and match only
                    // an empty equals search. The same rule holds for the name columns below.
                    case "ChangeUser.UserName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => (x.ChangeUser.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => (x.ChangeUser.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    case "ChangeUser.FirstName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    case "ChangeUser.SurName":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => (x.ChangeUser.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => (x.ChangeUser.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.SurName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => (x.ChangeUser.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Filters on the envelope's section name, the same field the Section.Name sort
                    // uses.
                    case "Section.Name":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => (x.Envelope.Section.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => (x.Envelope.Section.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => (x.Envelope.Section.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => (x.Envelope.Section.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Filters on the envelope's own name; a null name counts as "".
                    case "Envelope.Name":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => (x.Envelope.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => (x.Envelope.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => (x.Envelope.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => (x.Envelope.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Compares the search text with the localized "stat_pub_" label, not the raw
                    // change type. A user searching in one language will not match labels of
                    // another.
                    case "Status.Type":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value.ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value.ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value.ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => _sharedLocalizer["stat_pub_" + x.ChangeType.Type].Value.ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Here ?? binds to OldValue alone. Status entries therefore use the localized
                    // "perm_pub_" label directly, and only non-Status nulls become "". The sort
                    // callback instead coalesces the result of the whole conditional.
                    case "OldValue":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.OldValue].Value : x.OldValue ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;

                    // Same rule as OldValue, applied to NewValue.
                    case "NewValue":
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "contains":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "starts_with":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;

                            case "ends_with":
                                inList = inList
                                    .Where(x => ((x.ChangeType.Type == "Status") ? _sharedLocalizer["perm_pub_" + x.NewValue].Value : x.NewValue ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper()))
                                    .ToList();
                                break;
                        }
                        break;
                }

                // Returns the filtered list, or the unchanged input when no case matched.
                return inList;
            });
            // Item1 is the resolved table setup holding the paging values; Item2 is the list after
            // NewGetTableSetup has applied the callbacks.
            var tableSetup = res.Item1;
            var searchedResult = res.Item2;


            // Pages the searched list using the page number and size from the resolved setup, not
            // from the raw request data.
            var rslt = searchedResult.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);
            // The view model combines the section model with its trail, the recursive flag and the
            // paged entries. EnvelopeViewModel is null because this log covers a section, not one
            // envelope.
            var publicationLogViewModel = new PublicationEnvelopeLogViewModel()
            {
                SectionViewModel = _model,
                IsResursive = recursive,
                Logs = rslt,
                EnvelopeViewModel = null,
            };

            // Iterates over the full unfiltered list, not the current page. The two dictionaries
            // therefore cover every entry, whatever filter or page is chosen. ContainsKey skips
            // duplicates, so each distinct section and envelope costs one permission lookup. For
            // example, ten entries across two envelopes in one section lead to one section lookup
            // and two envelope lookups.
            foreach (var log in publicationChangeLogs)
            {
                // Keyed by the ID of the envelope's section. In recursive mode this yields one
                // entry per child section that appears in the log.
                if (!publicationLogViewModel.SectionInChangeLog.ContainsKey(log.Envelope.Section.ID))
                {
                     // The permission stored here is the user's full flag set on that section,
                     // with no bit cleared, unlike the page's own model.
                     publicationLogViewModel.SectionInChangeLog.Add(log.Envelope.Section.ID, new PublicationSectionViewModel()
                        {
                            Section = log.Envelope.Section,
                            Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, log.Envelope.Section),
                            Envelopes = null,
                            Sections = null,
                            SectionPath = null,
                        });
                }

                // Envelopes are keyed by their own ID. Each envelope gets its permission from the
                // envelope-level conversion, not from its section.
                if (!publicationLogViewModel.EnvelopeInChangeLog.ContainsKey(log.Envelope.ID))
                {
                    publicationLogViewModel.EnvelopeInChangeLog.Add(log.Envelope.ID, new PublicationEnvelopeViewModel()
                    {
                        Envelope = log.Envelope,
                        Permission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, log.Envelope),
                        EnvelopeDetail = null,
                        RepositoryObject = null,
                        EnvelopePath = null,
                    });
                }
            }
            // Renders the action's default view with the combined view model.
            return View(publicationLogViewModel);
        }
    }
}
