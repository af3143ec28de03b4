/*
 * Builds the page for one publication envelope. It loads the envelope and refuses the request
 * unless the signed-in user holds Read on it. It then fills a PublicationEnvelopeViewModel step by
 * step: the envelope's section path and its other versions, both filtered by the user's section
 * claims, then the diagram image size and scale, the diagram's objects, its detail bundle grid and
 * a set of tabs. The diagram's "ID" entry is loaded midway and keys every later permission lookup,
 * so the diagram data must be loaded before the grid and tabs are built.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Calvovia.AspNetCore;
using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using EaInfoportT3.Discussions;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Options;
using Microsoft.Win32;
using ObjectDetailViewModels = Calvovia.AspNetCore.ObjectViewModels.ObjectDetailViewModels;

namespace EaInfoportT3.Controllers
{
public partial class PublicationController : Controller
    {
        /// <summary>
        /// The action returns NotFound when no envelope has the id. It returns Unauthorized when
        /// there is no signed-in user or the user's envelope claim lacks the Read flag. Otherwise
        /// it renders the view with the model and passes message through ViewData.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Envelope(TableSetupData tableSetupData, int id, string message = "")
        {
            
            var envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null) return NotFound();

            var applicationUser = await _userManager.GetUserAsync(User);
            if (applicationUser == null) return Unauthorized();

            // The converter's result is cast to the envelope flag enum, so HasFlag tests single
            // permission bits such as Read.
            var envelopeClaim = (PublicationEnvelopePermissionFlag) await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, envelope);
            if (!envelopeClaim.HasFlag(PublicationEnvelopePermissionFlag.Read)) return Unauthorized();
            // The page's own envelope keeps its full claim, Approve included, as does each other
            // version below.
            var publicationEnvelopeViewModel = new PublicationEnvelopeViewModel
            {
                Envelope = envelope,
                Permission = envelopeClaim
            };

            // Only sections whose claim has the Structure flag enter the path, and a section
            // without it is skipped rather than ending the path. For example, in a three-section
            // path where only the middle one lacks Structure, EnvelopePath gets two entries. Each
            // entry carries only the section and its claim; its child lists and own path stay
            // null.
            foreach (var section in (await _publicationManager.GetEnvelopePathAsync(envelope)))
            {
                var sectionClaim = (PublicationSectionPermissionFlag)  await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);
                if (sectionClaim.HasFlag(PublicationSectionPermissionFlag.Structure)) publicationEnvelopeViewModel.EnvelopePath.Add(new PublicationSectionViewModel
                {
                    Section = section,
                    Permission = sectionClaim,
                    Sections = null,
                    Envelopes = null,
                    SectionPath = null
                });
            }

            // Each other version gets its own view model with its own claim and its own path,
            // filtered by the same Structure rule as above. The versions are appended to
            // AnotherVersions in the order the manager returns them.
            foreach (var anotherEnvelope in (await _publicationManager.GetEnvelopeAnotherVersionsAsync(envelope)))
            {
                var anotherEnvelopeClaim = (PublicationEnvelopePermissionFlag) await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(applicationUser, anotherEnvelope);
                var publicationEnvelopeViewModelForAnotherSection = new PublicationEnvelopeViewModel
                {
                    Envelope = anotherEnvelope,
                    Permission = anotherEnvelopeClaim
                };
            
                foreach (var section in (await _publicationManager.GetEnvelopePathAsync(anotherEnvelope)))
                {
                    var sectionClaim = (PublicationSectionPermissionFlag)  await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(applicationUser, section);
                    if(sectionClaim.HasFlag(PublicationSectionPermissionFlag.Structure)) publicationEnvelopeViewModelForAnotherSection.EnvelopePath.Add(new PublicationSectionViewModel
                    {
                        Section = section,
                        Permission = sectionClaim,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
                publicationEnvelopeViewModel.EnvelopeDetail.AnotherVersions.Add(publicationEnvelopeViewModelForAnotherSection);
            }
            
            // Image.FromFile holds the file open until the image is disposed, so the using block
            // releases it as soon as the width and height are read. A missing or unreadable file
            // makes this call throw.
            using (var img = Image.FromFile(_publicationManager.GetImageFilePath(envelope), true))
            {
                publicationEnvelopeViewModel.EnvelopeDetail.DiagramSize = new Size(img.Width, img.Height);
            }
            
            // The scale factor is looked up in the current user's registry, which is a
            // Windows-only API. The lookup tries IMG_SCALE_FACTOR3, then IMG_SCALE_FACTOR2, then
            // IMG_SCALE_FACTOR, and finally falls back to 137. If the options key is absent,
            // OpenSubKey returns null and the ?. operator moves on to the next choice.
            object zoom = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Sparx Systems\\EA400\\EA\\OPTIONS")?.GetValue("IMG_SCALE_FACTOR3");
            if (zoom == null) zoom = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Sparx Systems\\EA400\\EA\\OPTIONS")?.GetValue("IMG_SCALE_FACTOR2") ?? Registry.CurrentUser.OpenSubKey("SOFTWARE\\Sparx Systems\\EA400\\EA\\OPTIONS")?.GetValue("IMG_SCALE_FACTOR") ?? 137;

            // The registry value only serves as the default for the configuration lookup on the
            // next line. A non-zero EaScale on the artifact overrides both. For example, with
            // EaScale 0, no Preferences:DiagramZoomX setting and none of the registry values
            // present, zoomNumber is 137 and EaSize becomes 137 by 137.
            int zoomNumber =  Convert.ToInt32(zoom);
            zoomNumber = envelope.Artifact.EaScale != 0 ? envelope.Artifact.EaScale : _configuration.GetSection("Preferences").GetValue("DiagramZoomX", zoomNumber); 
            
            publicationEnvelopeViewModel.EnvelopeDetail.EaSize = new Size(zoomNumber, zoomNumber);
            // The objects are fetched within the repository the user belongs to, not one derived
            // from the envelope.
            publicationEnvelopeViewModel.EnvelopeDetail.Objects = await _publicationManager.GetEnvelopeObjectsAsync(applicationUser.RepositoryId, envelope);

            // The (int) casts on Object["ID"] below unbox, so they throw unless the stored value
            // is a boxed int.
            publicationEnvelopeViewModel.RepositoryObject.Object = await _publicationManager.GetDiagramDataFromEnvelopeAsync(envelope);
            publicationEnvelopeViewModel.RepositoryObject.Permission = _publicationManager.GetObjectPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"]);
            var listRow = new List<List<ObjectViewModels.BundleDetail>>();
            
            // The loaded branch supplies the Type and Stereotype that choose which diagram detail
            // page applies to this user.
            RepoTreeBranch repoTreeBranch = await  _publicationManager.LoadItemAsync<int>((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.Diagram);
            
            // Each detail bundle becomes one row, and each of its items becomes one cell of height
            // 1 whose width is the item's Size. For example, two bundles holding three items and
            // one item yield rows of three cells and one cell. Every cell gets the diagram's
            // object permission.
            foreach (var detailBundle in (await _dynamicDetailManager.GetValidDetailPageForUser(applicationUser, DetailKind.Diagram, repoTreeBranch.Type, repoTreeBranch.Stereotype)).DetailBundles)
            {
                var listColumn = new List<ObjectViewModels.BundleDetail>();
      
                foreach (var detail in detailBundle.DetailBundle_DetailItems)
                {
                   
                    listColumn.Add(new ObjectViewModels.BundleDetail
                        {
                            Name = detail.DetailItem.Name,
                            Height = 1,
                            Width = detail.Size,
                            Permission = _publicationManager.GetObjectPermission((int) publicationEnvelopeViewModel.RepositoryObject.Object["ID"]),
                        });
                }
                listRow.Add(listColumn);
            }

            publicationEnvelopeViewModel.RepositoryObject.DetailBundle = listRow;
            publicationEnvelopeViewModel.RepositoryObject.Permission = _publicationManager.GetObjectPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"]);
            
            // This one-row list, keyed "Envelope", is shared as the data of both the detail tab
            // and the approve tab.
            var envelopeModel = new List<Dictionary<string, object>>
                {
                    new Dictionary<string, object>
                    {
                        {"Envelope", publicationEnvelopeViewModel.Envelope},
                    }
                };
            
            // The tabs are added in a fixed order: PublicationDetail first, PublicationApprove
            // only while the envelope awaits approval, and PublicationDiscussion last. Each tab
            // computes its permission twice, once for its header information and once for its
            // body.
            publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabsViewModels.TabViewModels
            {
                Informations = new TabsViewModels.TabInformationDetailViewModels()
                {
                    Count =  1,
                    Name = "PublicationDetail",
                    Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationDetail)
                },
                Tab = new TabsViewModels.TabDetailViewModels()
                {
                    Informations = new TabsViewModels.TabInformationDetailViewModels()
                    {
                        Name = "PublicationDetail",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationDetail)
                    },
                    BundleHeader = null,
                    RepoPropertyBundle = null,
                    Data = envelopeModel.ToPagedResult<IDictionary<string, object>>(1, 1)
                }
                
            });
            
            
            
            if (publicationEnvelopeViewModel.Envelope.Status.ID == (int) ArtifactStatus.AwaitApproval)
            {
                publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabsViewModels.TabViewModels
                {
                    Informations = new TabsViewModels.TabInformationDetailViewModels()
                    {
                        Count =  1,
                        Name = "PublicationApprove",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationApprove)
                    },
                    Tab = new TabsViewModels.TabDetailViewModels()
                    {
                        Informations = new TabsViewModels.TabInformationDetailViewModels()
                        {
                            Name = "PublicationApprove",
                            Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationApprove)
                        },
                        BundleHeader = null,
                        RepoPropertyBundle = null,
                        Data = envelopeModel.ToPagedResult<IDictionary<string, object>>(1, 1)
                    }
                });
            }
            
            // The discussions are gathered for this envelope and user, within the repository found
            // from the user's RepositoryId.
            var discussionList = (await _discussionManager.GetDiscussionsListAsync(envelope, applicationUser, await _repoManager.FindByIdAsync(applicationUser.RepositoryId)));

            var discussionModel = new List<Dictionary<string, object>>
            {
                new Dictionary<string, object>
                {
                    {"Discussions", discussionList},
                    {"Envelope", envelope}
                }
            };
            
            publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabsViewModels.TabViewModels
            {
                Informations = new TabsViewModels.TabInformationDetailViewModels()
                {
                    Count =  1,
                    Name = "PublicationDiscussion",
                    Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationDiscussion)
                },
                Tab = new TabsViewModels.TabDetailViewModels()
                {
                    Informations = new TabsViewModels.TabInformationDetailViewModels()
                    {
                        Name = "PublicationDiscussion",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"],DetailKind.PublicationDiscussion)
                    },
                    BundleHeader = null,
                    RepoPropertyBundle = null,
                    Data = discussionModel.ToPagedResult<IDictionary<string, object>>(1, 1)
                }
            });


            // The view reads the configured publication path from ViewData. When the
            // Environment:RelativePublicationPath setting is missing, the value here is null.
            ViewData["PublicationRelativePath"] =
                _configuration.GetSection("Environment").GetValue<string>("RelativePublicationPath");
            ViewData["Message"] = message;

            return View(publicationEnvelopeViewModel);
        }
    }
}
