/*
 * Manages detail pages, the bundles on those pages and the items inside each bundle, and binds
 * pages to users, groups and repositories. Most methods follow the same steps: call
 * ThrowIfDisposed, reject null or zero arguments, then pass the work to the detail store with the
 * CancellationToken property. After a bundle or page changes, they call UpdateDetailBundleAsync or
 * UpdateDetailPageAsync so the store receives the changed entity. Choosing a page for a user
 * checks the user's own pages first, then each group's pages, then the user's repository, then the
 * default pages. FiltratePages narrows each candidate list by kind, type and stereotype. Disposing
 * the manager disposes the detail store, and guarded methods throw after that.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.Infoport;
using Calvovia.AspNetCore.Identity;
using Calvovia.Extensions.DynamicDetail.Core;
using Calvovia.Models.DynamicDetailDynamicItems;

namespace Calvovia.AspNetCore.DynamicDetail
{
    /// <summary>
    /// The manager owns the detail store it is given and disposes it in Dispose(bool). The group
    /// and repository stores are only read, and only while choosing a page for a user.
    /// </summary>
    public class DynamicDetailManager : IDisposable
    {
        /// <summary>
        /// Set once by Dispose(bool) and never cleared, so every guarded method throws
        /// ObjectDisposedException from then on.
        /// </summary>
        private bool _disposed;

        public DynamicDetailManager(
            IDynamicDetailStore dynamicDetailStore,
            IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> applicationGroupStore,
            IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> repositoryStore,
            ILogger<DynamicDetailManager> logger,
            DynamicDetailErrorDescriber errors)
        {
            // Only the three stores are null-checked. The logger and error describer are kept
            // exactly as given, and the private error helpers below depend on both being set.
            DynamicDetailStore = dynamicDetailStore ?? throw new ArgumentNullException(nameof(dynamicDetailStore));
            ApplicationGroupStore = applicationGroupStore ?? throw new ArgumentNullException(nameof(applicationGroupStore));
            RepositoryStore = repositoryStore ?? throw new ArgumentNullException(nameof(repositoryStore));
            ErrorDescriber = errors;
            Logger = logger;
        }

        // Dependencies
        protected IDynamicDetailStore DynamicDetailStore { get; private set; }
        protected IApplicationGroupStore<ApplicationGroup, ApplicationUser, Repository> ApplicationGroupStore { get; private set; }
        protected IRepositoryStore<Repository, ApplicationUser, ApplicationGroup> RepositoryStore { get; private set; }
        public virtual ILogger Logger { get; set; }
        public DynamicDetailErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// Every store call goes through this property, so each call gets CancellationToken.None
        /// unless a subclass overrides it with a real token.
        /// </summary>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        // EA product related functions

        /// <summary>
        /// Gets an IQueryable collection of DetailPages if the persistence store is an IQueryableDynamicDetailStore.
        /// </summary>
        public virtual IQueryable<DetailPage> DetailPages
        {
            get
            {
                // Queryable access works only when the store also implements
                // IQueryableDynamicDetailStore. Any other store makes this getter throw
                // NotSupportedException instead of returning null.
                var queryable = DynamicDetailStore as IQueryableDynamicDetailStore;
                if (queryable == null)
                {
                    throw new NotSupportedException(DynamicDetailResources.StoreNotIQueryableDynamicDetailStore);
                }
                return queryable.DetailPages;
            }
        }

        /// <summary>
        /// Gets an IQueryable collection of DetailItems if the persistence store is an IQueryableDynamicDetailStore.
        /// </summary>
        public virtual IQueryable<DetailItem> DetailItems
        {
            get
            {
                // Uses the same store capability check as DetailPages, so both properties work or
                // both throw for a given store.
                var queryable = DynamicDetailStore as IQueryableDynamicDetailStore;
                if (queryable == null)
                {
                    throw new NotSupportedException(DynamicDetailResources.StoreNotIQueryableDynamicDetailStore);
                }
                return queryable.DetailItems;
            }
        }

        /// <summary>
        /// Binds the specified user wich given detail page
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToUserAsync(DetailPage page, ApplicationUser user)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // When the store reports that the page is already bound to the user, the store is left
            // unchanged. The method returns a failed IdentityResult carrying the user's name and
            // logs a warning.
            if (await DynamicDetailStore.IsInUserAsync(page, user, CancellationToken))
            {
                return PageNotInUserError(page, user);
            }
            DynamicDetailStore.AddToUserAsync(page, user, CancellationToken);
            // The caller gets the IdentityResult from updating the page, not a separate result for
            // the binding.
            var result = await UpdateDetailPageAsync(page);
            return result;
        }

        /// <summary>
        /// Binds the specified group wich given detail page
        /// </summary>
        /// <param name="group">ApplicationGroup</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToGroupAsync(DetailPage page, ApplicationGroup group)
        {
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Follows the same check-then-bind-then-update sequence as AddToUserAsync. An existing
            // group binding produces a failed result that carries the group's name.
            if (await DynamicDetailStore.IsInGroupAsync(page, group, CancellationToken))
            {
                return PageNotInGroupError(page, group);
            }
            DynamicDetailStore.AddToGroupAsync(page, group, CancellationToken);
            var result = await UpdateDetailPageAsync(page);
            return result;
        }

        /// <summary>
        /// Binds the specified repository wich given detail page
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToRepositoryAsync(DetailPage page, Repository repository)
        {
            ThrowIfDisposed();
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // An existing repository binding returns a failed result that carries the repository's
            // name. Otherwise the page is bound and then updated.
            if (await DynamicDetailStore.IsInRepositoryAsync(page, repository, CancellationToken))
            {
                return PageNotInRepositoryError(page, repository);
            }
            DynamicDetailStore.AddToRepositoryAsync(page, repository, CancellationToken);
            var result = await UpdateDetailPageAsync(page);
            return result;
        }

        /// <summary>
        /// Finds the UserDetailPage object that binds the user with the detailPage
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<User_DetailPage> FindUserDetailPageAsync(ApplicationUser user, DetailPage page)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Looks up the binding by the user's Id and the page's ID rather than by the entity
            // objects. What comes back when no binding exists is decided by the store.
            var userPage = await DynamicDetailStore.FindUserDetailPageAsync(user.Id, page.ID, CancellationToken);
            return userPage;
        }

        /// <summary>
        /// Finds the GroupDetailPage object that binds the group with the detailPage
        /// </summary>
        /// <param name="group">ApplicationGroup</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<Group_DetailPage> FindGroupDetailPageAsync(ApplicationGroup group, DetailPage page, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // The lookup uses the manager's CancellationToken property for the store call.
            var groupPage = await DynamicDetailStore.FindGroupDetailPageAsync(group.Id, page.ID, CancellationToken);
            return groupPage;
        }

        /// <summary>
        /// Finds the RepositoryDetailPage object that binds the repository with the detailPage
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<Repository_DetailPage> FindRepositoryDetailPageAsync(Repository repository, DetailPage page, CancellationToken cancellationToken)
        {
            ThrowIfDisposed();
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            var groupPage = await DynamicDetailStore.FindRepositoryDetailPageAsync(repository.Id, page.ID, CancellationToken);
            return groupPage;
        }

        /// <summary>
        /// Returns the DetailPages based on user
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <returns></returns>
        public virtual async Task<IList<DetailPage>> GetDetailPagesInUserAsync(ApplicationUser user)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Returns the store's list as is, with no filtering by kind, type or header flag.
            var pages = await DynamicDetailStore.GetDetailPagesInUserAsync(user, CancellationToken);
            return pages;
        }

        /// <summary>
        /// Returns the DetailPages based on group
        /// </summary>
        /// <param name="group">ApplicationGroup</param>
        /// <returns></returns>
        public virtual async Task<IList<DetailPage>> GetDetailPagesInGroupAsync(ApplicationGroup group)
        {
            ThrowIfDisposed();
            if (group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            var pages = await DynamicDetailStore.GetDetailPagesInGroupAsync(group, CancellationToken);
            return pages;
        }

        /// <summary>
        /// Returns the DetailPages based on repository
        /// </summary>
        /// <param name="repository">Repository</param>
        /// <returns></returns>
        public virtual async Task<IList<DetailPage>> GetDetailPagesInRepositoryAsync(Repository repository)
        {
            ThrowIfDisposed();
            if (repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var pages = await DynamicDetailStore.GetDetailPagesInRepositoryAsync(repository, CancellationToken);
            return pages;
        }

        public virtual async Task<User_DetailPage> GetBondToUserAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Queries by page ID and returns the binding entity rather than the user itself. The
            // group and repository variants below work the same way.
            var user = await DynamicDetailStore.GetBondToUserAsync(page.ID, CancellationToken);
            return user;
        }

        /// <summary>
        /// Gets the group bond of a DetailPage
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<Group_DetailPage> GetBondToGroupAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            var group = await DynamicDetailStore.GetBondToGroupAsync(page.ID, CancellationToken);
            return group;
        }

        /// <summary>
        /// Gets the repository bond of a DetailPage
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<Repository_DetailPage> GetBondToRepositoryAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            var repository = await DynamicDetailStore.GetBondToRepositoryAsync(page.ID, CancellationToken);
            return repository;
        }

        /// <summary>
        /// Gets the detailBundles of a page
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IList<DetailBundle>> GetDetailBundlesByDetailPageAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            var bundles = await DynamicDetailStore.GetDetailBundlesByDetailPageAsync(page, CancellationToken);
            return bundles;
        }

        /// <summary>
        /// Creates a detailPage
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> CreateDetailPageAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Creation adds no checks beyond the null guard. Any validation or key assignment is
            // left to the store's own IdentityResult.
            var result = await DynamicDetailStore.CreateDetailPageAsync(page, CancellationToken);
            return result;
        }

        /// <summary>
        /// Deletes a detailPage
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> DeleteDetailPageAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Deleting a page goes straight to the store. What happens to its bundles and bindings
            // depends on the store.
            var result = await DynamicDetailStore.DeleteDetailPageAsync(page, CancellationToken);
            return result;
        }

        /// <summary>
        /// Updates a detailPage
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> UpdateDetailPageAsync(DetailPage page)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Many mutating methods here finish by calling this method, so overriding it affects
            // the binding and reordering operations too.
            var result = await DynamicDetailStore.UpdateDetailPageAsync(page, CancellationToken);
            return result;
        }

        /// <summary>
        /// Gets the detailItems by detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IList<DetailBundle_DetailItem>> GetDetailItemsByDetailBundleAsync(DetailBundle bundle)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // Returns the join entities between the bundle and its items. These carry per-item
            // Order and Size and are what SwitchOrderInDetailItemsAsync reorders.
            var items = await DynamicDetailStore.GetDetailItemsByDetailBundleAsync(bundle, CancellationToken);
            return items;
        }

        /// <summary>
        /// Creates a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> CreateDetailBundleAsync(DetailBundle bundle)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            var result = await DynamicDetailStore.CreateDetailBundleAsync(bundle, CancellationToken);
            return result;
        }

        /// <summary>
        /// Deletes a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> DeleteDetailBundleAsync(DetailBundle bundle)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            var result = await DynamicDetailStore.DeleteDetailBundleAsync(bundle, CancellationToken);
            return result;
        }

        /// <summary>
        /// Deletes the detailBundles of a page
        /// </summary>
        /// <param name="page">DetailPage</param>
        /// <param name="isHeader">bool</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> DeleteDetailBundlesAsync(DetailPage page, bool isHeader)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // isHeader is passed straight to the store, which decides which of the page's bundles
            // it selects.
            var result = await DynamicDetailStore.DeleteDetailBundlesAsync(page, isHeader, CancellationToken);
            return result;
        }

        /// <summary>
        /// Updates a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> UpdateDetailBundleAsync(DetailBundle bundle)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // This is the save step after every item addition, removal, reorder or resize on a
            // bundle.
            var result = await DynamicDetailStore.UpdateDetailBundleAsync(bundle, CancellationToken);
            return result;
        }

        /// <summary>
        /// Add to item on a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToItemAsync(DetailBundle bundle, int itemId)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // An item id of 0 is rejected with ArgumentNullException, so 0 never counts as a real
            // item id here.
            if (itemId == 0)
            {
                throw new ArgumentNullException(nameof(itemId));
            }
            // An item can be added to a bundle at most once. If the bundle already holds the id,
            // the call throws before anything changes.
            if (await DynamicDetailStore.HasItemAsync(bundle, itemId, CancellationToken))
            {
                throw new ArgumentNullException(nameof(itemId));
            }
            // The item is linked first and the bundle is updated afterwards. The returned result
            // comes only from that update.
            await DynamicDetailStore.AddToItemAsync(bundle, itemId, CancellationToken);
            var result = await UpdateDetailBundleAsync(bundle);
            return result;
        }

        /// <summary>
        /// Add to item on a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToItemsAsync(DetailBundle bundle, int[] items)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Distinct drops repeated ids, so {4, 4, 7} links item 4 once and item 7 once instead
            // of failing on the second 4.
            foreach (var item in items.Distinct())
            {
                // Each id is checked just before it is added. If 7 is already present in {4, 7},
                // item 4 has already been linked and the bundle updated when the exception is
                // thrown.
                if (await DynamicDetailStore.HasItemAsync(bundle, item, CancellationToken))
                {
                    throw new ArgumentNullException(nameof(item));
                }
                await DynamicDetailStore.AddToItemAsync(bundle, item, CancellationToken);
                // The bundle is updated after every single addition, and once more after the loop,
                // which produces the returned result.
                var updateResult = UpdateDetailBundleAsync(bundle).Result;
            }
            var result = await UpdateDetailBundleAsync(bundle);
            return result;
        }

        /// <summary>
        /// Add to item on a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> AddToItemsDynamicAsync(DetailBundle bundle, IEnumerable<DynamicDetailItem> items)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Distinct uses the equality that DynamicDetailItem defines, and the items are handled
            // in enumeration order.
            foreach (var item in items.Distinct())
            {
                // Only items marked Deletable with a kind other than None are first created in the
                // store. Other items are expected to already carry a valid ID.
                if (item.Deletable && item.DetailDynamicKind != DetailDynamicKind.None)
                {
                    // The new item is created with the kind of the bundle's page, so
                    // bundle.DetailPage must be loaded or this line fails. The store returns the
                    // id, which is written back onto the caller's item object.
                    int id = await DynamicDetailStore.CreateDynamicItemAsync(item, bundle.DetailPage.DetailKind, CancellationToken);
                    item.ID = id;
                }
                // The duplicate check runs after creation. A freshly created item that the bundle
                // somehow already holds still throws, and the created item stays in the store.
                if (await DynamicDetailStore.HasItemAsync(bundle, item.ID, CancellationToken))
                {
                    throw new ArgumentNullException(nameof(item));
                }
                // Links the item by its ID, which is now either the one the caller supplied or the
                // one the store just assigned.
                await DynamicDetailStore.AddToItemAsync(bundle, item.ID, CancellationToken);
                var updateResult = UpdateDetailBundleAsync(bundle).Result;
            }
            var result = await UpdateDetailBundleAsync(bundle);
            return result;
        }

        /// <summary>
        /// Remove from item on a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> RemoveFromItemAsync(DetailBundle bundle, int itemId)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            if (itemId == 0)
            {
                throw new ArgumentNullException(nameof(itemId));
            }
            // This is the reverse of AddToItemAsync's rule: removing an id the bundle does not
            // hold throws ArgumentNullException, so removal only touches existing links.
            if (!await DynamicDetailStore.HasItemAsync(bundle, itemId, CancellationToken))
            {
                throw new ArgumentNullException(nameof(itemId));
            }
            await DynamicDetailStore.RemoveFromItemAsync(bundle, itemId, CancellationToken);
            var result = await UpdateDetailBundleAsync(bundle);
            return result;
        }

        /// <summary>
        /// Remove from item on a detailBundle
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> RemoveFromItemsAsync(DetailBundle bundle, IEnumerable<int> items)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            // Repeated ids are removed once. The first id not in the bundle stops the loop, and
            // the removals already made before it are kept and saved.
            foreach (var item in items.Distinct())
            {
                if (!await DynamicDetailStore.HasItemAsync(bundle, item, CancellationToken))
                {
                    throw new ArgumentNullException(nameof(item));
                }
                await DynamicDetailStore.RemoveFromItemAsync(bundle, item, CancellationToken);
                var result = await UpdateDetailBundleAsync(bundle);
            }
            var result1 = await UpdateDetailBundleAsync(bundle);
            return result1;
        }

        public virtual async Task<IdentityResult> SwitchOrderInDetailBundlesAsync(DetailPage page, int[] newOrder)
        {
            ThrowIfDisposed();
            if (page == null)
            {
                throw new ArgumentNullException(nameof(page));
            }

            // Reads the bundles fresh from the store and sets their Order values in place, so
            // those objects must be the ones the page update persists.
            var bundles = await DynamicDetailStore.GetDetailBundlesByDetailPageAsync(page, CancellationToken);
            // newOrder has to list exactly as many ids as the page has bundles. Otherwise nothing
            // is changed and ArgumentOutOfRangeException is thrown.
            if (newOrder.Length != bundles.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(page));
            }

            // Positions start at 1. For bundles with IDs 7, 3 and 9 and newOrder {9, 7, 3}, bundle
            // 9 gets Order 1, bundle 7 gets 2 and bundle 3 gets 3.
            int index = 1;
            foreach (var item in newOrder)
            {
                // SingleOrDefault throws InvalidOperationException if two bundles share an ID. An
                // id that belongs to no bundle throws ArgumentNullException partway through, after
                // earlier bundles already got new Order values in memory.
                var oldItem = bundles.SingleOrDefault(i => i.ID == item);
                if (oldItem == null)
                {
                    throw new ArgumentNullException(nameof(oldItem));
                }
                oldItem.Order = index;
                index++;
            }
            
            // The new order is saved through the page, not bundle by bundle, and the page update's
            // result is returned.
            var result = await UpdateDetailPageAsync(page);
            return result;
        }

        /// <summary>
        /// Switches the order on a list of detailBundleDetailItems
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> SwitchOrderInDetailItemsAsync(DetailBundle bundle, int[] newOrder)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // This works like SwitchOrderInDetailBundlesAsync, but it matches newOrder against
            // DetailItemID on the bundle's item links instead of bundle IDs.
            var items = await DynamicDetailStore.GetDetailItemsByDetailBundleAsync(bundle, CancellationToken);
            if (newOrder.Length != items.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(bundle));
            }

            int index = 1;
            foreach (var item in newOrder)
            {
                // For links to items 12 and 5 and newOrder {5, 12}, the link to item 5 gets Order
                // 1 and the link to item 12 gets Order 2.
                var oldItem = items.SingleOrDefault(i => i.DetailItemID == item);
                if (oldItem == null)
                {
                    throw new ArgumentNullException(nameof(oldItem));
                }
                oldItem.Order = index;
                index++;
            }

            var result = await UpdateDetailBundleAsync(bundle);
            return result;
        }

        /// <summary>
        /// Reduce the size of a detailBundleDetailItem
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> ReduceSizeAsync(DetailBundle bundle, int itemID)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            // The link is found by bundle ID and item ID. An unknown pair throws
            // ArgumentNullException before anything changes.
            var item = await DynamicDetailStore.FindDetailBundleDetailItemAsync(bundle.ID, itemID, CancellationToken);
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            // Size cannot drop below 1. A size of 2 becomes 1 and is saved, while a size of 1 is
            // left as is.
            if (item.Size > 1)
            {
                item.Size -= 1;
                var result = await UpdateDetailBundleAsync(bundle);
                return result;
            }
            // Returns a failed result with no errors attached and no store update, so callers
            // cannot tell it apart by error code.
            return IdentityResult.Failed();
        }

        /// <summary>
        /// Expand the size of a detailBundleDetailItem
        /// </summary>
        /// <param name="bundle">DetailBundle</param>
        /// <returns></returns>
        public virtual async Task<IdentityResult> ExpandSizeAsync(DetailBundle bundle, int itemID)
        {
            ThrowIfDisposed();
            if (bundle == null)
            {
                throw new ArgumentNullException(nameof(bundle));
            }

            var item = await DynamicDetailStore.FindDetailBundleDetailItemAsync(bundle.ID, itemID, CancellationToken);
            if (item == null)
            {
                throw new ArgumentNullException(nameof(item));
            }
            // Size is capped at 6. A size of 5 becomes 6 and is saved, while a size of 6 is left
            // as is and the call fails with no errors attached.
            if (item.Size < 6)
            {
                item.Size += 1;
                var result = await UpdateDetailBundleAsync(bundle);
                return result;
            }
            return IdentityResult.Failed();
        }

        /// <summary>
        /// Returns a DetailPage based on detailPageId
        /// </summary>
        /// <param name="detailPageId">int</param>
        /// <returns></returns>
        public virtual ValueTask<DetailPage> FindDetailPageByIdAsync(int detailPageId)
        {
            ThrowIfDisposed();
            // Returns the store's ValueTask directly without awaiting it. Id 0 is rejected up
            // front, so the store never sees it.
            if (detailPageId == 0)
            {
                throw new ArgumentNullException(nameof(detailPageId));
            }
            
            return DynamicDetailStore.FindDetailPageByIdAsync(detailPageId, CancellationToken);
        }

        /// <summary>
        /// Returns a DetailBundle based on detailBundleId
        /// </summary>
        /// <param name="detailBundleId">int</param>
        /// <returns></returns>
        public virtual Task<DetailBundle> FindDetailBundleByIdAsync(int detailBundleId)
        {
            ThrowIfDisposed();
            if (detailBundleId == 0)
            {
                throw new ArgumentNullException(nameof(detailBundleId));
            }
            
            // Like the page lookup, this hands back the store's task unchanged after rejecting id
            // 0.
            return DynamicDetailStore.FindDetailBundleByIdAsync(detailBundleId, CancellationToken);
        }

        /// <summary>
        /// Returns a DetailPage, with filter based on kind, type and stereotype, based on user
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <returns></returns>
        public virtual async Task<DetailPage> GetValidDetailPageForUser(ApplicationUser user, DetailKind kind, string type, string stereotype)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            // Finds the chosen page id first, then loads that page with the include flag set to
            // false, so non-header pages are loaded. If no page matches, the id is 0 and the store
            // decides what comes back.
            var detailPage = await DynamicDetailStore.FindDetailPageByIdIncludeAsync(GetValidDetailPageForUserAsync(user, kind, type, stereotype).Result, false, CancellationToken);

            return detailPage;
        }

        private async Task<int> GetValidDetailPageForUserAsync(ApplicationUser user, DetailKind kind, string type, string stereotype)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Step 1 of 4: the user's own non-header pages. A match here wins over anything in the
            // user's groups, repository or defaults.
            var pages = await DynamicDetailStore.GetValidDetailPagesWithoutHeaderInUserAsync(user, CancellationToken);

            if (pages.Any())
            {
                var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                // FirstOrDefault on an empty filtered list gives 0, so 0 means no match at this
                // level and the search moves on to the next one.
                if (pageId != 0)
                {
                    return pageId;
                }
            }

            // Step 2 of 4: groups are tried in the order the group store returns them. The first
            // group that has a matching page decides the result.
            var groups = await ApplicationGroupStore.GetGroupsInUserAsync(user, false, CancellationToken);
            foreach (var group in groups)
            {
                pages = await DynamicDetailStore.GetValidDetailPagesWithoutHeaderInGroupAsync(group, CancellationToken);
                if (pages.Any())
                {
                    var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                    if (pageId != 0)
                    {
                        return pageId;
                    }
                }
            }

            // Step 3 of 4: the user's repository, loaded through the user's RepositoryId.
            var repository = await RepositoryStore.FindByIdAsync(user.RepositoryId, CancellationToken);
            pages = await DynamicDetailStore.GetValidDetailPagesWithoutHeaderInRepositoryAsync(repository, CancellationToken);
            if (pages.Any())
            {
                var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                if (pageId != 0)
                {
                    return pageId;
                }
            }

            // Step 4 of 4: the default pages. Their filtered first id is returned even when it is
            // 0, so 0 is the "nothing found" answer.
            pages = await DynamicDetailStore.GetValidDetailPagesWithoutHeaderInDefaultAsync(CancellationToken);
            return FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
        }

        /// <summary>
        /// The header bundles of the user's page of a kind that has no type or stereotype (the
        /// search kinds); none when the user has no such page.
        /// </summary>
        public virtual async Task<DetailBundleDetailItem_CollectionWrapper> GetValidHeaderForUser(ApplicationUser user, DetailKind kind)
        {
            // Passing null for both type and stereotype means the first FiltratePages pass only
            // accepts pages of this kind that have a null type and a null stereotype.
            var detailPage = await GetValidHeaderForUser(user, kind, null, null);
            // The bundles are copied into a new list. A missing page or a page without bundles
            // yields an empty list rather than null.
            return new DetailBundleDetailItem_CollectionWrapper { DetailBundles = detailPage?.DetailBundles?.ToList() ?? new List<DetailBundle>() };
        }

        /// <summary>
        /// Returns a marked with header DetailPage, with filter based on kind, type and stereotype, based on user
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <returns></returns>
        public virtual async Task<DetailPage> GetValidHeaderForUser(ApplicationUser user, DetailKind kind, string type, string stereotype)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }
            // This is the header counterpart of GetValidDetailPageForUser: the chosen id is loaded
            // with the include flag set to true.
            var detailPage = await DynamicDetailStore.FindDetailPageByIdIncludeAsync(GetValidHeaderForUserAsync(user, kind, type, stereotype).Result, true, CancellationToken );

            return detailPage;
        }

        /// <summary>
        /// Returns a marked with header DetailPage, with filter based on kind, type and stereotype, based on user
        /// </summary>
        /// <param name="user">ApplicationUser</param>
        /// <returns></returns>
        public virtual async Task<int> GetValidHeaderForUserAsync(ApplicationUser user, DetailKind kind, string type, string stereotype)
        {
            ThrowIfDisposed();
            if (user == null)
            {
                throw new ArgumentNullException(nameof(user));
            }

            // Uses the same user, group, repository, default order as the non-header search, but
            // through the store's header-page queries.
            var pages = await DynamicDetailStore.GetValidDetailPagesWithHeaderInUserAsync(user, CancellationToken);

            if (pages.Any())
            {
                var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                if (pageId != 0)
                {
                    return pageId;
                }
            }

            // Groups are checked one by one, and the first group whose filtered list yields a
            // non-zero id ends the search.
            var groups = await ApplicationGroupStore.GetGroupsInUserAsync(user, false, CancellationToken);
            foreach (var group in groups)
            {
                pages = await DynamicDetailStore.GetValidDetailPagesWithHeaderInGroupAsync(group, CancellationToken);
                if (pages.Any())
                {
                    var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                    if (pageId != 0)
                    {
                        return pageId;
                    }
                }
            }

            // The repository comes from user.RepositoryId. Its header pages are filtered the same
            // way as the user's and the groups'.
            var repository = await RepositoryStore.FindByIdAsync(user.RepositoryId, CancellationToken);
            pages = await DynamicDetailStore.GetValidDetailPagesWithHeaderInRepositoryAsync(repository, CancellationToken);
            if (pages.Any())
            {
                var pageId = FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
                if (pageId != 0)
                {
                    return pageId;
                }
            }

            // The last fallback returns the first default header page id, or 0 when none match.
            pages = await DynamicDetailStore.GetValidDetailPagesWithHeaderInDefaultAsync(CancellationToken);
            return FiltratePages(pages, kind, type, stereotype).FirstOrDefault();
        }

        /// <summary>
        /// Filters a list of page ids in three passes, loosening the criteria each time, and
        /// returns the ids of the first pass that matches anything. Input order is kept, so callers
        /// that take the first id pick the earliest match in the store's list.
        /// </summary>
        private IList<int> FiltratePages(IList<int> pagesIds, DetailKind kind, string type, string stereotype)
        {
            var pages = new List<int>();

            if (!pages.Any())
            {
                // Pass 1 requires an exact match on kind, type and stereotype. Each page is loaded
                // from the store by its id to compare these fields.
                pages = pagesIds.Where(p => DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.DetailKind == kind &&
                                            DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.Type == type &&
                                            DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.Stereotype == stereotype)
                                .ToList();
            }

            if (!pages.Any())
            {
                // Pass 2 accepts pages of the kind and type that have no stereotype. For kind K,
                // type "Class" and stereotype "X", a page (K, "Class", null) is used when no (K,
                // "Class", "X") page exists.
                pages = pagesIds.Where(p => DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.DetailKind == kind &&
                                            DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.Type == type &&
                                            DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.Stereotype == null)
                                .ToList();
            }

            if (!pages.Any())
            {
                // Pass 3 accepts any page of the kind with no type, whatever its stereotype. A
                // page (K, null, "Y") is used only when passes 1 and 2 found nothing.
                pages = pagesIds.Where(p => DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.DetailKind == kind &&
                                            DynamicDetailStore.FindDetailPageByIdAsync(p, CancellationToken).Result.Type == null)
                                .ToList();
            }

            // An empty list comes back when even the kind-only pass finds nothing, and callers
            // then turn that into id 0.
            return pages;
        }

        // Get tabs

        /// <summary>
        /// Returns the visible tabs in a page with discriminated kind, type and stereotype
        /// </summary>
        /// <param name="kind">DetailKind</param>
        /// <param name="type">string</param>
        /// <param name="stereotype">string</param>
        /// <returns></returns>
        public virtual async Task<IEnumerable<DetailProperty>> GetTabsAsync(DetailKind kind, string type, string stereotype)
        {
            // Ignores its arguments and always returns a one-element list containing
            // DetailProperty.Discussions.
            return new List<DetailProperty>(){
                DetailProperty.Discussions
            };  
        }

        public virtual void ResetDynamicDetail()
        {
            // Passes straight to the store. Whatever reset means is defined by the store
            // implementation.
            DynamicDetailStore.ResetDynamicDetail();
        }

        #region Errors

        private IdentityResult PageNotInUserError(DetailPage page, ApplicationUser user)
        {
            // Logs with event id 6 and the page and user ids, and the result's error is built from
            // the user's UserName.
            Logger.LogWarning(6, "Page {pageID} is not in user {userId}.", page.ID, user.Id);
            return IdentityResult.Failed(ErrorDescriber.PageNotInUser(user.UserName));
        }

        private IdentityResult PageNotInGroupError(DetailPage page, ApplicationGroup group)
        {
            // Logs with the same event id 6 as the other binding errors. The error describer
            // receives the group's Name.
            Logger.LogWarning(6, "Page {pageID} is not in group {groupId}.", page.ID, group.Id);
            return IdentityResult.Failed(ErrorDescriber.PageNotInGroup(group.Name));
        }

        private IdentityResult PageNotInRepositoryError(DetailPage page, Repository repository)
        {
            // The log entry carries the repository Id, while the error returned to the caller
            // carries its Name.
            Logger.LogWarning(6, "Page {pageID} is not in repository {repositoryId}.", page.ID, repository.Id);
            return IdentityResult.Failed(ErrorDescriber.PageNotInRepository(repository.Name));
        }

        #endregion

        #region IDisposable
        /// <summary>
        /// Throws if this class has been disposed.
        /// </summary>
        protected void ThrowIfDisposed()
        {
            // Every guarded public method calls this first, so a disposed manager fails fast with
            // the concrete type's name in the exception.
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        /// <summary>
        /// Dispose this object
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed because all cleanup happens in Dispose(bool), which
            // releases the store.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// When disposing, actually dipose the store.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // The store is disposed only on the first explicit dispose. A second call skips it
            // because _disposed is already true.
            if (disposing && !_disposed)
            {
                // Allow the store to be disposed
                DynamicDetailStore.Dispose();
            }
            // The flag is set even when disposing is false, so the guards throw from then on
            // whichever way Dispose(bool) was reached.
            _disposed = true;
        }
        #endregion
    }
}
