/*
 * Handles the permission, discussion and structured-scenario parts of the repository detail pages.
 * Connector permissions resolve to the connector's start element and then reuse the GUID lookup.
 * That lookup climbs the repository tree to the nearest package, where the model manager turns
 * package claims into an access flag. Detail_Permission_Set updates PackageAccess rows and drops
 * the "PackageAccess" cache entry so later reads pick up the change. TranslateXmlContent turns
 * each "step" element of scenario XML into a dictionary built by FillListWithNodes.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.EA;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Services.Repository;
using Microsoft.EntityFrameworkCore;
using Calvovia.Infoport;
using Calvovia.Infoport.Forest;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.Infoport;
using System.Security.Claims;
using System.Xml;
using File = System.IO.File;
using PackageAccess = Calvovia.Models.Infoport.PackageAccess;


namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Access is decided per package, so an element's permission is that of its nearest
        /// enclosing package, and an unknown GUID yields ModelAccessFlag.None.
        /// </summary>
        private async Task<ModelAccessFlag> GetpermissionByGuid(ApplicationUser applicationUser, string guid)
        {
            // Below, only the branch's runtime type and its place in the tree are used.
            const DetailProperty detailLevel = DetailProperty.Basic;

            RepoTreeBranch branch = _treeManager.GetDetail<string>(applicationUser.RepositoryId, guid, detailLevel);
            if (branch == null)
            {
                return ModelAccessFlag.None;
            }

            RepoTreeBranchPackage pck = branch as RepoTreeBranchPackage;
            if (pck == null)
            {
                RepoTreeBranch parent = branch;
                // The loop stops only on a branch whose runtime type name is exactly
                // "RepoTreeBranchPackage", and the cast after it relies on that match.
                while ("RepoTreeBranchPackage" != parent.GetType().Name)
                {
                    parent = _treeManager.GetParent(applicationUser.RepositoryId, parent);
                }
                pck = (RepoTreeBranchPackage)parent;
            }
            
            // Both a package GUID and an element GUID end here with the package branch, so
            // elements inherit their container's permission.
            return await _modelManager.ConvertPackageClaimFlagToPermissionFlag(applicationUser.RepositoryId, applicationUser, pck, _treeManager);
        }

        

        /// <summary>
        /// A connector has no permission of its own; it takes the permission of the element it
        /// starts from.
        /// </summary>
        private async Task<ModelAccessFlag> GetpermissionByConnectorId(ApplicationUser applicationUser, int connectorId)
        {

            IEnterpriseArchitectStore eaStore =
                _eaStoreFactory.Resolve(applicationUser.RepositoryId);

            int elementId = await eaStore.LoadConnectorStartObjectIdAsync(connectorId);
            // An id of zero means no start element was found, so access is denied rather than
            // looked up.
            if (elementId == 0)
            {
                return ModelAccessFlag.None;
            }

            RepoTreeBranchElement element = await eaStore.LoadElementItemAsync<int>(elementId);

            if (element == null)
            {
                return ModelAccessFlag.None;
            }

            // Going through the element's GUID reuses the same walk up to the enclosing package.
            return await this.GetpermissionByGuid(applicationUser, element.Guid);

        }


        [Authorize]

        public IActionResult Detail_Discussion(string guid = "", bool reviewable  = false,  string a = "")
        {
            // Users without the repository role get a 401 before any user or tree data is loaded.
            if (!_authorizationService.AuthorizeAsync(User, "RequireRepositoryRole").Result.Succeeded)
            {
                return Unauthorized();
            }

            ApplicationUser applicationUser = _userManager.GetUserAsync(User).Result;
            // The element status is shown in the view next to the discussions.
            string elementStatus = _treeManager.GetElementStatusAsync(applicationUser.RepositoryId, guid).Result;
            // A single reviewable flag grants create, delete and update together, and the
            // administrator-role result is passed to the list query.
            return View("DiscussionList", new DiscussionViewModel()
            {
                Guid = guid,
                Items = _treeManager.GetDiscussionsListWithNumberOfPosts(applicationUser.RepositoryId, guid, applicationUser, _authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole").Result.Succeeded),
                CanCreate = reviewable,
                CanDelete = reviewable,
                CanUpdate = reviewable,
                Enums = _treeManager.GetEnums(applicationUser.RepositoryId),
                Status = elementStatus
            });
        }

        public IActionResult Detail_Permission(string guid = "")
        {
            // A missing user and a missing repository role both give 401.
            if (_userManager.GetUserAsync(User).Result == null || !_authorizationService.AuthorizeAsync(User, "RequireRepositoryRole").Result.Succeeded)
            {
                return Unauthorized();
            }

            // The row is matched on package GUID and the caller's repository; it is null when the
            // package has no explicit access setting, and the view receives that null inside the
            // tuple.
            PackageAccess packageAccessObject = _infoportDbContext.PackageAccess.Where(a => a.Package == guid && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId).FirstOrDefault();

            return View(Tuple.Create(guid, packageAccessObject));
        }

        /// <summary>
        /// Sets a package's default access; only repository administrators may call it.
        /// </summary>
        public IActionResult Detail_Permission_Set(string guid = "", bool defaultAccess = true)
        {
            if (!_authorizationService.AuthorizeAsync(User, "RequireAdministratorRepositoryRole").Result.Succeeded)
            {
                return Unauthorized();
            }
            PackageAccess packageAccess = _infoportDbContext.PackageAccess.Where(a => a.Package == guid && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId).FirstOrDefault();

            if (packageAccess == null)
            {
                // With no existing row, a new one is created and there are no overrides to prune.
                _infoportDbContext.PackageAccess.Add(new PackageAccess() { Access = defaultAccess, Package = guid, RepositoryId = _userManager.GetUserAsync(User).Result.RepositoryId });
            }
            else
            {
                packageAccess.Access = defaultAccess;
                // User and group overrides equal to the new default would be redundant, so they
                // are removed; for example, setting the default to false deletes entries with
                // Access false and keeps those granting true.
                _infoportDbContext.PackageAccess_User.RemoveRange(_infoportDbContext.PackageAccess_User.Where(a => a.PackageAccess == packageAccess && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId).Where(a => a.Access == defaultAccess).ToArray());
                _infoportDbContext.PackageAccess_Group.RemoveRange(_infoportDbContext.PackageAccess_Group.Where(a => a.PackageAccess == packageAccess && a.RepositoryId == _userManager.GetUserAsync(User).Result.RepositoryId).Where(a => a.Access == defaultAccess).ToArray());
            }
            // The insert or update and the removals are committed in one SaveChanges call.
            _infoportDbContext.SaveChanges();
            // The cached access data would otherwise still show the old setting.
            _memoryCache.Remove("PackageAccess");
            return Ok();
        }



        /// <summary>
        /// Translates the structured xmlcontent into a list of Scenarios
        /// </summary>
        private static List<IDictionary<string, object>> TranslateXmlContent(string XmlContent)
        {
            //if the xml is empty we return null
            if (string.IsNullOrWhiteSpace(XmlContent))
            {
                // Empty or whitespace input returns null, not an empty list, so callers must
                // handle null.
                return null;
            }

            var doc = new XmlDocument();
            // Malformed XML throws an XmlException here and is not caught.
            doc.LoadXml(XmlContent);

            //find all step nodes
            XmlNodeList allXmlNodes = doc.GetElementsByTagName("step");
            // GetElementsByTagName matches "step" elements at any depth, in document order, so the
            // list keeps the order of the steps.
            List<IDictionary<string, object>> list = new List<IDictionary<string, object>>();
            //from each step node make a scenario object
            foreach (XmlNode nde in allXmlNodes)
            {
                list.Add(FillListWithNodes(nde).ToDictionary());
            }
            return list;

        }

        /// <summary>
        /// Makes scenarios from our structured xmlcontent
        /// </summary>
        private static StructuredScenario FillListWithNodes(XmlNode node)
        {
            // Attributes missing from a node leave the matching fields at their defaults.
            StructuredScenario ss = new StructuredScenario();
            foreach (XmlAttribute v in node.Attributes)
            {
                // Attribute names are matched case-sensitively, and names not listed below are
                // ignored.
                switch (v.Name)
                {
                    case "name":
                        // Every recognised value is passed through EaStringToHtmlString before it
                        // is stored.
                        ss.name = v.Value;
                        ss.name = ss.name.EaStringToHtmlString();
                        break;
                    case "guid":
                        ss.guid = v.Value;
                        ss.guid = ss.guid.EaStringToHtmlString();
                        break;
                    case "level":
                        // The "level" attribute is stored in the step field, not under its own
                        // name.
                        ss.step = v.Value;
                        ss.step = ss.step.EaStringToHtmlString();
                        break;
                    case "uses":
                        ss.uses = v.Value;
                        ss.uses = ss.uses.EaStringToHtmlString();
                        break;
                    case "useslist":
                        ss.useslist = v.Value;
                        ss.useslist = ss.useslist.EaStringToHtmlString();
                        break;
                    case "result":
                        ss.result = v.Value;
                        ss.result = ss.result.EaStringToHtmlString();
                        break;
                    case "state":
                        ss.state = v.Value;
                        ss.state = ss.state.EaStringToHtmlString();
                        break;
                    case "trigger":
                        ss.trigger = v.Value;
                        ss.trigger = ss.trigger.EaStringToHtmlString();
                        break;
                    case "link":
                        ss.link = v.Value;
                        ss.link = ss.link.EaStringToHtmlString();
                        break;
                }
            }
            return ss;

        }

    }
}
