/*
 * Maintains and resolves package access rights and manages glossaries for a repository chosen by
 * id, with EnterpriseArchitectStoreFactory resolving a separate store for each repository id.
 * ResetParentPackage clears default and entity read access on a package and on every package below
 * it. The descendants are found by walking parent ids in the package records. The glossary methods
 * pass create, update and delete through to that store, list types, or rewrite note text so that
 * known terms are wrapped in abbr tags. SolvePackageClaims grants everything to admin roles and
 * otherwise hands off to SolveClaims. GetPackageDefaultClaims and GetComplementPersonalClaimsAsync
 * turn stored access records into ModelClaimFlag values, using the shared ModelClaimStore,
 * GroupStore and CancellationToken.
 */
using System.Diagnostics;
using System.Collections.Concurrent;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Calvovia.AspNetCore.Identity;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using Calvovia.Models.Model;
using EaInfoportT3.AspNetCore.Cache;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Glossary;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace Calvovia.AspNetCore.Model
{    
    public partial class ModelManager
    {
        /// <summary>
        /// Works in order: the package's own read and baseline defaults (only when withParent),
        /// then the package's entity read grants (only when read), then the matching records of
        /// every descendant. Each store call's result is checked, and the first failure is returned
        /// at once, so changes already made stay in place. If no step runs, the initial Success is
        /// returned.
        /// </summary>
        public async Task<IdentityResult> ResetParentPackage(int repoId, string packageGuid, bool withParent, bool read, bool baseline, Action<Calvovia.Models.Audit.Audit> actionLog)
        {
            var result = IdentityResult.Success;

            if (withParent)
            {
                // On the package itself both defaults are cleared whenever withParent is set,
                // whatever the read and baseline flags are.
                result = await ModelClaimStore.ResetDefaultAccessForPackage(repoId, packageGuid, x =>
                {
                    x.DefaultReadAllowed = null;
                    x.DefaultBaselineAllowed = null;
                }, actionLog);

                if (!result.Succeeded) return result;
            }

            if (read)
            {
                result =
                    await ModelClaimStore.RemoveEntityReadAccessForPackage(repoId, packageGuid, actionLog,
                        CancellationToken);
                if (!result.Succeeded) return result;
            }

            // All default, user and group access records are loaded in full and then filtered
            // against the descendant set. This is done instead of querying each child package.
            var defaultlList = await ModelClaimStore.GetAllDefaultsAccess(CancellationToken);
            var userAccesses = await ModelClaimStore.GetAllUserAccesses(CancellationToken);
            var groupAccesses = await ModelClaimStore.GetAllGroupAccesses(CancellationToken);
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            var dbPackageDescendants = await eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken);
            // The set holds descendants only, not packageGuid itself. First inside
            // GetPackageDescendants throws if no record carries that guid.
            var childGuids = GetPackageDescendants(packageGuid, dbPackageDescendants);

            // Each default record on a descendant is reset separately. When read and baseline are
            // both false, the callback changes nothing, but the reset call is still made.
            foreach (var def in defaultlList)
            {
                if (childGuids.Contains(def.Package))
                {
                    result = await ModelClaimStore.ResetDefaultAccessForPackage(repoId, def.Package, x =>
                    {
                        if (read) x.DefaultReadAllowed = null;

                        if (baseline) x.DefaultBaselineAllowed = null;
                    }, actionLog);

                    if (!result.Succeeded) return result;
                }
            }

            // The descendant user and group grants are removed whatever the read flag is. A
            // package that has several user or group records gets one removal call per record, and
            // the group loop may hit a package that the user loop has already cleared.
            foreach (var user in userAccesses)
            {
                if (childGuids.Contains(user.Package))
                {
                    result =
                        await ModelClaimStore.RemoveEntityReadAccessForPackage(repoId, user.Package, actionLog,
                            CancellationToken);
                    if (!result.Succeeded) return result;
                }
            }

            foreach (var group in groupAccesses)
            {
                if (childGuids.Contains(group.Package))
                {
                    result =
                        await ModelClaimStore.RemoveEntityReadAccessForPackage(repoId, group.Package, actionLog,
                            CancellationToken);
                    if (!result.Succeeded) return result;
                }
            }

            return result;
        }

        /// <summary>
        /// Finds the record for guid, then collects every package below its PackageId. For example,
        /// with A(id 1), B(id 2, parent 1) and C(id 3, parent 2), asking for A returns {B, C}.
        /// </summary>
        private static HashSet<string> GetPackageDescendants(string guid, IList<EnterpriseArchitectStore.PackageRecord> records)
        {
            var root = records.First(t => t.PackageGuid == guid);
            return GetPackageChilds(records, root.PackageId);
        }

        /// <summary>
        /// Recursive depth-first walk over the flat record list, scanning all records at each
        /// level. It expects the parent links to form a tree. The HashSet drops duplicate guids.
        /// </summary>
        private static HashSet<string> GetPackageChilds(IList<EnterpriseArchitectStore.PackageRecord> records, int parentId)
        {
            // Each call builds its own set, and the caller merges the set with UnionWith.
            var childGuids = new HashSet<string>();

            var childs = records.Where(t => t.ParentId == parentId);
            foreach (var child in childs)
            {
                childGuids.Add(child.PackageGuid);
                childGuids.UnionWith(GetPackageChilds(records, child.PackageId));
            }
            return childGuids;
        }

        public async Task<IList<TGlossary>> GetAllGlossaries(int repoID)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            var glossaries = await eaStore.LoadGlossariesListAsync(CancellationToken);
            foreach (var glossary in glossaries)
            {
                // Meaning is converted in place on the loaded objects before they are returned, so
                // callers receive HTML rather than the stored format.
                glossary.meaning = glossary.meaning.EaStringToHtmlString();
            }

            return glossaries;
        }

        /// <summary>
        /// Blocks on the async glossary load. It first collects, for each glossary with at least
        /// one hit, the hits together with the raw meaning. It then rewrites notes so that every
        /// hit is wrapped in an abbr tag whose title is that meaning.
        /// </summary>
        public string AnalysisNotesByGlossaries(int repoID, string notes)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);
            var glossaries = eaStore.LoadGlossariesListAsync(CancellationToken).Result;

            IList<MatchMeaningCollection> list = new List<MatchMeaningCollection>();
            foreach (var glossary in glossaries)
            {
                // The term is escaped and matched case-insensitively between word boundaries. For
                // example, the term API gives (?i)\bAPI\b, which finds both "API" and "api" in
                // "API and api".
                var pattern = $@"(?i)\b{Regex.Escape(glossary.term ?? string.Empty)}\b";
                var matches = Regex.Matches(notes, pattern);

                if (!matches.IsNullOrEmpty())
                {
                    list.Add(new MatchMeaningCollection
                    {
                        MatchCollection = matches,
                        Meaning = glossary.meaning
                    });
                }
            }

            foreach (var sub in list)
            {
                // The meaning is HTML-encoded so that it can sit inside the single-quoted title
                // attribute.
                var title = System.Net.WebUtility.HtmlEncode(sub.Meaning ?? string.Empty);
                foreach (Match match in sub.MatchCollection)
                {
                    // Skips a match whose exact wrapped form with this title is already present in
                    // notes. This keeps a second hit of the same spelling from wrapping the text
                    // twice.
                    if (!notes.Contains("<abbr title='" + title + "'>" + match.Value + "</abbr>"))
                    {
                        // This replacement has no (?i) flag, so it is case-sensitive and changes
                        // every occurrence of that exact spelling. In "API and api", the match
                        // "API" wraps only "API"; the next match, "api", then wraps only "api".
                        notes = Regex.Replace(notes, $@"\b{Regex.Escape(match.Value)}\b", m => "<abbr title='" + title + "'>" + m.Value + "</abbr>");
                    }
                }
            }

            return notes;
        }

        public async Task<ManageGlossaryMV> GetGlossaryMVAsync(int repoID, int glossaryID)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            // Loads the single glossary without the cancellation token. The type list below comes
            // from a separate full load of all glossaries.
            var glossary = await eaStore.LoadGlossaryAsync(glossaryID);

            var types = await GetAllTypesOfGlossaries(repoID);

            return new ManageGlossaryMV
            {
                ID = glossary.GlossaryID,
                Type = glossary.type,
                Term = glossary.term,
                Meaning = glossary.meaning,
                Types = types
            };
        }

        /// <summary>
        /// Returns each non-blank type once, sorted with the default string comparer. An empty
        /// repository gives an empty list.
        /// </summary>
        public async Task<List<string>> GetAllTypesOfGlossaries(int repoID)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            var allGlossaries = await eaStore.LoadGlossariesListAsync(CancellationToken);
            return allGlossaries
                .Select(g => g.type)
                .Where(type => !string.IsNullOrWhiteSpace(type))
                .Distinct()
                .OrderBy(type => type)
                .ToList();
        }

        public async Task<IdentityResult> UpdateGlossary(int repoID, ManageGlossaryMV modelGlossary, ControllerContext controllerContext)
        {
            // A null model yields a failed result with no error descriptions. Otherwise the
            // store's result is returned unchanged.
            if (modelGlossary == null)
            {
                return IdentityResult.Failed();
            }

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            var result = await eaStore.UpdateGlossaryAsync(modelGlossary, controllerContext, CancellationToken);

            return result;
        }

        public async Task<IdentityResult> CreateGlossary(int repoID, ManageGlossaryMV modelGlossary, ControllerContext controllerContext)
        {
            // Same null guard as UpdateGlossary. Creation and its result are left entirely to the
            // store.
            if (modelGlossary == null)
            {
                return IdentityResult.Failed();
            }

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            var result = await eaStore.CreateGlossaryAsync(modelGlossary, controllerContext, CancellationToken);

            return result;
        }

        public async Task<IdentityResult> DeleteGlossary(int repoID, ManageGlossaryMV modelGlossary, ControllerContext controllerContext)
        {
            // Same null guard. The store decides what is deleted from the contents of the model.
            if (modelGlossary == null)
            {
                return IdentityResult.Failed();
            }

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoID);

            var result = await eaStore.DeleteGlossaryAsync(modelGlossary, controllerContext, CancellationToken);

            return result;
        }

        /// <summary>
        /// Lets members refuse work once Dispose has run, naming the runtime type in the exception.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes ModelClaimStore only on the first explicit dispose. _disposed is set even when
        /// disposing is false, so a later Dispose(true) will not release the store.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !_disposed)
            {
                ModelClaimStore.Dispose();
            }

            _disposed = true;
        }

        /// <summary>
        /// A user in the portal-admin or repository-admin role, or a group in the repository-admin
        /// role, gets All without any package lookup. Any other entity type gets None. Otherwise
        /// packageId is turned into a guid and passed to SolveClaims.
        /// </summary>
        public async Task<ModelClaimFlag> SolvePackageClaims<ApplicationEntity>(int repoId, ApplicationEntity entity,
            int packageId, string packageName, TreeManager TreeManager, bool doStructure, List<ModelClaimFlagPackage> trace = null)
            where ApplicationEntity : EaInfoportT3.Identity.IApplicationEntity<string>
        {
            _logger.LogInformation("SolvePackageClaims starting");
            Stopwatch stopWatch = Stopwatch.StartNew();

            if (entity is ApplicationUser user)
            {
                // Role names are passed in upper case, for example ADMINPORTAL, so they compare
                // against normalized role names.
                if (await UserManager.IsInRoleAsync(user, "AdminPortal".ToUpper()))
                {
                    // Hvis Bruger er i PortalAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
                else if (await UserManager.IsInRoleAsync(user, "AdminRepository".ToUpper()))
                {
                    // Hvis Bruger er i RepositoryAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
            }
            else if (entity is ApplicationGroup group)
            {
                if (await ((IGroupRoleStore<ApplicationGroup>)GroupStore).IsInRoleAsync(group, "AdminRepository".ToUpper(), CancellationToken))
                {
                    // Hvis Gruppen er i RepositoryAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
            }
            else
            {
                return ModelClaimFlag.None;
            }

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            // The package list is cached under a key that includes repoId, so each repository
            // has its own cached entry.
            var task = _cachedDatoPackageRecords.GetOrCreateAsync(() => eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken), "CanStructureNewNew_" + repoId);
            // Waits on the cached task. An unknown packageId leaves packageGuid null, and that
            // null is still passed to SolveClaims.
            var packageGuid = task.Result.Where(x => x.PackageId == packageId).Select(x => x.PackageGuid).FirstOrDefault();

            // doStructure is passed as the last argument, after the trace list.
            var result = SolveClaims(repoId, entity, packageGuid, packageName, null, trace,doStructure);

            _logger.LogInformation("SolvePackageClaims finished at {ms}", stopWatch.Elapsed.TotalMilliseconds);

            return result;
        }

        /// <summary>
        /// Unlike the id overload, this one sets package.Parent before any role check. The caller's
        /// package is therefore changed even when an admin short-circuit returns All.
        /// </summary>
        public async Task<ModelClaimFlag> SolvePackageClaims<ApplicationEntity>(int repoId, ApplicationEntity entity, RepoTreeBranchPackage package, TreeManager TreeManager, bool doStructure = true, List<ModelClaimFlagPackage> trace = null)
            where ApplicationEntity : EaInfoportT3.Identity.IApplicationEntity<string>
        {
            _logger.LogInformation("SolvePackageClaims starting");
            Stopwatch stopWatch = Stopwatch.StartNew();

            // package.Parent is set to the last node of the path. It is left unchanged when
            // PathNode returns null or an empty list.
            var pathNode = TreeManager.PathNode(repoId, package, "", false);
            var path = (IList<RepoTreeBranch>)pathNode;
            if (pathNode != null && pathNode.Count > 0)
            {
                package.Parent = path != null ? path.Last() : null;
            }

            if (entity is ApplicationUser user)
            {
                if (await UserManager.IsInRoleAsync(user, "AdminPortal".ToUpper()))
                {
                    // Hvis Bruger er i PortalAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
                else if (await UserManager.IsInRoleAsync(user, "AdminRepository".ToUpper()))
                {
                    // Hvis Bruger er i RepositoryAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
            }
            else if (entity is ApplicationGroup group)
            {
                if (await ((IGroupRoleStore<ApplicationGroup>)GroupStore).IsInRoleAsync(group, "AdminRepository".ToUpper(), CancellationToken))
                {
                    // Hvis Gruppen er i RepositoryAdmin rolle, giv alle access, ingen kontroller.
                    return ModelClaimFlag.All;
                }
            }
            else
            {
                return ModelClaimFlag.None;
            }

            // The package object itself is passed to SolveClaims, so no guid lookup or cache is
            // needed here.
            var result = SolveClaims(repoId, entity, package, null, trace, doStructure);

            _logger.LogInformation("SolvePackageClaims finished at {ms}", stopWatch.Elapsed.TotalMilliseconds);

            return result;
        }

        /// <summary>
        /// Returns a pair: the first value marks which permissions have an explicit default, and
        /// the second marks which of those are allowed. For example, read false, edit true and the
        /// rest null give (Read|Edit, Edit). No access record gives (None, None).
        /// </summary>
        protected (ModelClaimFlag, ModelClaimFlag) GetPackageDefaultClaims(int repoId, string packageGuid)
        {
            ModelClaimFlag flags = ModelClaimFlag.None;
            ModelClaimFlag value = ModelClaimFlag.None;

            var access = ModelClaimStore.GetPackageAccessAsync(repoId, packageGuid, CancellationToken).Result;

            if (access == null) return (flags, value);

            if (access.DefaultReadAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Read;
                if (access.DefaultReadAllowed.Value) value |= ModelClaimFlag.Read;
            }

            if (access.ApproveRequired.HasValue)
            {
                // ApproveRequired maps to Confirmed, so Confirmed in the second value means
                // approval is required.
                flags |= ModelClaimFlag.Confirmed;
                if (access.ApproveRequired.Value) value |= ModelClaimFlag.Confirmed;
            }

            if (access.DefaultEditAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Edit;
                if (access.DefaultEditAllowed.Value) value |= ModelClaimFlag.Edit;
            }

            if (access.DefaultPublicAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Public;
                if (access.DefaultPublicAllowed.Value) value |= ModelClaimFlag.Public;
            }

            if (access.DefaultReviewAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Review;
                if (access.DefaultReviewAllowed.Value) value |= ModelClaimFlag.Review;
            }

            if (access.DefaultBaselineAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Baseline;
                if (access.DefaultBaselineAllowed.Value) value |= ModelClaimFlag.Baseline;
            }

            return (flags, value);
        }

        /// <summary>
        /// Same mapping as the guid overload, looked up by package.Guid.
        /// </summary>
        protected (ModelClaimFlag, ModelClaimFlag) GetPackageDefaultClaims(int repoId, RepoTreeBranchPackage package)
        {
            ModelClaimFlag flags = ModelClaimFlag.None;
            ModelClaimFlag value = ModelClaimFlag.None;

            var access = ModelClaimStore.GetPackageAccessAsync(repoId, package.Guid, CancellationToken).Result;

            if (access == null) return (flags, value);

            if (access.DefaultReadAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Read;
                if (access.DefaultReadAllowed.Value) value |= ModelClaimFlag.Read;
            }

            if (access.ApproveRequired.HasValue)
            {
                flags |= ModelClaimFlag.Confirmed;
                if (access.ApproveRequired.Value) value |= ModelClaimFlag.Confirmed;
            }

            if (access.DefaultEditAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Edit;
                if (access.DefaultEditAllowed.Value) value |= ModelClaimFlag.Edit;
            }

            if (access.DefaultPublicAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Public;
                if (access.DefaultPublicAllowed.Value) value |= ModelClaimFlag.Public;
            }

            if (access.DefaultReviewAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Review;
                if (access.DefaultReviewAllowed.Value) value |= ModelClaimFlag.Review;
            }

            if (access.DefaultBaselineAllowed.HasValue)
            {
                flags |= ModelClaimFlag.Baseline;
                if (access.DefaultBaselineAllowed.Value) value |= ModelClaimFlag.Baseline;
            }

            return (flags, value);
        }

        /// <summary>
        /// Collects access ids for the package and maps each known id to its ModelClaimFlag. For a
        /// user, the user's own ids are merged with the ids of each group that GroupStore returns
        /// for that user. Ids that are not in the switch are ignored.
        /// </summary>
        protected virtual async Task<ModelClaimFlag> GetComplementPersonalClaimsAsync<ApplicationEntity>(int repoId,
            string packageGuid, ApplicationEntity entity)
        {
            IList<int> eaIdsPackages;

            if (entity is ApplicationUser user)
            {
                var userAccesses =
                    ModelClaimStore.GetAccessIdsInPackageByUserAsync(repoId, packageGuid, user, CancellationToken)
                        .Result.ToList();

                var groups = GroupStore.GetGroupsInUserByHisRepoIdAsync(user, false, CancellationToken).Result;

                var groupAccesses = new List<int>();
                foreach (var group in groups)
                    groupAccesses.AddRange(ModelClaimStore
                        .GetAccessIdsInPackageByGroupAsync(repoId, packageGuid, group, CancellationToken).Result);

                // Union and Distinct remove repeated ids, for example [Read, Edit] and [Read]
                // become [Read, Edit]. ORing the flags would give the same result with repeats.
                eaIdsPackages = groupAccesses.Distinct()
                    .Union(userAccesses.Distinct())
                    .Distinct()
                    .ToList();
            }
            else if (entity is ApplicationGroup group)
            {
                // A group is looked up under its own RepositoryId, not the repoId argument.
                eaIdsPackages = await
                    ModelClaimStore.GetAccessIdsInPackageByGroupAsync(group.RepositoryId, packageGuid, group,
                        CancellationToken);
            }
            else
            {
                return ModelClaimFlag.None;
            }

            ModelClaimFlag flags = ModelClaimFlag.None;

            // Flags only accumulate, so grants from the user and from any group add up, and none
            // of them can remove another. Ids Read and Edit give Read|Edit.
            foreach (var v in eaIdsPackages)
            {
                switch (v)
                {
                    case (int)AccessFlags.Read:
                        flags |= ModelClaimFlag.Read;
                        break;

                    case (int)AccessFlags.Edit:
                        flags |= ModelClaimFlag.Edit;
                        break;

                    case (int)AccessFlags.Public:
                        flags |= ModelClaimFlag.Public;
                        break;

                    case (int)AccessFlags.Review:
                        flags |= ModelClaimFlag.Review;
                        break;

                    case (int)AccessFlags.Owner:
                        flags |= ModelClaimFlag.Owner;
                        break;

                    case (int)AccessFlags.Approver:
                        flags |= ModelClaimFlag.Approver;
                        break;

                    case (int)AccessFlags.Delete:
                        flags |= ModelClaimFlag.Delete;
                        break;
                }
            }

            return flags;
        }

        /// <summary>
        /// Same resolution as the guid overload, keyed by package.Guid.
        /// </summary>
        protected virtual async Task<ModelClaimFlag> GetComplementPersonalClaimsAsync<ApplicationEntity>(int repoId,
            RepoTreeBranchPackage package, ApplicationEntity entity)
        {
            IList<int> eaIdsPackages;

            if (entity is ApplicationUser user)
            {
                var userAccesses = ModelClaimStore
                    .GetAccessIdsInPackageByUserAsync(repoId, package.Guid, user, CancellationToken)
                    .Result.ToList();

                var groups = GroupStore.GetGroupsInUserByHisRepoIdAsync(user, false, CancellationToken).Result;

                var groupAccesses = new List<int>();
                foreach (var group in groups)
                    groupAccesses.AddRange(ModelClaimStore
                        .GetAccessIdsInPackageByGroupAsync(repoId, package.Guid, group, CancellationToken).Result);

                eaIdsPackages = groupAccesses.Distinct()
                    .Union(userAccesses.Distinct())
                    .Distinct()
                    .ToList();
            }
            else if (entity is ApplicationGroup group)
            {
                // As in the guid overload, the group's own RepositoryId is used for the lookup.
                eaIdsPackages = await
                    ModelClaimStore.GetAccessIdsInPackageByGroupAsync(group.RepositoryId, package.Guid, group,
                        CancellationToken);
            }
            else
            {
                return ModelClaimFlag.None;
            }

            ModelClaimFlag flags = ModelClaimFlag.None;

            // Unrecognised ids fall through the switch and add no flag.
            foreach (var v in eaIdsPackages)
            {
                switch (v)
                {
                    case (int)AccessFlags.Read:
                        flags |= ModelClaimFlag.Read;
                        break;

                    case (int)AccessFlags.Edit:
                        flags |= ModelClaimFlag.Edit;
                        break;

                    case (int)AccessFlags.Public:
                        flags |= ModelClaimFlag.Public;
                        break;

                    case (int)AccessFlags.Review:
                        flags |= ModelClaimFlag.Review;
                        break;

                    case (int)AccessFlags.Owner:
                        flags |= ModelClaimFlag.Owner;
                        break;

                    case (int)AccessFlags.Approver:
                        flags |= ModelClaimFlag.Approver;
                        break;

                    case (int)AccessFlags.Delete:
                        flags |= ModelClaimFlag.Delete;
                        break;
                }
            }

            return flags;
        }
    }
}
