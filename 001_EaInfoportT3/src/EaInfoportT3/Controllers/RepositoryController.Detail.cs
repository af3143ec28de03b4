/*
 * Serves the detail page of one repository tree node, and downloads and uploads of its diagram
 * print and RTF document. Detail resolves the user from a key or the sign-in, loads the branch by
 * guid and checks package permissions on its path. It then maps the branch to a view node and a
 * string property dictionary, adds bundles, diagram image and positions, and the package claims to
 * one view model, and records the visit. The file actions share the user lookup and the path check
 * in IsNodeAllowed. Every async manager call is blocked on with .Result, so each action runs
 * synchronously on the request thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.AspNetCore.RepositoryViews;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using Calvovia.VisitedDetailManage;
using EaInfoportT3.DynamicDetail.DynamicItemsGet;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using EaInfoportT3.Models.RepositoryViewModels;
using EaInfoportT3.Services.Notification;
using EaInfoportT3.Services.Repository;
using Repository = Calvovia.AspNetCore.Identity.Repository;
using RepoTreeNode = EaInfoportT3.Models.RepositoryViewModels.RepoTreeNode;

// ReSharper disable AssignNullToNotNullAttribute

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Accepts the URLKEY scheme so links carrying a key can reach the page; guid picks the
        /// node, force is passed on to diagram image retrieval, and type and view are copied into
        /// the model, with view also used for view checks and the default-diagram lookup.
        /// </summary>
        [Authorize(AuthenticationSchemes = "URLKEY")]
        public IActionResult Detail(string guid = "", bool force = false, string key = "", int type = 0, int view = 0)
        {
            _logger.LogTrace("RepositoryController.Detail ({guid} {force} {key}) start", guid, force, key);
            // GetUser resolves either a key-based or a signed-in user; loginKind records which
            // path was taken and later decides whether diagram positions are loaded.
            var (user, loginKind) = GetUser(guid, key, view);
            // Nothing else runs for an unresolved user, so every later call can read
            // user.RepositoryId.
            if (user == null) return ForbiddenViewAjaxShowWithLog();
            bool isDiagram                      = false;
            bool hasDefaultDiagram              = false;
            var  repository                     = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            // A null branch means the guid is absent from this user's repository, which ends the
            // request with a not-found view before any permission check.
            RepoTreeBranch       treeNode       = _treeManager.GetDetail<string>(user.RepositoryId, guid);
            if (treeNode == null) return NotFoundViewAjaxWithLog();

            // The permission check works on the node's path; a package is appended to it so its
            // own permissions count, while diagrams, elements, attributes and operations are
            // judged by their path alone.
            List<RepoTreeBranch> treeNodes = _treeManager.PathNode(user.RepositoryId, treeNode);
            if (treeNode is RepoTreeBranchPackage) treeNodes.Add(treeNode);

            if (!_infoportManager.IsPackageAllowed(treeNodes, user, User, _treeManager)) return ForbiddenViewAjaxShowWithLog();

            // A known branch type with no Properties dictionary is treated as not found, because
            // the mapping below calls ToDictionary on it and would throw on null.
            if (treeNode switch
                {
                    RepoTreeBranchDiagram diagram => diagram.Properties == null,
                    RepoTreeBranchElement element => element.Properties == null,
                    RepoTreeBranchPackage package => package.Properties == null,
                    RepoTreeBranchAttribute attribute => attribute.Properties == null,
                    RepoTreeBranchOperation operation => operation.Properties == null,
                    _ => false
                }) return NotFoundViewAjaxWithLog();

            (RepoTreeNode, RepoDetail<string>) detailCard = treeNode switch
                      {
                          RepoTreeBranchDiagram diagram => (
                              new RepoTreeNodeDiagram
                              {
                                  Guid = diagram.Guid,
                                  ID = diagram.ID,
                                  ParentID = diagram.ParentID,
                                  Name = diagram.Name,
                                  Type = diagram.Type,
                                  Stereotype = diagram.Stereotype
                              }, (RepoDetail<string>)new RepoDetailDiagram(guid)
                              {
                                  // Property values are flattened to strings, with null becoming
                                  // an empty string, e.g. {Author: null, Version: 2} gives
                                  // {Author: "", Version: "2"}. ToDictionary throws if two keys
                                  // collide.
                                  Dict = diagram.Properties.ToDictionary(x => x.Key, x => x.Value?.ToString() ?? string.Empty)
                              }),
                          RepoTreeBranchElement element => (
                              new RepoTreeNodeElement
                              {
                                  Guid = element.Guid,
                                  ID = element.ID,
                                  ParentID = element.ParentID,
                                  Name = element.Name,
                                  Type = element.Type,
                                  Stereotype = element.Stereotype
                              }, (RepoDetail<string>)new RepoDetailElement(guid)
                              {
                                  Dict = element.Properties.ToDictionary(x => x.Key, x => x.Value?.ToString() ?? string.Empty)
                              }),
                          RepoTreeBranchPackage package => (
                              new RepoTreeNodePackage
                              {
                                  Guid = package.Guid,
                                  ID = package.ID,
                                  ParentID = package.ParentID,
                                  Name = package.Name,
                                  Type = package.Type,
                                  Stereotype = package.Stereotype
                              }, (RepoDetail<string>)new RepoDetailPackage(guid)
                              {
                                  Dict = package.Properties.ToDictionary(x => x.Key, x => x.Value?.ToString() ?? string.Empty)
                              }),
                          RepoTreeBranchAttribute attribute => (
                              new RepoTreeNodeAttribute
                              {
                                  Guid = attribute.Guid,
                                  ID = attribute.ID,
                                  ParentID = attribute.ParentID,
                                  Name = attribute.Name,
                                  Type = attribute.Type,
                                  Stereotype = attribute.Stereotype
                              }, (RepoDetail<string>)new RepoDetailAttribute(guid)
                              {
                                  Dict = attribute.Properties.ToDictionary(x => x.Key, x => x.Value?.ToString() ?? string.Empty)
                              }),
                          RepoTreeBranchOperation operation => (
                            new RepoTreeNodeOperation
                            {
                                Guid = operation.Guid,
                                ID = operation.ID,
                                ParentID = operation.ParentID,
                                Name = operation.Name,
                                Type = operation.Type,
                                Stereotype = operation.Stereotype
                            }, (RepoDetail<string>)new RepoDetailOperation(guid)
                            {
                                Dict = operation.Properties.ToDictionary(x => x.Key, x => x.Value?.ToString() ?? string.Empty)
                            }),


                          _ => (new RepoTreeNodeDiagram(), new RepoDetailDiagram(guid))
                      };

            // Logs the not-found case with the user name, the remote IP (local IP when none is
            // known) and the request path, then returns a bare 404 rather than the Ajax not-found
            // view.
            if (detailCard.Item1 == null)
            {
                _auditServiceHTTPStatusCode.LogNotFound(user.UserName,
                    HttpContext.Connection.RemoteIpAddress?.ToString() ?? HttpContext.Connection.LocalIpAddress?.ToString(),
                    HttpContext.Request.Path);
                return NotFound();
            }
               
            // The parent is copied as a light view node with identity, name, type and stereotype
            // only; a parent of any other type, or none, becomes an empty diagram node.
            detailCard.Item1.Parent = treeNode.Parent switch
            {
                RepoTreeBranchDiagram diagram => (RepoTreeNode)new RepoTreeNodeDiagram
                {
                    Guid = diagram.Guid,
                    ID = diagram.ID,
                    ParentID = diagram.ParentID,
                    Name = diagram.Name,
                    Type = diagram.Type,
                    Stereotype = diagram.Stereotype
                },
                RepoTreeBranchElement element => new RepoTreeNodeElement
                {
                    Guid = element.Guid,
                    ID = element.ID,
                    ParentID = element.ParentID,
                    Name = element.Name,
                    Type = element.Type,
                    Stereotype = element.Stereotype
                },
                RepoTreeBranchPackage package => new RepoTreeNodePackage
                {
                    Guid = package.Guid,
                    ID = package.ID,
                    ParentID = package.ParentID,
                    Name = package.Name,
                    Type = package.Type,
                    Stereotype = package.Stereotype
                },
                RepoTreeBranchAttribute attribute => new RepoTreeNodeAttribute
                {
                    Guid = attribute.Guid,
                    ID = attribute.ID,
                    ParentID = attribute.ParentID,
                    Name = attribute.Name,
                    Type = attribute.Type,
                    Stereotype = attribute.Stereotype
                },
                RepoTreeBranchOperation operation => new RepoTreeNodeOperation
                {
                    Guid = operation.Guid,
                    ID = operation.ID,
                    ParentID = operation.ParentID,
                    Name = operation.Name,
                    Type = operation.Type,
                    Stereotype = operation.Stereotype
                },
                _ => new RepoTreeNodeDiagram()
            };

            // The detail type alone selects the kind; anything unmatched falls back to the enum's
            // zero value.
            DetailKind detailKind = detailCard.Item2 switch
            {
                RepoDetailPackage => DetailKind.Package,
                RepoDetailDiagram => DetailKind.Diagram,
                RepoDetailElement => DetailKind.Element,
                RepoDetailAttribute => DetailKind.Attribute,
                RepoDetailOperation => DetailKind.Operation,
                _ => 0
            };

            // The detail bundle is fetched before the root-package switch below, so a root package
            // still gets Package detail items.
            var bundle = _infoportManager.GetDetailBundlesWithItemsByUserWithoutHeader(user, detailKind, detailCard.Item1.Type,
                detailCard.Item1.Stereotype);

            // Only a package with ParentID 0 becomes a Model; for other nodes the cast yields null
            // and null == 0 is false, so their kind is kept.
            if ((treeNode as RepoTreeBranchPackage)?.ParentID == 0)
            {
                detailKind = DetailKind.Model;
            }

            // Property bundles are read with the possibly switched kind, so a root package
            // receives Model properties.
            var propertyBundle = _infoportManager.GetPropertyBundlesWithItemsByUser(user, User, detailKind, detailCard.Item1.Type,
                detailCard.Item1.Stereotype);

            // With a key in the request no property bundles are shown, whatever the user's rights.
            if (!string.IsNullOrEmpty(key)) propertyBundle.Clear();

            // Non-diagram nodes keep these zero defaults in the model.
            var scale = new Size();
            var offset = new Point();
            // The casts of detailCard.Item1 to RepoTreeNodeDiagram below rely on every
            // image-carrying branch having been mapped to a diagram node above.
            if (treeNode is IRepoTreeBranchIncludeImage diagram2)
            {
                // The repository's ArchiveDiagramCount and the diagram's ModifiedDate are passed
                // along with force; the returned scale size is also what the position lookup uses.
                var data = _treeManager.GetDiagramImage(user.RepositoryId, diagram2.Guid, repository.ArchiveDiagramCount,
                    diagram2.ModifiedDate, force);
                diagram2.Image = data.image;
                diagram2.ImageSize = data.size;
                scale = data.scaleSize;
                // Only LeaveKey logins get no clickable positions: an empty list and a zero
                // offset, so the image shows with no hotspots.
                if (loginKind != GetUserKind.LeaveKey)
                {
                    var (diagramPositions, p1) = _treeManager.GetDiagramPositions(user.RepositoryId, diagram2.Guid, scale);
                    diagram2.DiagramPositions = diagramPositions;
                    offset = p1;
                }
                else
                {
                    var p1 = new Point();
                    diagram2.DiagramPositions = new List<DiagramPosition>();
                    offset = p1;
                }

                ((RepoTreeNodeDiagram) detailCard.Item1).Image = diagram2.Image;
                ((RepoTreeNodeDiagram) detailCard.Item1).ImageSize = diagram2.ImageSize;
                ((RepoTreeNodeDiagram) detailCard.Item1).DiagramPositions = diagram2.DiagramPositions;
                isDiagram = true;
                // A default diagram is looked up only for a non-zero view, and counts as present
                // when the returned string is non-empty.
                if (view != 0) hasDefaultDiagram = !string.IsNullOrEmpty(_infoportManager.GetDefaultDiagramInView(view));
            }

            // Claims come from the same path list as the permission check, so rights granted on an
            // ancestor package apply here.
            var (load, save, delete, review, owner, baseline, exportSql) = _infoportManager.GetPackageClaims(treeNodes, user, _treeManager);

            // Editing, deleting and reviewing are offered only when the claim is present and the
            // node is not the root Model, e.g. a root package with save=true still gets
            // Editable=false.
            var model = new RepositoryViewModels
            {
                Node = detailCard.Item1,
                Detail = detailCard.Item2,
                RepoDetailBundle = bundle,
                RepoPropertyBundle = propertyBundle,
                Scale = scale,
                Offset = offset,
                Enums = _treeManager.GetEnums(user.RepositoryId),
                RepositoryId = user.RepositoryId,
                Editable = detailKind != DetailKind.Model && save,
                Deletable = detailKind != DetailKind.Model && delete,
                Reviewable = detailKind != DetailKind.Model && review,
                PublicKeys = _userManager.IsInRoleAsync(user, "PublicKeys").Result,
                Owner = owner,
                Baseline = baseline,
                IsNormalView = _repositoryViewManager.IsNormalView(user.RepositoryId, user, view).Result,
                IsNormalViewExist = _repositoryViewManager.IsNormalViewExistAsync(user.RepositoryId, guid).Result,
                IsUserViewExist = _repositoryViewManager.IsUserViewExist(user.RepositoryId, user, guid).Result,
                ViewId = view,
                Type = type,
                LoginKind = loginKind,
                IsDiagram = isDiagram,
                IsPackage = treeNode != null && treeNode is RepoTreeBranchPackage,
                HasDefaultDiagram = hasDefaultDiagram,
                NotificationInterval = _notificationManager.GetNotificationIntervalAsync(user.RepositoryId, user.Id, guid).Result,
                TreeRole = _userManager.IsInRoleAsync(user, "Tree").Result,
                DynamicItems = _dynamicItemsManager.GetTaggedValueLeafsByDynamicItems(user.RepositoryId, treeNode, bundle, _treeManager),
                ArchiveCount = repository.ArchiveDiagramCount,
                NotificationActive = _configuration.GetSection("Background").GetValue("NotificationActive", true)
            };

            // View only wraps the model; rendering happens when the result executes, after the
            // visit below has been stored.
            var result = View(model);
            // Every successful detail view stores a visit entry with the final kind, so a root
            // package is recorded as Model.
            var visitedDetailsResult = _visitedDetailManager.CreateVisitedDetailAsync(user, repository, guid, detailKind).Result;
            _logger.LogTrace("RepositoryController.Detail ({guid} {force} {key}) completed", guid, force, key);
            return result;
        }

        /// <summary>
        /// Anonymous access is allowed at the attribute level; access still needs either a valid
        /// key or a signed-in user plus the path permission check.
        /// </summary>
        [AllowAnonymous]
        public IActionResult PrintDiagram(string guid = "", bool detail = false, string key = "")
        {
            ApplicationUser user;
            // A non-empty key takes priority over any sign-in and is resolved with view 0;
            // otherwise the cookie identity is used.
            if (!string.IsNullOrEmpty(key)) user = GetUser(guid, key, 0).user;
            else user = _userManager.GetUserAsync(User).Result;
            if (user == null) return ForbiddenViewMessageShowWithLog();
            // Uses the same path-based package permission rule as Detail, so a node hidden in the
            // detail page cannot be printed either.
            if (!IsNodeAllowed(user, guid)) return ForbiddenViewMessageShowWithLog();
            var repository = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;

            // When detail is true, PrintDiagram receives that flag along with the user and
            // repository.
            var (buffer, filename) = _treeManager.PrintDiagram(user, repository, guid, detail);

            // The force-download content type makes browsers save the file under the returned name
            // instead of showing it inline.
            return File(buffer, "application/force-download", filename);
        }

        /// <summary>
        /// Shares the key-or-sign-in resolution and path check of PrintDiagram, then returns the
        /// node's stored document.
        /// </summary>
        [AllowAnonymous]
        public IActionResult DownloadDocument(string guid = "", string key = "")
        {
            ApplicationUser user;
            if (!string.IsNullOrEmpty(key)) user = GetUser(guid, key, 0).user;
            else user = _userManager.GetUserAsync(User).Result;
            if (user == null) return ForbiddenViewMessageShowWithLog();
            if (!IsNodeAllowed(user, guid)) return ForbiddenViewMessageShowWithLog();
            var repository = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;

            var (buffer, filename) = _treeManager.DownloadDocument(user.RepositoryId, guid);

            // Not-found is returned only when both buffer and filename are null; any other
            // combination is passed straight to File.
            if (buffer == null && filename == null) return NotFoundViewAjaxWithLog();
            
            return File(buffer, "application/force-download", filename);
        }

        /// <summary>
        /// Same document as DownloadDocument, but served under a fixed name.
        /// </summary>
        [AllowAnonymous]
        public IActionResult DownloadLinkedDocument(string guid = "", string key = "")
        {
            ApplicationUser user;
            if (!string.IsNullOrEmpty(key)) user = GetUser(guid, key, 0).user;
            else user = _userManager.GetUserAsync(User).Result;
            if (user == null) return ForbiddenViewMessageShowWithLog();
            if (!IsNodeAllowed(user, guid)) return ForbiddenViewMessageShowWithLog();
            var repository = _repositoryManager.FindByIdAsync(user.RepositoryId).Result;
            
            // The stored filename is discarded, so the download is always named document.rtf and
            // only a null buffer counts as missing.
            var (buffer, _) = _treeManager.DownloadDocument(user.RepositoryId, guid);
            
            if (buffer == null) return NotFoundViewAjaxWithLog();

            return File(buffer, "application/force-download", "document.rtf");
        }

        /// <summary>
        /// Upload only works for a signed-in user posting a valid anti-forgery token; unlike the
        /// download actions there is no key-based path.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult UploadDocument(string guid, IFormFile file, bool linked = false, bool external = false)
        {
            // A missing or zero-length file gets a plain text message with status 200, not an
            // error status.
            if (file == null || file.Length == 0)
                return Content("file not selected");

            string extension = Path.GetExtension(file.FileName);

            // The comparison is exact and case-sensitive, so "notes.rtf" passes while "notes.RTF"
            // or a file with no extension is rejected.
            if (extension != ".rtf")
                return Content("file has wrong extension");

            var user = _userManager.GetUserAsync(User).Result;
            if (!IsNodeAllowed(user, guid)) return ForbiddenViewMessageShowWithLog();

            // linked and external are passed through unchanged; Ok with no body is returned once
            // the upload task completes.
            var result = _modelManager.UploadDocument(user.RepositoryId, guid, file, linked, external).Result;

            return Ok();
        }

        /// <summary>
        /// Repeats the lookup and permission steps from Detail: false for an unknown guid,
        /// otherwise the package rule over the node's path, with the node itself appended when it
        /// is a package.
        /// </summary>
        private bool IsNodeAllowed(ApplicationUser user, string guid)
        {
            RepoTreeBranch treeNode = _treeManager.GetDetail<string>(user.RepositoryId, guid);
            if (treeNode == null) return false;
            List<RepoTreeBranch> treeNodes = _treeManager.PathNode(user.RepositoryId, treeNode);
            if (treeNode is RepoTreeBranchPackage) treeNodes.Add(treeNode);
            return _infoportManager.IsPackageAllowed(treeNodes, user, User, _treeManager);
        }
    }
}
