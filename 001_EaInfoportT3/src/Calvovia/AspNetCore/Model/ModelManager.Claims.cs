/*
 * Resolves the claims a user or group holds on a repository package and turns them into access
 * flags. SolveClaims and SolveDefaults call each other up the package tree. A package's defaults
 * mask its own default write and read claims over the parent's solved claims, and the entity's
 * personal claims are then XORed over them. Without a User bit, a top-level request falls back to
 * a configurable structure check. Each method has a guid-based overload, which looks packages up
 * in a per-repository record cache, and a tree-node overload. Solved results are cached per
 * repository, package guid and entity id. Async calls are mostly blocked on with .Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Calvovia.AspNetCore.Model
{
    public partial class ModelManager 
    {
        /// <summary>
        /// Maps the claims solved for a package to access flags. Each claim present ORs in its own
        /// set, so the sets accumulate. For example, Edit plus Review gives Read, Edit, Create,
        /// Delete and Review.
        /// </summary>
        public async Task<ModelAccessFlag> ConvertPackageClaimFlagToPermissionFlag(int repoId,
            ApplicationUser user, int packageId, string packageName, TreeManager TreeManager, bool doStructure)
        {
            var _package = await SolvePackageClaims(repoId, user, packageId, packageName, TreeManager, doStructure);
            ModelClaimFlag modelClaimFlag = _package;
            ModelAccessFlag modelAccessFlag = ModelAccessFlag.None;
            if (modelClaimFlag.HasFlag(ModelClaimFlag.Read))
            {
                modelAccessFlag |= ModelAccessFlag.Read;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Edit))
            {
                // Edit grants full content rights but none of the permission-management flags;
                // only Owner adds those.
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Edit
                                   | ModelAccessFlag.Create
                                   | ModelAccessFlag.Delete;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Edit
                                   | ModelAccessFlag.Create
                                   | ModelAccessFlag.Delete
                                   | ModelAccessFlag.Permission
                                   | ModelAccessFlag.PermissionUsers
                                   | ModelAccessFlag.PermissionGroups;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Review))
            {
                // Review carries Read with it, so a reviewer can always read.
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Review;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Baseline))
            {
                // Baseline adds no Read, so claims holding only Baseline yield an access value
                // without Read.
                modelAccessFlag |= ModelAccessFlag.Baseline;
            }

            return modelAccessFlag;
        }

        /// <summary>
        /// Same mapping as the overload above, but the package is given as a tree node and solved
        /// through the node overloads.
        /// </summary>
        public async Task<ModelAccessFlag> ConvertPackageClaimFlagToPermissionFlag(int repoId,
            ApplicationUser user, RepoTreeBranchPackage package, TreeManager TreeManager)
        {
            var _package = await SolvePackageClaims(repoId, user, package, TreeManager);
            ModelClaimFlag modelClaimFlag = _package;
            ModelAccessFlag modelAccessFlag = ModelAccessFlag.None;
            if (modelClaimFlag.HasFlag(ModelClaimFlag.Read))
            {
                modelAccessFlag |= ModelAccessFlag.Read;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Edit))
            {
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Edit
                                   | ModelAccessFlag.Create
                                   | ModelAccessFlag.Delete;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Owner))
            {
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Edit
                                   | ModelAccessFlag.Create
                                   | ModelAccessFlag.Delete
                                   | ModelAccessFlag.Permission
                                   | ModelAccessFlag.PermissionUsers
                                   | ModelAccessFlag.PermissionGroups;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Review))
            {
                modelAccessFlag |= ModelAccessFlag.Read
                                   | ModelAccessFlag.Review;
            }

            if (modelClaimFlag.HasFlag(ModelClaimFlag.Baseline))
            {
                modelAccessFlag |= ModelAccessFlag.Baseline;
            }

            return modelAccessFlag;
        }

        public async Task<Dictionary<ModelClaimFlag, List<KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>>>> GrepPackageClaims(int repoId,
            ApplicationUser user, RepoTreeBranchPackage package, ModelClaimFlag claim, TreeManager TreeManager)
        {
            var _claims = await SolvePackageClaims(repoId, user, package, TreeManager);

            var dict = new Dictionary<ModelClaimFlag, List<KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>>>();
            var list = new List<KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>>();

            if (list.Any() == false)
            {
                list.Add(new KeyValuePair<RepoTreeBranchPackage, KeyValuePair<string, string>>(package, new KeyValuePair<string, string>("None", "None")));
            }

            // The dictionary holds exactly one key, the claim passed in, mapped to the
            // single-entry list built above.
            dict.Add(claim, list);

            return dict;
        }

        /// <summary>
        /// Solves a user's or group's claims on a package known by guid. Its defaults, which
        /// recurse through the ancestors, are XORed with the entity's personal claims, and a result
        /// with the User flag is returned whole. Otherwise, when no child is being solved (current
        /// null), only the structure check decides, and the result is User or None. Any other flags
        /// of the XOR are then dropped. With current set, the XOR stands.
        /// </summary>
        public virtual ModelClaimFlag SolveClaims<ApplicationEntity>(int repoId, ApplicationEntity entity,
            string packageGuid, string packageName,
            RepoTreeBranchPackage current = null,
            List<ModelClaimFlagPackage> trace = null, 
            bool doStructure = true)
            where ApplicationEntity : IApplicationEntity<string>
        {
            ModelClaimFlag cachedValue;
            if (_cachedDatoClaims.TryGetValue($"{repoId}{packageGuid}{entity.Id}", out cachedValue))
            {
                return cachedValue;
            }

            var def = SolveDefaults(repoId, entity, packageGuid, packageName, trace, doStructure);
            _logger.LogTrace("Defaults result {def} for {entity} on package name:{n} guid:{g}", def, entity, packageName, packageGuid);

            // .Result blocks until the personal claims load, which keeps this method synchronous.
            var compl = GetComplementPersonalClaimsAsync(repoId, packageGuid, entity).Result;
            _logger.LogTrace("Personal result {compl} for {entity} on package name:{n} guid:{g}", compl, entity, packageName, packageGuid);

            //default xor personal == default and not personal or not default and personal
            var xor = def ^ compl;
            _logger.LogTrace("Xor result {xor} for {entity} on package name:{n} guid:{g}", xor, entity, packageName, packageGuid);

            ModelClaimFlag ret;
            // Personal flags toggle the defaults. For example, defaults Read|Edit with personal
            // Edit give Read. A User bit in the XOR settles the answer here.
            if ((xor & ModelClaimFlag.User) != 0)
            {
                ret = xor;
            }
            else if (current == null)
            {
                // Background:CanStructure defaults to true when it is absent, and doStructure must
                // also be true. The non-short-circuit & reads the setting even when doStructure is
                // false.
                if (_configuration.GetSection("Background").GetValue<bool>("CanStructure", true)
                    & doStructure)
                {
                    try
                    {
                        _logger.LogInformation("CanStructure starting");
                        // CanStructureDownUp (default false) chooses between two switches. In
                        // each, a user or group maps to User when CanStructureNewNew returns true
                        // and to None otherwise, and any other entity type gets None.
                        var whatever = _configuration.GetSection("Background").GetValue<bool>("CanStructureDownUp", false)
                            ? entity switch
                            {
                                ApplicationUser au => CanStructureNewNew(repoId, au, packageGuid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                ApplicationGroup au => CanStructureNewNew(repoId, au, packageGuid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                _ => ModelClaimFlag.None,
                            } : entity switch
                            {
                                ApplicationUser au => CanStructureNewNew(repoId, au, packageGuid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                ApplicationGroup au => CanStructureNewNew(repoId, au, packageGuid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                _ => ModelClaimFlag.None,
                            };
                        ret = whatever;
                        _logger.LogInformation("CanStructure ended");
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the structure check is logged as critical with its
                        // message only, and the package is denied with None instead of the
                        // exception propagating.
                        _logger.LogCritical("CanStructure error: {err}", ex.Message);
                        ret = ModelClaimFlag.None;
                    }
                }
                else
                {
                    ret = ModelClaimFlag.None;
                }
            }
            else
            {
                // When solved as the parent of a child, the XOR is returned as is and the
                // structure check is skipped.
                ret = xor; //current
            }

            _logger.LogTrace("Final result {ret} for {entity} on package name:{n} guid:{g}", ret, entity, packageName, packageGuid);
            // The result is stored under the key read at the top, so later calls for this
            // repository, package and entity return it at once.
            _cachedDatoClaims.SetValue($"{repoId}{packageGuid}{entity.Id}", ret, entity.Id);
            return ret;
        }

        /// <summary>
        /// Tree-node form of the overload above. The parent comes from the node itself and is
        /// solved with the child as current, and each solved level can be recorded in trace.
        /// </summary>
        public virtual ModelClaimFlag SolveClaims<ApplicationEntity>(int repoId, ApplicationEntity entity,
            RepoTreeBranchPackage package, RepoTreeBranchPackage current = null,
            List<ModelClaimFlagPackage> trace = null, 
            bool doStructure = true)
            where ApplicationEntity : IApplicationEntity<string>
        {
            ModelClaimFlag cachedValue;
            // A cached result would return before trace is filled, so a trace asked for is always
            // solved. Only the package's own answer is cached: solved as a child's parent (current
            // set) it skips the structure check, so it may differ.
            if (trace == null && current == null && _cachedDatoClaims.TryGetValue($"{repoId}{package.Guid}{entity.Id}", out cachedValue))
            {
                return cachedValue;
            }

            var def = SolveDefaults(repoId, entity, package, trace, doStructure);
            _logger.LogTrace("Defaults result {def} for {entity} on package name:{n} guid:{g}", def, entity, package.Name, package.Guid);


            var compl = GetComplementPersonalClaimsAsync(repoId, package, entity).Result;
            _logger.LogTrace("Personal result {compl} for {entity} on package name:{n} guid:{g}", compl, entity, package.Name, package.Guid);

            //default xor personal == default and not personal or not default and personal
            var xor = def ^ compl;
            _logger.LogTrace("Xor result {xor} for {entity} on package name:{n} guid:{g}", xor, entity, package.Name, package.Guid);

            ModelClaimFlag ret;
            if ((xor & ModelClaimFlag.User) != 0)
            {
                ret = xor;
            }
            else if (current == null)
            {
                if (_configuration.GetSection("Background").GetValue<bool>("CanStructure", true)
                    & doStructure)
                {
                    try
                    {
                        _logger.LogInformation("CanStructure starting");
                        var whatever = _configuration.GetSection("Background").GetValue<bool>("CanStructureDownUp", false)
                            ? entity switch
                            {
                                ApplicationUser au => CanStructureNewNew(repoId, au, package.Guid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                ApplicationGroup au => CanStructureNewNew(repoId, au, package.Guid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                _ => ModelClaimFlag.None,
                            } : entity switch
                            {
                                ApplicationUser au => CanStructureNewNew(repoId, au, package.Guid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                ApplicationGroup au => CanStructureNewNew(repoId, au, package.Guid).Result
                                    ? ModelClaimFlag.User
                                    : ModelClaimFlag.None,
                                _ => ModelClaimFlag.None,
                            };
                        ret = whatever;
                        _logger.LogInformation("CanStructure ended");
                    }
                    catch (Exception ex)
                    {
                        _logger.LogCritical("CanStructure error: {err}", ex.Message);
                        ret = ModelClaimFlag.None;
                    }
                }
                else
                {
                    ret = ModelClaimFlag.None;
                }
            }
            else
            {
                ret = xor; //current
            }
            

            // Entries are added only after the recursion through SolveDefaults returns, so the
            // root's entry comes first and the requested package's last. For root > A > B, solving
            // B records root, A, B.
            trace?.Add(new ModelClaimFlagPackage
            {
                package = package,
                solvedClaims = ret,
                defaultClaims = def,
                personalClaims = compl,
            });
            
            _logger.LogTrace("Final result {ret} for {entity} on package name:{n} guid:{g}", ret, entity, package.Name, package.Guid);
            if (current == null)
                _cachedDatoClaims.SetValue($"{repoId}{package.Guid}{entity.Id}", ret, entity.Id);
            return ret;
        }

        /// <summary>
        /// Computes the default claims of a package known by guid. It finds the package and its
        /// parent in the cached record list of the repository, then solves the parent through the
        /// guid-based SolveClaims.
        /// </summary>
        public virtual ModelClaimFlag SolveDefaults<ApplicationEntity>(int repoId, ApplicationEntity entity,
            string packageGuid, string packageName,
            List<ModelClaimFlagPackage> trace = null, 
            bool doStructure = true)
            where ApplicationEntity : IApplicationEntity<string>
        {
            //Get package default, which are either the user set default, stored in the database AO, or the default system
            var (defaultWrite, defaultRead) =
                GetPackageDefaultClaims(repoId, packageGuid);

            // The store resolved here supplies the package records when the cache below is empty.
            var repository = EnterpriseArchitectStoreFactory.Resolve(repoId);

            // All packages of the repository are fetched once and cached per repository, so
            // each parent lookup in the recursion reads the same list instead of querying again.
            var part1 = _cachedDatoPackageRecords.GetOrCreateAsync(() =>
            {
                return repository.GetPackageDescendantsAttributesByPackage(CancellationToken);
            }, "CanStructureNewNew_" + repoId);
            // .Result blocks on the cached fetch, and the first record with a matching guid is
            // taken.
            var package = part1.Result
                .Where(x => x.PackageGuid == packageGuid)
                .FirstOrDefault();
            // A package whose parent id is 0 is a root, and one the cached list lacks (made after
            // it was cached, or of another repository) has no known parent: neither has anything
            // to inherit, so its default read claims are the whole default result.
            if (package == null || package.ParentId == 0)
            {
                return defaultRead;
            }

            // The parent is the record whose PackageId equals the package's ParentId.
            var parent = part1.Result
                .Where(x => x.PackageId == package.ParentId)
                .FirstOrDefault();
            _logger.LogTrace("Recursion for {entity} on parent package guid:{g}", entity, parent.PackageGuid);
            // The parent is solved as a top-level request (current null, name "Search"). Its
            // result therefore uses the claims cache and, lacking a User bit, goes through the
            // structure check.
            var getscope = SolveClaims(repoId, entity, parent.PackageGuid, "Search", null, trace, doStructure);

            //defaultWrite mask parent read 
            //https://stackoverflow.com/questions/10527779/c-sharp-bit-operations-using-masks
            var modelClaimDefaultMask = defaultWrite & defaultRead | ~defaultWrite & getscope;
            return modelClaimDefaultMask;
        }

        /// <summary>
        /// Tree-node form of the default computation. The parent is taken from the node, so no
        /// record lookup is needed.
        /// </summary>
        public virtual ModelClaimFlag SolveDefaults<ApplicationEntity>(int repoId, ApplicationEntity entity,
            RepoTreeBranchPackage package,
            List<ModelClaimFlagPackage> trace = null, 
            bool doStructure = true)
            where ApplicationEntity : IApplicationEntity<string>
        {
            //Get package default, which are either the user set default, stored in the database AO, or the default system
            var (defaultWrite, defaultRead) =
                GetPackageDefaultClaims(repoId, package);

            // A root node has no parent to inherit from, so its default read claims are the whole
            // result, and the recursion up the tree stops here.
            if (package.ParentID == 0)
            {
                return defaultRead;
            }

            var parent = (RepoTreeBranchPackage)package.Parent;
            _logger.LogTrace("Recursion for {entity} on parent package name:{n} guid:{g}", entity, package.Name, package.Guid);
            // Passing this package as current makes the parent's SolveClaims skip the cache read,
            // the structure check and the cache write, and return its plain XOR.
            var getscope = SolveClaims(repoId, entity, parent, package, trace, doStructure);

            //defaultWrite mask parent read 
            //https://stackoverflow.com/questions/10527779/c-sharp-bit-operations-using-masks
            var modelClaimDefaultMask = (defaultWrite & defaultRead) | (~defaultWrite & getscope);
            return modelClaimDefaultMask;
        }

        /// <summary>
        /// Deletes one connector from a repository and reports any failure through the controller's
        /// model state, returning true only on success.
        /// </summary>
        private async Task<bool> DeleteConnectorAsync(int repoId, int connectorId, ControllerContext controllerContext)
        {
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            var thisConnector = await repo.GetConnectorAsync(connectorId);
            var thisConnectorDeleteResult = await thisConnector.DeleteAsync();

            // A non-null result from DeleteAsync is treated as an error message and added under
            // the "ModelMV" key; null means the delete succeeded.
            if (thisConnectorDeleteResult != null)
            {
                controllerContext.ModelState.AddModelError("ModelMV", thisConnectorDeleteResult);
                return false;
            }

            return true;
        }
    }
}
