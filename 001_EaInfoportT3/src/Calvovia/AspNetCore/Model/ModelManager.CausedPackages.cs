/*
 * Decides whether packages below a selected Enterprise Architect package carry access settings of
 * their own, by matching user, group and default-read entries from the claim store against a
 * package tree loaded from the repository's store. IsChild walks ParentId links upward through
 * that tree, and every query here uses it to keep only strict descendants of the selected package.
 * The GetCaused methods turn those descendants into package-keyed dictionaries, and the
 * CanStructureNewNew overloads compare them with the default-read dictionary to give a yes/no
 * answer, sharing one cached package tree per repository.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Infoport;
using Microsoft.Extensions.Logging;

namespace  Calvovia.AspNetCore.Model 
{
    public partial class ModelManager 
    {
        /// <summary>
        /// Returns the guids of packages strictly below selectedGuid on which the user holds an
        /// access of the given kind; the package tree is loaded without the cache on each call.
        /// </summary>
        private async Task<IEnumerable<string>> GetAffectedPackagesByUser(int repoId, string selectedGuid, ApplicationUser user, string packageAccess)
        {
            var userAccesses = await ModelClaimStore.GetUserPackageAccesses(repoId, user, packageAccess, CancellationToken);

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            var packageSkeleton = await eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken);

            return userAccesses.Where(ua => IsChild(selectedGuid, ua.Package, packageSkeleton)).Select(ua => ua.Package);
        }

        /// <summary>
        /// True only when selectedGuid is a proper ancestor of inspectedGuid: the walk starts at
        /// the inspected record and follows ParentId to the record with that PackageId, stopping on
        /// the selected guid or when no record is found. For a chain C→B→A with A selected, C and B
        /// give true, while A itself and any guid absent from packageSkeleton give false.
        /// </summary>
        private static bool IsChild(string selectedGuid, string inspectedGuid,
            IList<EnterpriseArchitectStore.PackageRecord> packageSkeleton)
        {
            // A package is not counted as its own child.
            if (inspectedGuid == selectedGuid)
                return false;

            var inspectedPackage = packageSkeleton.FirstOrDefault(p => p.PackageGuid == inspectedGuid);

            while (inspectedPackage != null)
            {
                if (inspectedPackage.PackageGuid == selectedGuid)
                {
                    break;
                }
                inspectedPackage = packageSkeleton.FirstOrDefault(p => p.PackageId == inspectedPackage.ParentId);
            }

            // Null here means the walk passed the top of the tree without meeting the selected
            // package.
            return inspectedPackage != null;
        }

        /// <summary>
        /// Gets all packages that have a default read value (Allow or Deny)
        /// </summary>
        public async Task<IDictionary<string, bool>> GetCausedDefaultInPackages(int repoId, string selectedGuid, IList<EnterpriseArchitectStore.PackageRecord> packageSkeleton)
        {
            var packageDefaults = await ModelClaimStore.GetAllRepositoryDefaultsAccess(repoId, CancellationToken);

            // Null defaults are dropped, so only explicit Allow (true) or Deny (false) entries
            // below the selection remain; ToDictionary throws if two entries name the same
            // package.
            return packageDefaults.Where(d => d.DefaultReadAllowed != null && IsChild(selectedGuid, d.Package, packageSkeleton)).ToDictionary(d => d.Package, d => d.DefaultReadAllowed ?? false);
        }

        /// <summary>
        /// Returns null as soon as any descendant user or group access has a RelationTypeId other
        /// than 5; otherwise each such package maps to true.
        /// </summary>
        public async Task<IDictionary<string, bool>?> GetCausedPackagesByUser(int repoId, string selectedGuid, ApplicationUser user, IList<EnterpriseArchitectStore.PackageRecord> packageSkeleton)
        {
            var userAccesses = await ModelClaimStore.GetUserPackageAccesses(user, CancellationToken);

            var groups = await GroupStore.GetGroupsInUserRepoAsync(user, new Repository() { Id = repoId }, CancellationToken);

            var groupAccesses = new List<PackageAccess_Group>();

            foreach (var g in groups)
            {
                groupAccesses.AddRange(await ModelClaimStore.GetGroupPackageAccesses(g));
            }

            // This Where is deferred, so IsChild runs again each time it is enumerated, by Any and
            // then by ToDictionary.
            var causedUserAccess = userAccesses.Where(ua => IsChild(selectedGuid, ua.Package, packageSkeleton));

            if(causedUserAccess.Any(cua => cua.RelationTypeId != 5))
            {
                return null;
            }

            var causedGroupAccess = groupAccesses.Where(ga => IsChild(selectedGuid, ga.Package, packageSkeleton));

            if(causedGroupAccess.Any(cga => cga.RelationTypeId != 5))
            {
                return null;
            }
            
            // User entries are not de-duplicated, so a repeated package makes ToDictionary throw;
            // group entries are, since several groups can grant the same package.
            var causedUserAccessDictionary = causedUserAccess
                .ToDictionary(ua => ua.Package, _ => true);

            var causedGroupAccessDictionary = causedGroupAccess
                .DistinctBy(cga => cga.Package)
                .ToDictionary(ga => ga.Package, _ => true);

            // Group packages are added only where the user has none; every value is true, so the
            // merge order does not change the result.
            foreach (var keyValuePair in causedGroupAccessDictionary)
            {
                if (!causedUserAccessDictionary.ContainsKey(keyValuePair.Key))
                {
                    causedUserAccessDictionary.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            return causedUserAccessDictionary;
        }

        /// <summary>
        /// Group-only counterpart of GetCausedPackagesByUser, with the same null rule and no
        /// merging.
        /// </summary>
        public async Task<IDictionary<string, bool>?> GetCausedPackagesByGroup(string selectedGuid, ApplicationGroup group, IList<EnterpriseArchitectStore.PackageRecord> packageSkeleton)
        {
            var groupAccesses = await ModelClaimStore.GetGroupPackageAccesses(group, CancellationToken);

            var causedGroupAccess = groupAccesses.Where(ua => IsChild(selectedGuid, ua.Package, packageSkeleton));

            if(causedGroupAccess.Any(cua => cua.RelationTypeId != 5))
            {
                return null;
            }

            var causedGroupAccessDictionary = causedGroupAccess
                .ToDictionary(ga => ga.Package, _ => true);

            return causedGroupAccessDictionary;
        }


        public async Task<bool> CanStructureNewNew(int repoId, ApplicationUser user, string selectedGuid)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);

            // Both overloads use this key, so they share one cached package tree per repository.
            var packageSkeleton = await _cachedDatoPackageRecords.GetOrCreateAsync(() => eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken), "CanStructureNewNew_" + repoId);

            var causedAcesses = await GetCausedPackagesByUser(repoId, selectedGuid, user, packageSkeleton);

            _logger.LogTrace("Caused personal accesses: {c}", causedAcesses?.Count ?? 0);
            // Null means a descendant carries a non-5 access, which alone allows the action.
            if(causedAcesses == null)
            {
                return true;
            }

            var causedDefaults = await GetCausedDefaultInPackages(repoId, selectedGuid, packageSkeleton);

            _logger.LogTrace("Caused default accesses: {c}", causedDefaults?.Count ?? 0);

            var updated = new Dictionary<string, bool>();

            // Each access value is true, so the XOR below stores the negated default for packages
            // that have both a default and an access, and removes them from causedAcesses.
            foreach(var d in causedDefaults)
            {
                if(causedAcesses.ContainsKey(d.Key))
                {
                    // Default Deny (false) with an access gives true; default Allow (true) with an
                    // access gives false.
                    updated.Add(d.Key, d.Value ^ causedAcesses[d.Key]);
                    causedAcesses.Remove(d.Key);
                    continue;
                }
                // An Allow default on a descendant without any access returns true at once.
                if(d.Value == true)
                {
                    return true;
                }
            }

            // Any access left over sits on a package with no explicit default.
            if(causedAcesses.Any())
            {
                return true;
            }

            // Some access overrides a Deny default.
            if(updated.Any(i => i.Value))
            {
                return true;
            }

            // Reached only when every access matches an Allow default and no other Allow default
            // exists, e.g. defaults {A: true, B: false} with accesses {A}.
            return false;
        }
        /// <summary>
        /// Same decision as the user overload, from the group's own accesses only, without trace
        /// logging.
        /// </summary>
        public async Task<bool> CanStructureNewNew(int repoId, ApplicationGroup group, string selectedGuid)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);

            var packageSkeleton = await _cachedDatoPackageRecords.GetOrCreateAsync(() => eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken), "CanStructureNewNew_" + repoId);

            var causedAcesses = await GetCausedPackagesByGroup(selectedGuid, group, packageSkeleton);

            if(causedAcesses == null)
            {
                return true;
            }

            var causedDefaults = await GetCausedDefaultInPackages(repoId, selectedGuid, packageSkeleton);

            var updated = new Dictionary<string, bool>();

            foreach(var d in causedDefaults)
            {
                if(causedAcesses.ContainsKey(d.Key))
                {
                    updated.Add(d.Key, d.Value ^ causedAcesses[d.Key]);
                    causedAcesses.Remove(d.Key);
                    continue;
                }
                if(d.Value == true)
                {
                    return true;
                }
            }

            if(causedAcesses.Any())
            {
                return true;
            }

            if(updated.Any(i => i.Value))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Group counterpart of GetAffectedPackagesByUser, loading the package tree without the
        /// cache.
        /// </summary>
        private async Task<IEnumerable<string>> GetAffectedPackagesByGroup(int repoId, string selectedGuid, ApplicationGroup group, string packageAccess)
        {
            var groupAccesses = await ModelClaimStore.GetGroupPackageAccesses(group, packageAccess, CancellationToken);

            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            var packageSkeleton = await eaStore.GetPackageDescendantsAttributesByPackage(CancellationToken);

            return groupAccesses.Where(ua => IsChild(selectedGuid, ua.Package, packageSkeleton)).Select(ua => ua.Package);
        }
    }
}
