/*
 * Builds the detail page for one publication envelope. It first loads the envelope and the
 * signed-in user, checks the user's Read flag, and stops with NotFound or Unauthorized before
 * anything is assembled. It then fills a single view model with several parts: the envelope's
 * section path, the envelope's other versions with their own paths, and the diagram's pixel size
 * and zoom. It also adds the diagram's repository object with its detail-bundle rows and tabs for
 * details, approval and discussions. The repository object is loaded before its "ID" entry is
 * read, because later permission lookups, the item load and every tab use that ID.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.ObjectViewModels;
using Calvovia.AspNetCore.Publication;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.AspNetCore.TabsViewModels;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using Calvovia.AspNetCore.DynamicDetail;
using EaInfoportT3.Discussions;
using EaInfoportT3.Models.ManageUserModels;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.Controllers
{
    public partial class PublicationController : Controller
    {
        /// <summary>
        /// The envelope lookup runs before the user lookup, so a request for an unknown id returns
        /// NotFound even when no user is signed in.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> Envelope(TableSetupData tableSetupData, int id, string message = "")
        {
            Envelope envelope = await _publicationManager.FindEnvelopeByIdAsync(id);
            if (envelope == null)
            {
                return NotFound();
            }

            ApplicationUser user = await _userManager.GetUserAsync(User);
            if (user == null)
            {
                return Unauthorized();
            }

            // The user's claims on this envelope become a flag set, and every later check on it
            // uses HasFlag.
            PublicationEnvelopePermissionFlag userPermissionFlags = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user, envelope);

            if (!(userPermissionFlags).HasFlag(PublicationEnvelopePermissionFlag.Read))
            {
                return Unauthorized();
            }

            // The AddDialog bit is cleared with "& ~", so this page never carries it for the main
            // envelope, whatever the user holds; Read|AddDialog, for example, becomes Read.
            PublicationEnvelopeViewModel publicationEnvelopeViewModel = new PublicationEnvelopeViewModel
            {
                Envelope = envelope,
                Permission = userPermissionFlags & ~PublicationEnvelopePermissionFlag.AddDialog
            };
            // These two variables are shared by the path loop below and by the nested path loop
            // inside the versions loop.
            PublicationSectionPermissionFlag sectionPermission;
            Section sectionForPath;
            // A section joins the path only when the user holds Structure on it; any other section
            // is skipped, so the path can have gaps, and the kept sections follow the order
            // GetEnvelopePathAsync returns.
            foreach (Section item in await _publicationManager.GetEnvelopePathAsync(envelope))
            {
                sectionForPath = item;
                sectionPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);

                if ((sectionPermission).HasFlag(PublicationSectionPermissionFlag.Structure))
                {
                    publicationEnvelopeViewModel.EnvelopePath.Add(new PublicationSectionViewModel
                    {
                        Section = sectionForPath,
                        Permission = sectionPermission,
                        Sections = null,
                        Envelopes = null,
                        SectionPath = null
                    });
                }
            }

            //Envelop General
            PublicationEnvelopePermissionFlag anotherEnvelopePermission;
            Envelope anotherEnvelope;
            // Each other version gets its own permission flags, with no Read check and without
            // clearing AddDialog, so every version returned is listed with whatever flags were
            // computed.
            foreach (Envelope item in await _publicationManager.GetEnvelopeAnotherVersionsAsync(envelope))
            {
                anotherEnvelope = item;
                anotherEnvelopePermission = await _publicationManager.ConvertEnvelopeClaimFlagToPermissionFlag(user,anotherEnvelope);
                
                PublicationEnvelopeViewModel publicationEnvelopeViewModelForAnotherSection = new PublicationEnvelopeViewModel
                {
                    Envelope = anotherEnvelope,
                    Permission = anotherEnvelopePermission
                };

                // The same Structure filter as the main path is applied here, this time to the
                // other version's own section path.
                foreach (Section sectionItem in await _publicationManager.GetEnvelopePathAsync(anotherEnvelope))
                {
                    sectionForPath = sectionItem;
                    sectionPermission = await _publicationManager.ConvertSectionClaimFlagToPermissionFlag(user, sectionForPath);

                    if ((sectionPermission).HasFlag(PublicationSectionPermissionFlag.Structure))
                    {
                        publicationEnvelopeViewModelForAnotherSection.EnvelopePath.Add(new PublicationSectionViewModel
                        {
                            Section = sectionForPath,
                            Permission = sectionPermission,
                            Sections = null,
                            Envelopes = null,
                            SectionPath = null
                        });
                    }
                }

                // Versions are appended in the order GetEnvelopeAnotherVersionsAsync returns them.
                publicationEnvelopeViewModel.EnvelopeDetail.AnotherVersions.Add(publicationEnvelopeViewModelForAnotherSection);
            }


            // Only width and height are kept, and the using block disposes the image right after;
            // Image.FromFile throws if the file is missing or is not a readable image.
            using (var diagramImage = Image.FromFile(_publicationManager.GetImageFilePath(envelope), true))
            {
                publicationEnvelopeViewModel.EnvelopeDetail.DiagramSize = new Size(diagramImage.Width, diagramImage.Height);
            }

            // Three registry value names are tried in order and the first non-null wins; if the
            // options key is absent, "?." yields null and the chain falls through, ending at 137
            // when nothing is found.
            object eaScale = Microsoft.Win32.Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR3") ??
                             Microsoft.Win32.Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR2") ??
                             Microsoft.Win32.Registry.CurrentUser?.OpenSubKey(@"SOFTWARE\Sparx Systems\EA400\EA\OPTIONS")?.GetValue("IMG_SCALE_FACTOR") ?? 137;

            // A DWORD registry value arrives as an int, and a string value is parsed; a
            // non-numeric string makes Convert.ToInt32 throw FormatException.
            int eaScaleDefault = Convert.ToInt32(eaScale);

            // The envelope's own EaScale wins unless it is 0; then Preferences:DiagramZoomX from
            // configuration is used, falling back to the registry value. With EaScale 0, no config
            // key and no registry values, this gives 137, while EaScale 150 gives 150.
            int eaValue = (envelope.Artifact.EaScale == 0) ? _configuration.GetSection("Preferences").GetValue("DiagramZoomX", eaScaleDefault) : envelope.Artifact.EaScale;

            // The same number is used for both width and height.
            publicationEnvelopeViewModel.EnvelopeDetail.EaSize = new Size(eaValue,eaValue);

            publicationEnvelopeViewModel.EnvelopeDetail.Objects = await _publicationManager.GetEnvelopeObjectsAsync(user.RepositoryId, envelope); //get objects from the envelope
            // The rest of the method needs this object's "ID" entry to be present and to cast to
            // int.
            publicationEnvelopeViewModel.RepositoryObject.Object = await _publicationManager.GetDiagramDataFromEnvelopeAsync(envelope);
            // This permission is set here and set again with the same call once the detail rows
            // are built.
            publicationEnvelopeViewModel.RepositoryObject.Permission = _publicationManager.GetObjectPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"]);

            // Each detail bundle becomes one row, holding one BundleDetail per item in that
            // bundle.
            List<List<BundleDetail>> listRow = new();
            // The loaded item supplies the Type and Stereotype that choose which detail page
            // applies to this user.
            RepoTreeBranch repoObj = await _publicationManager.LoadItemAsync<int>((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.Diagram);
            foreach (DetailBundle detailBundle in (await _dynamicDetailManager.GetValidDetailPageForUser(user, DetailKind.Diagram, repoObj.Type, repoObj.Stereotype)).DetailBundles)
            {
                List<BundleDetail> rows = new();
                foreach (DetailBundle_DetailItem detailItem in detailBundle.DetailBundle_DetailItems)
                {
                    // Every cell has height 1, takes its width from the detail item's Size, and
                    // gets the diagram object's own permission rather than a per-item one.
                    rows.Add(new BundleDetail
                    {
                        Name = detailItem.DetailItem.Name, Height = 1, Width = detailItem.Size,
                        Permission = _publicationManager.GetObjectPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"])
                    });
                }
                listRow.Add(rows);
            }
            publicationEnvelopeViewModel.RepositoryObject.DetailBundle = listRow;
            publicationEnvelopeViewModel.RepositoryObject.Permission = _publicationManager.GetObjectPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"]);

            // The detail tab's data is one record holding just the envelope, shown as page 1 with
            // page size 1.
            List<Dictionary<string, object>> tabData = new()
            {
                new Dictionary<string, object>
                {
                    { "Envelope", publicationEnvelopeViewModel.Envelope }
                }
            };

            publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabViewModels 
            { 
                Informations = new TabInformationDetailViewModels
                {
                    Count = 1,
                    Name = "PublicationDetail",
                    Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationDetail)
                },
                Tab = new TabDetailViewModels
                {
                    Informations = new TabInformationDetailViewModels
                    {
                        Name = "PublicationDetail",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationDetail)
                    },
                    BundleHeader = null,
                    RepoPropertyBundle = null,
                    Data = tabData.ToPagedResult<IDictionary<string, object>>(1,1)
                }
            });
            // The approval tab is added only when the envelope's status ID equals 2, and it reuses
            // the same one-record data as the detail tab.
            if (publicationEnvelopeViewModel.Envelope.Status.ID == 2)
            {
                //Approve Tabs
                publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabViewModels 
                { 
                    Informations = new TabInformationDetailViewModels
                    {
                        Count = 1,
                        Name = "PublicationApprove",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationApprove)
                    },
                    Tab = new TabDetailViewModels
                    {
                        Informations = new TabInformationDetailViewModels
                        {
                            Name = "PublicationApprove",
                            Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationApprove)
                        },
                        BundleHeader = null,
                        RepoPropertyBundle = null,
                        Data = tabData.ToPagedResult<IDictionary<string, object>>(1,1)
                    }
                });
            }

            //Tab Discussions

            IList<Models.Infoport.Discussion> discussions = await _discussionManager.GetDiscussionsListAsync(envelope,
                user, await _repoManager.FindByIdAsync(user.RepositoryId));

            // The discussion list and the envelope travel together in one record, so the
            // discussions tab again gets a single row.
            List<Dictionary<string,object>> tabData2 = new()
            {
                new Dictionary<string, object>
                {
                    { "Discussions", discussions },
                    { "Envelope", envelope },
                }
            };

            // Tabs end up in the order detail, approval when present, then discussions.
            publicationEnvelopeViewModel.RepositoryObject.Tabs.Add(new TabViewModels 
            { 
                Informations = new TabInformationDetailViewModels
                {
                    Count = 1,
                    Name = "PublicationDiscussion",
                    Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationDiscussion)
                },
                Tab = new TabDetailViewModels
                {
                    Informations = new TabInformationDetailViewModels
                    {
                        Name = "PublicationDiscussion",
                        Permission = _publicationManager.GetObjectTabPermission((int)publicationEnvelopeViewModel.RepositoryObject.Object["ID"], DetailKind.PublicationDiscussion)
                    },
                    BundleHeader = null,
                    RepoPropertyBundle = null,
                    Data = tabData2.ToPagedResult<IDictionary<string, object>>(1,1)
                }
            });

            // The view uses this setting to build links to the published files, with the folder
            // that GetImageFilePath writes them to when the key is absent.
            ViewData["PublicationRelativePath"] = _configuration.GetSection("Environment").GetValue("RelativePublicationPath", "publication");
            // The optional message is passed to the view unchanged, and it is empty when the
            // caller gives none.
            ViewData["Message"] = message;


            // The completed model goes to the default view for this action.
            return View(publicationEnvelopeViewModel);
        }
    }
}
