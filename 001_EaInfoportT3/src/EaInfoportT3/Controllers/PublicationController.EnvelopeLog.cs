/*
 * Serves a page that lists the change log of one envelope, after checking that the signed-in user
 * holds the envelope's log permission. The envelope's own permission flags are resolved first. The
 * sections on the envelope's path are then gathered, keeping those where the user has the
 * Structure permission. The envelope's change logs are handed to NewGetTableSetup together with
 * two callbacks, one that sorts by a named column and one that filters on a named column, and the
 * returned list is paged. Finally every section and envelope that appears in the logs gets its
 * permission resolved once and cached by ID for the view.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.Models.Publication;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Section = Calvovia.Models.Publication.Section;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        #region Envelope Log

        /// <summary>
        /// Returns NotFound for an unknown envelope id, and Unauthorized when no user is signed in
        /// or the user lacks the EnvelopeLog flag; otherwise it renders the paged, sorted and
        /// filtered log.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> EnvelopeLog(TableSetupData tableSetupData, int id)
        {
            // The envelope is looked up before the user, so an id that matches no envelope yields
            // NotFound whoever is calling.
            var envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null)
                return NotFound();

            var user = await _userManager.GetUserAsync(User);
            if (user == null)
                return Unauthorized();

            // Claim flags are converted to a permission bit set, and the log is shown only when
            // that set contains the EnvelopeLog bit.
            var envelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);
            if (!envelopePermission.HasFlag(PublicationEnvelopePermissionFlag.EnvelopeLog))
                return Unauthorized();

            // The Overview bit is cleared from the flags stored in the model, so with
            // EnvelopeLog|Overview the model holds only EnvelopeLog; every other bit passes
            // through unchanged.
            var envelopeLogViewModel = new PublicationEnvelopeViewModel
            {
                Envelope = envelope,
                Permission = envelopePermission & ~PublicationEnvelopePermissionFlag.Overview
            };

            // Path sections are visited in the order the manager returns them, and a section
            // without the Structure bit is simply left out of EnvelopePath rather than ending the
            // request.
            foreach (var item in await _publicationManager.GetEnvelopePathAsync(envelope))
            {
                var sectionPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, item);
                if (sectionPermission.HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    // The model keeps the section's full permission flags, not just the Structure
                    // bit that admitted it.
                    var section = new PublicationSectionViewModel
                    {
                        Section = item,
                        Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, item)
                    };

                    envelopeLogViewModel.EnvelopePath.Add(section);
                }
            }

            // changeLogs stays the unfiltered list; the sort and filter results go to a separate
            // variable, and the permission loop further down walks this full list.
            var changeLogs = await _publicationManager.GetPublicationChangeLogsForEnvelopeAsync(envelope, false);

            // This name matches the table name passed to NewGetTableSetup just below, so the two
            // strings must be kept identical.
            ViewData["TableSetupName"] = "Publication_EnvelopeLog";
            // The first callback sorts and the second filters; each receives the table setup, the
            // current list and the table name, and returns a new list rather than changing the one
            // it was given.
            var (tableSetup, publicationChangeLogs) = NewGetTableSetup(
                "Publication_EnvelopeLog",
                changeLogs,
                tableSetupData,
                (inTableSetup, inList, tableName) =>
                {
                    // Sorting.Name selects the column; a name not listed here leaves the list in
                    // its current order. Sorting.Type "ASC" sorts ascending and any other value
                    // sorts descending.
                    switch (inTableSetup.Sorting.Name)
                    {
                        case "ChangeTimestamp":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeTimestamp).ToList() : inList.OrderByDescending(x => x.ChangeTimestamp).ToList();
                            break;
                        case "ChangeUser.UserName":
                            // A null name is compared as an empty string, so with ascending order
                            // users without a name come first.
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeUser.UserName ?? "").ToList() : inList.OrderByDescending(x => x.ChangeUser.UserName ?? "").ToList();
                            break;
                        case "ChangeUser.FirstName":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeUser.FirstName ?? "").ToList() : inList.OrderByDescending(x => x.ChangeUser.FirstName ?? "").ToList();
                            break;
                        case "ChangeUser.SurName":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeUser.SurName ?? "").ToList() : inList.OrderByDescending(x => x.ChangeUser.SurName ?? "").ToList();
                            break;
                        case "Section.Name":
                            // The section column is reached through the log's envelope, so it
                            // sorts by the name of the section that owns each logged envelope.
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Envelope.Section.Name ?? "").ToList() : inList.OrderByDescending(x => x.Envelope.Section.Name ?? "").ToList();
                            break;
                        case "Envelope.Name":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.Envelope.Name ?? "").ToList() : inList.OrderByDescending(x => x.Envelope.Name ?? "").ToList();
                            break;
                        case "Status.Type":
                            // Rows sort by the localized text of the key "stat_pub_" plus the
                            // change type, so the order follows the labels shown in the current
                            // language, not the raw type codes.
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value).ToList() :
                                inList.OrderByDescending(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value).ToList();
                            break;
                        case "OldValue":
                            // The ?? binds tighter than ?:, so for "Status" changes the value
                            // sorts by its localized "perm_pub_" label, and for other changes the
                            // raw value sorts with null treated as empty.
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToList() :
                                inList.OrderByDescending(x => x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToList();
                            break;
                        case "NewValue":
                            inList = inTableSetup.Sorting.Type == "ASC" ? inList.OrderBy(x => x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToList() :
                                inList.OrderByDescending(x => x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToList();
                            break;
                    }
                    // Reached for every column name, including ones not matched above.
                    return inList;
                },
                (inTableSetup, inList, tableName) =>
                {
                    // Receives one column filter as a key/value pair: Key names the column,
                    // Value.Type picks the comparison (equals, contains, starts_with, ends_with)
                    // and Value.Value holds the text. An unmatched key or comparison type leaves
                    // the list unchanged.
                    if (inTableSetup.Key == "ChangeTimestamp")
                    {
                        // Every comparison below uppercases both sides, so matching ignores case,
                        // and a null filter text counts as empty; with empty text, contains,
                        // starts_with and ends_with keep every row, while equals keeps only rows
                        // whose compared text is empty.
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // The timestamp is formatted with the localized DateTimeFormat
                                // string before comparing, so the filter text must follow the same
                                // display format as the table; for example, contains "2023" would
                                // match any timestamp whose formatted text includes those digits.
                                inList = inList.Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => x.ChangeTimestamp.ToString(_sharedLocalizer["DateTimeFormat"].Value).ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "ChangeUser.UserName")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // A null user name is compared as an empty string, so under equals
                                // with empty filter text such users remain.
                                inList = inList.Where(x => (x.ChangeUser.UserName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ChangeUser.UserName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ChangeUser.UserName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ChangeUser.UserName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "ChangeUser.FirstName")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Same comparisons as the user name filter, applied to the first
                                // name with null treated as empty.
                                inList = inList.Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ChangeUser.FirstName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "ChangeUser.SurName")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Same comparisons as the user name filter, applied to the surname
                                // with null treated as empty.
                                inList = inList.Where(x => (x.ChangeUser.SurName ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ChangeUser.SurName ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ChangeUser.SurName ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ChangeUser.SurName ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "Section.Name")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Filters on the name of the section that owns each logged
                                // envelope, with null names treated as empty.
                                inList = inList.Where(x => (x.Envelope.Section.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.Envelope.Section.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.Envelope.Section.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.Envelope.Section.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "Envelope.Name")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Filters on the logged envelope's own name, with null names
                                // treated as empty.
                                inList = inList.Where(x => (x.Envelope.Name ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.Envelope.Name ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.Envelope.Name ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.Envelope.Name ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "Status.Type")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Filtering uses the localized "stat_pub_" label, so the user
                                // matches the translated type text shown in the table, not the
                                // stored type code.
                                inList = inList.Where(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value.ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value.ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value.ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => _sharedLocalizer[$"stat_pub_{x.ChangeType.Type}"].Value.ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "OldValue")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // For "Status" changes the localized "perm_pub_" label of the old
                                // value is compared; otherwise the raw old value, with null as
                                // empty. ToUpper applies to whichever branch is chosen.
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.OldValue}"].Value : x.OldValue ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    else if (inTableSetup.Key == "NewValue")
                    {
                        switch (inTableSetup.Value.Type)
                        {
                            case "equals":
                                // Mirrors the OldValue filter for the new value, so both columns
                                // match the same text that their sort order uses.
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToUpper().Equals((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "contains":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToUpper().Contains((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "starts_with":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToUpper().StartsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                            case "ends_with":
                                inList = inList.Where(x => (x.ChangeType.Type == "Status" ? _sharedLocalizer[$"perm_pub_{x.NewValue}"].Value : x.NewValue ?? "").ToUpper().EndsWith((inTableSetup.Value.Value ?? "").ToUpper())).ToList();
                                break;
                        }
                    }
                    // The filtered list is returned even when no key branch matched, so an unknown
                    // column filter has no effect.
                    return inList;
                });

            // Paging is applied to the sorted and filtered list using the page number and size
            // from the returned table setup. The model marks the log as not recursive and carries
            // no section model, since only one envelope is shown.
            var publicationLogViewModel = new PublicationEnvelopeLogViewModel
            {
                EnvelopeViewModel = envelopeLogViewModel,
                IsResursive = false,
                Logs = publicationChangeLogs.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize),
                SectionViewModel = null
            };

            // The full changeLogs list is walked, not the current page, so the lookup dictionaries
            // cover every section and envelope in the log, including rows that filtering or paging
            // hide.
            foreach (var item in changeLogs)
            {
                // The ContainsKey check adds each section ID once; for example, five logs under
                // the same section produce one entry and one permission lookup.
                if (!publicationLogViewModel.SectionInChangeLog.ContainsKey(item.Envelope.Section.ID))
                {
                    publicationLogViewModel.SectionInChangeLog.Add(item.Envelope.Section.ID, new PublicationSectionViewModel
                    {
                        Section = item.Envelope.Section,
                        Permission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, item.Envelope.Section)
                    });
                }

                // Envelopes are cached by their own ID in the same way, so the permission for each
                // distinct logged envelope is resolved once.
                if (!publicationLogViewModel.EnvelopeInChangeLog.ContainsKey(item.Envelope.ID))
                {
                    publicationLogViewModel.EnvelopeInChangeLog.Add(item.Envelope.ID, new PublicationEnvelopeViewModel
                    {
                        Envelope = item.Envelope,
                        Permission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, item.Envelope)
                    });
                }
            }

            // The view receives the envelope model, the paged logs and both permission
            // dictionaries together in one model.
            return View(publicationLogViewModel);
        }

        #endregion
    }
}
