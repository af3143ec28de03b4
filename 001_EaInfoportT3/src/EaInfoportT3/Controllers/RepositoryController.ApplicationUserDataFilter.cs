/*
 * Narrows a list of application users to those matching one search criterion taken from a table's
 * filtering setup. The pair's key names the column to test, and its value supplies both the
 * comparison type and the search text. Text and flag columns are compared as upper-cased strings,
 * with nulls treated as empty. RepositoryPermissions is matched against repository names and
 * against localized role labels. The key is compared with distinct names, so at most one column
 * block runs per call, and an unknown key or comparison type returns the input list unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EntArch.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Enumeration;
using Microsoft.AspNetCore.Mvc.Localization;

namespace EaInfoportT3.Controllers
{
    [Authorize(Policy = "RequireRepositoryTreeRole")]
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Returns one of two things: the same list reference when no block or case applies, or a
        /// fresh list holding the kept users in their original order. The caller's list is never
        /// edited in place, because each filter reassigns the local parameter. To apply several
        /// column filters, a caller chains calls and feeds each result into the next. The localizer
        /// defaults to null and is read only in the RepositoryPermissions block.
        /// </summary>
        public static IList<ApplicationUser> ApplicationUserDataFilter(KeyValuePair<string, CshtmlTableSearching> InTableSetup, IList<ApplicationUser> InList, IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer = null)
        {
            #region applicationusercontentuserfilter

            // The key comparison is ordinal and case-sensitive. A key such as "username" matches
            // no block, so the list comes back unfiltered.
            if (InTableSetup.Key == "UserName")
            {
                // Every text comparison below upper-cases both sides using the current culture's
                // rules, which makes the match case-insensitive. A null search value or a null
                // field is replaced by an empty string first, so no comparison ever sees null.
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Example: a search for "admin" against UserName "Admin" compares "ADMIN"
                        // with "ADMIN", so the user is kept. An empty search text keeps only users
                        // whose name is null or empty.
                        InList = (from x in InList where (x.UserName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        // This is the exact complement of equals. With an empty search text it
                        // keeps every user that has a non-empty name.
                        InList = (from x in InList where !(x.UserName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        // Substring test. An empty search text matches every string, so all users
                        // are kept. Example: "ann" keeps "Joanna", because "JOANNA" contains
                        // "ANN".
                        InList = (from x in InList where (x.UserName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        // With an empty search text no user survives, because every string
                        // contains the empty string.
                        InList = (from x in InList where !(x.UserName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        // Prefix test. For example, "jo" keeps "John" and "Joanna" but not
                        // "MaryJo".
                        InList = (from x in InList where (x.UserName ?? String.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        // Suffix test. For example, "son" keeps "Johnson" but not "Sonja". An
                        // empty search text keeps everyone.
                        InList = (from x in InList where (x.UserName ?? String.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        // An unlisted comparison type leaves InList as it was instead of emptying
                        // it.
                        break;
                    }
                }
            }

            // The same six comparisons as the UserName block, applied to FirstName. A change to
            // the matching rules has to be repeated in every column block to keep the columns
            // consistent.
            if (InTableSetup.Key == "FirstName")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // A user with no first name is treated as having an empty one. Equals with
                        // an empty search therefore keeps exactly those users.
                        InList = (from x in InList where (x.FirstName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        InList = (from x in InList where !(x.FirstName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        InList = (from x in InList where (x.FirstName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        InList = (from x in InList where !(x.FirstName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        InList = (from x in InList where (x.FirstName ?? String.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        InList = (from x in InList where (x.FirstName ?? String.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            // Surname filtering, with the same null and case handling as the blocks above.
            if (InTableSetup.Key == "SurName")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Example: "o'neil" keeps "O'Neil", because punctuation passes through
                        // upper-casing unchanged.
                        InList = (from x in InList where (x.SurName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        InList = (from x in InList where !(x.SurName ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        InList = (from x in InList where (x.SurName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        InList = (from x in InList where !(x.SurName ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        InList = (from x in InList where (x.SurName ?? String.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        InList = (from x in InList where (x.SurName ?? String.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            // Email is matched as plain text, with no address parsing. For example, contains "@"
            // keeps every user whose stored email has one.
            if (InTableSetup.Key == "Email")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Equals compares the whole stored string after upper-casing. Leading or
                        // trailing spaces on either side therefore prevent a match.
                        InList = (from x in InList where (x.Email ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        InList = (from x in InList where !(x.Email ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        InList = (from x in InList where (x.Email ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        InList = (from x in InList where !(x.Email ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        InList = (from x in InList where (x.Email ?? String.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        InList = (from x in InList where (x.Email ?? String.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            // A null department counts as empty. So not_equals with any non-empty text also keeps
            // users without a department.
            if (InTableSetup.Key == "Department")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Department text is compared as stored, so two spellings of the same
                        // department count as different values.
                        InList = (from x in InList where (x.Department ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        InList = (from x in InList where !(x.Department ?? String.Empty).ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        InList = (from x in InList where (x.Department ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        InList = (from x in InList where !(x.Department ?? String.Empty).ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        InList = (from x in InList where (x.Department ?? String.Empty).ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        InList = (from x in InList where (x.Department ?? String.Empty).ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            // This field gets no null coalescing and is compared through its ToString text. For a
            // bool, that text is "True" or "False", upper-cased to TRUE or FALSE, so the search
            // text must spell the word out.
            if (InTableSetup.Key == "IsRepositoryAdministrator")
            {
                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Example: equals "true" keeps administrators, and equals "yes" keeps
                        // nobody, because only the literal text is compared.
                        InList = (from x in InList where x.IsRepositoryAdministrator.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        InList = (from x in InList where !x.IsRepositoryAdministrator.ToString().ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.contains:
                    {
                        // For a bool, partial matches work on that text. Contains "T" keeps only
                        // TRUE entries, while contains "E" keeps every user.
                        InList = (from x in InList where x.IsRepositoryAdministrator.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        InList = (from x in InList where !x.IsRepositoryAdministrator.ToString().ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.starts_with:
                    {
                        // Prefix test on the same text. For a bool, "f" keeps non-administrators
                        // and "t" keeps administrators.
                        InList = (from x in InList where x.IsRepositoryAdministrator.ToString().ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    case CshtmlTableFilteringType.ends_with:
                    {
                        InList = (from x in InList where x.IsRepositoryAdministrator.ToString().ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()) select x).ToList();

                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }

            // Here each user owns a collection of permission entries instead of a single value. A
            // user matches when any entry's Key.Name, or any localized role label listed under
            // that entry, satisfies the comparison.
            if (InTableSetup.Key == "RepositoryPermissions")
            {
                // Collects the kept users in input order. It replaces InList only inside a
                // recognised comparison case.
                IList<ApplicationUser> ApplicationUsers = new List<ApplicationUser>();

                switch (InTableSetup.Value.Type)
                {
                    case CshtmlTableFilteringType.equals:
                    {
                        // Positive comparison types start each user as excluded and include them
                        // on any single hit.
                        foreach (var x in InList)
                        {
                            bool Add = false;
                            // A user with no permission entries never sets Add. So the positive
                            // types drop such users and the negative types keep them.
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                // The repository-level name on the entry key is tested against the
                                // search text before the roles listed under it.
                                if (KV.Key.Name.ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = true;
                                }
                                // Each inner key's Name is used as a resource key into the roles
                                // localizer, and the translated text is what gets compared. Users
                                // are thus searched by the role label shown on screen, not the
                                // stored name. When no translation exists, the localizer returns
                                // the key name itself.
                                foreach (var L in KV.Value)
                                {
                                    // The localizer is indexed here without a null check. Callers
                                    // filtering this column must pass it whenever any user holds
                                    // role entries.
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = true;
                                    }
                                }
                            }

                            // The loops do not stop at the first hit. Later hits only set Add to
                            // the same value, so the outcome does not change. Example: searching
                            // "reader" for a user whose single role translates to "Reader"
                            // compares READER with READER, so the user is added.
                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        // The new list replaces the input for the return. Users appear in the
                        // order they had in InList.
                        InList = ApplicationUsers;
                        break;
                    }
                    case CshtmlTableFilteringType.not_equals:
                    {
                        foreach (var x in InList)
                        {
                            // Negative types invert the default: a user is kept unless any
                            // repository name or localized role label matches the search text.
                            bool Add = true;
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                if (KV.Key.Name.ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = false;
                                }
                                foreach (var L in KV.Value)
                                {
                                    // One matching role under any repository is enough to exclude
                                    // the user, even if every other entry differs.
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().Equals((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = false;
                                    }
                                }
                            }

                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        InList = ApplicationUsers;
                        break;
                    }
                    // With an empty search text, contains keeps every user that has at least one
                    // permission entry and drops users with none.
                    case CshtmlTableFilteringType.contains:
                    {
                        foreach (var x in InList)
                        {
                            bool Add = false;
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                if (KV.Key.Name.ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = true;
                                }
                                foreach (var L in KV.Value)
                                {
                                    // Example: "edit" keeps a user whose role translates to
                                    // "Editor", because "EDITOR" contains "EDIT".
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = true;
                                    }
                                }
                            }

                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        InList = ApplicationUsers;
                        break;
                    }
                    case CshtmlTableFilteringType.not_contains:
                    {
                        foreach (var x in InList)
                        {
                            // With an empty search text, not_contains drops every user that has at
                            // least one entry and keeps only those with none.
                            bool Add = true;
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                if (KV.Key.Name.ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = false;
                                }
                                foreach (var L in KV.Value)
                                {
                                    // Role labels come from the current localizer. The same data
                                    // can filter differently when the localizer returns text in
                                    // another language.
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().Contains((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = false;
                                    }
                                }
                            }

                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        InList = ApplicationUsers;
                        break;
                    }
                    // Prefix match on repository names or role labels. For example, "adm" keeps a
                    // user whose role label is "Administrator".
                    case CshtmlTableFilteringType.starts_with:
                    {
                        foreach (var x in InList)
                        {
                            bool Add = false;
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                if (KV.Key.Name.ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = true;
                                }
                                foreach (var L in KV.Value)
                                {
                                    // An empty search text makes StartsWith true for any entry, so
                                    // every user with a permission entry is kept.
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().StartsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = true;
                                    }
                                }
                            }

                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        InList = ApplicationUsers;
                        break;
                    }
                    // Suffix match, using the same any-hit rule as the other positive types.
                    case CshtmlTableFilteringType.ends_with:
                    {
                        foreach (var x in InList)
                        {
                            bool Add = false;
                            foreach (var KV in x.RepositoryPermissions)
                            {
                                if (KV.Key.Name.ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                {
                                    Add = true;
                                }
                                foreach (var L in KV.Value)
                                {
                                    // For example, "or" keeps a user with a role labelled
                                    // "Editor", but not one labelled "Reader".
                                    if (ApplicationRolesLocalizer[L.Key.Name].Value.ToUpper().EndsWith((InTableSetup.Value.Value ?? String.Empty).ToUpper()))
                                    {
                                        Add = true;
                                    }
                                }
                            }

                            if (Add)
                            {
                                ApplicationUsers.Add(x);
                            }
                        }

                        InList = ApplicationUsers;
                        break;
                    }
                    // An unrecognised type leaves the ApplicationUsers list empty and unused, and
                    // InList is returned as it came in.
                    default:
                    {
                        break;
                    }
                }
            }

            #endregion

            // Returns the last list assigned. That is the input itself when no block or case
            // matched, and otherwise a new list.
            return InList;
        }
    }
}
