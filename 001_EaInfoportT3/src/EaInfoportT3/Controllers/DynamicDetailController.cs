using Calvovia.AspNetCore.DynamicDetail;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Infoport;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    /// <summary>
    /// Sets the layout of a detail page (rows of items) for a user, a group or a repository, for one
    /// kind of artefact, type and stereotype. The detail views read it through InfoportManager.
    /// </summary>
    [Authorize(Policy = "RequireAdministratorRole")]
    public class DynamicDetailController(
        DynamicDetailManager dynamicDetailManager,
        UserManager<ApplicationUser> userManager,
        ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
        RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager) : CalvoviaController
    {
        /// <summary>
        /// Chooses whom the layout is for: a user or a group (picked next), or the signed-in
        /// user's current repository.
        /// </summary>
        public async Task<IActionResult> Index(DynamicDetailMV model)
        {
            model.EntityId = (await userManager.GetUserAsync(User)).RepositoryId.ToString();
            return View(model);
        }

        /// <summary>
        /// Chooses what the layout is for: an artefact, the tabs of a detail page or another header.
        /// </summary>
        public IActionResult SelectType(DynamicDetailMV model) => View(model);

        /// <summary>
        /// Chooses the artefact, tab page or header within the chosen type.
        /// </summary>
        public IActionResult SelectKind(DynamicDetailMV model) => View(model);

        /// <summary>
        /// Chooses the type and stereotype of an element or diagram the layout is for (empty for all).
        /// </summary>
        public IActionResult SelectTypeStereotype(DynamicDetailMV model) => View(model);

        /// <summary>
        /// Lists the users or the groups to pick the one the layout is set for.
        /// </summary>
        public IActionResult SelectFor(DynamicDetailMV model, CshtmlTableSetupData tableSetupData)
        {
            if (model.Enum_For == EnumDynamicDetailFor.User)
            {
                var (tableSetup, users) = this.CshtmlTable("DynamicDetailSelectForUser", userManager.Users.OrderBy(u => u.UserName).ToList(), tableSetupData, (_, list, _) => list, (_, list, _) => list);
                model.TableSetupData = tableSetup;
                model.UserList = users.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);
            }
            else
            {
                var (tableSetup, groups) = this.CshtmlTable("DynamicDetailSelectForGroup", groupManager.Groups.OrderBy(g => g.Name).ToList(), tableSetupData, (_, list, _) => list, (_, list, _) => list);
                model.TableSetupData = tableSetup;
                model.GroupList = groups.ToPagedResult(tableSetup.Paging.PageNumber, tableSetup.Paging.PageSize);
            }

            return View(model);
        }

        /// <summary>
        /// Shows the stored layout as rows (SignedList) and the items of the kind left out of it.
        /// </summary>
        public async Task<IActionResult> SetDynamicDetail(DynamicDetailMV model)
        {
            var page = await FindDetailPageAsync(model);
            model.DetailPageId = page?.ID ?? 0;
            if (page != null)
            {
                var bundles = await dynamicDetailManager.GetDetailBundlesByDetailPageAsync(page);
                foreach (var bundle in bundles.Where(b => b.IsHeader == model.IsHeader).OrderBy(b => b.Order))
                {
                    var items = (await dynamicDetailManager.GetDetailItemsByDetailBundleAsync(bundle)).OrderBy(i => i.Order).ToList();
                    if (items.Count > 0) model.SignedList.Add(items);
                }
            }

            var signed = model.SignedList.SelectMany(row => row).Select(i => i.DetailItemID).ToList();
            model.UnsignedList = dynamicDetailManager.DetailItems.Where(i => i.DetailKind == model.OriginalKind && !signed.Contains(i.ID)).OrderBy(i => i.ID).ToList();
            return View(model);
        }

        /// <summary>
        /// Stores the posted rows as the page's bundles (the page and its bond are created the first
        /// time), replacing the rows stored before; no rows remove the layout as Delete does.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> SaveDynamicDetail(DynamicDetailMV model)
        {
            if (model.DetailBundleItems.Count == 0) return await DeleteDynamicDetail(model);
            var page = await FindDetailPageAsync(model);
            if (page == null)
            {
                page = new DetailPage { Name = model.OriginalKind.ToString(), DetailKind = model.OriginalKind, Type = model.DetailType, Stereotype = model.DetailStereotype };
                await dynamicDetailManager.CreateDetailPageAsync(page);
                if (model.Enum_For == EnumDynamicDetailFor.User) await dynamicDetailManager.AddToUserAsync(page, model.ApplicationUser);
                else if (model.Enum_For == EnumDynamicDetailFor.Group) await dynamicDetailManager.AddToGroupAsync(page, model.ApplicationGroup);
                else await dynamicDetailManager.AddToRepositoryAsync(page, model.Repository);
            }

            await dynamicDetailManager.DeleteDetailBundlesAsync(page, model.IsHeader);
            foreach (var row in model.DetailBundleItems.OrderBy(r => r.Key))
            {
                var bundle = new DetailBundle { Name = page.Name + "_" + row.Key, IsHeader = model.IsHeader, DetailPageID = page.ID, DetailPage = page };
                await dynamicDetailManager.CreateDetailBundleAsync(bundle);
                var items = row.Value.OrderBy(i => i.Key).Select(i => i.Value).ToList();
                await dynamicDetailManager.AddToItemsDynamicAsync(bundle, items);
                foreach (var bundleItem in await dynamicDetailManager.GetDetailItemsByDetailBundleAsync(bundle))
                {
                    bundleItem.Size = items.First(i => i.ID == bundleItem.DetailItemID).Size;
                }
                await dynamicDetailManager.UpdateDetailBundleAsync(bundle);
            }

            model.Message = CshtmlMessages.SuccessfullySaved;
            return RedirectToAction(nameof(SetDynamicDetail), RouteValues(model));
        }

        /// <summary>
        /// Removes the stored rows, and the page with its bond once it has no rows left, so the
        /// layout of the next level (group, repository, default) applies again.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> DeleteDynamicDetail(DynamicDetailMV model)
        {
            var page = await FindDetailPageAsync(model);
            if (page != null)
            {
                await dynamicDetailManager.DeleteDetailBundlesAsync(page, model.IsHeader);
                if ((await dynamicDetailManager.GetDetailBundlesByDetailPageAsync(page)).Count == 0) await dynamicDetailManager.DeleteDetailPageAsync(page);
            }

            model.Message = CshtmlMessages.SuccessfullyRemoved;
            return RedirectToAction(nameof(SetDynamicDetail), RouteValues(model));
        }

        /// <summary>
        /// Loads the user, group or repository named by EntityId and returns its page for the kind,
        /// type and stereotype, or null.
        /// </summary>
        private async Task<DetailPage> FindDetailPageAsync(DynamicDetailMV model)
        {
            model.OriginalKind = model.Kind;
            model.IsHeader = model.Enum_Type != EnumDynamicDetailType.Artefact;
            IList<DetailPage> pages;
            if (model.Enum_For == EnumDynamicDetailFor.User)
            {
                model.ApplicationUser = await userManager.FindByIdAsync(model.EntityId);
                pages = await dynamicDetailManager.GetDetailPagesInUserAsync(model.ApplicationUser);
            }
            else if (model.Enum_For == EnumDynamicDetailFor.Group)
            {
                model.ApplicationGroup = await groupManager.FindByIdAsync(model.EntityId);
                pages = await dynamicDetailManager.GetDetailPagesInGroupAsync(model.ApplicationGroup);
            }
            else
            {
                model.Repository = await repositoryManager.FindByIdAsync(int.Parse(model.EntityId));
                pages = await dynamicDetailManager.GetDetailPagesInRepositoryAsync(model.Repository);
            }

            return pages.FirstOrDefault(p => p.DetailKind == model.OriginalKind && p.Type == model.DetailType && p.Stereotype == model.DetailStereotype);
        }

        private static object RouteValues(DynamicDetailMV model) => new
        {
            model.Enum_For, model.EntityId, model.Enum_Type, model.Enum_Artefact, model.Enum_Tab, model.Enum_Other,
            model.DetailSet, model.IsSelectedType, model.DetailType, model.DetailStereotype, model.Message
        };
    }
}
