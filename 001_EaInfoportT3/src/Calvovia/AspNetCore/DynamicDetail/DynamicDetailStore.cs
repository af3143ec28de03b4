/*
 * Stores and queries the dynamic detail structure through one shared Entity Framework context:
 * detail pages, their ordered bundles, the ordered items inside each bundle, and the link rows
 * that tie pages to users, groups, repositories and the first Regid row. Create, delete and update
 * calls stage changes in the context and then go through SaveChanges, which commits only while
 * AutoSaveChanges is true and then cancels the shared cache key. The AddTo… and RemoveFromItem
 * calls only stage changes, so a later save commits them. The page-id lookups are cached in the
 * memory cache under that same key.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
#pragma warning disable CS8603

namespace Calvovia.AspNetCore.DynamicDetail;

public class DynamicDetailStore:IDynamicDetailStore, IDisposable, IQueryableDynamicDetailStore
{
    /// <summary>
    /// A null context throws at once; the memory cache is stored without a null check, so the
    /// cached lookups and SaveChanges need a real instance.
    /// </summary>
    public DynamicDetailStore(InfoportDbContext ipContext, IMemoryCache memoryCache)
    {
        InfoportDbContext = ipContext ?? throw new ArgumentNullException(nameof(ipContext));
        MemoryCache = memoryCache;
    }
    
    /// <summary>
    /// Holds the cached page-id lists built by the GetValidDetailPages… methods, keyed by a
    /// CACHE_KEYS prefix plus the owner id.
    /// </summary>
    private readonly IMemoryCache MemoryCache;

    public InfoportDbContext InfoportDbContext { get; private set; }
    /// <summary>
    /// Each of these set properties calls Set&lt;T&gt;() on the shared context on every access, so
    /// all of them read and stage changes in the same change tracker.
    /// </summary>
    public virtual DbSet<DetailPage> DetailPages { get { return InfoportDbContext.Set<DetailPage>(); } }

    /// <summary>
    /// Eager-loads each bundle's DetailPage, so bundles returned from here and from
    /// FindDetailBundleByIdAsync arrive with their page filled in.
    /// </summary>
    public virtual IQueryable<DetailBundle> DetailBundles { get { return InfoportDbContext.Set<DetailBundle>().Include(b => b.DetailPage); } }
    
    /// <summary>
    /// Gives the same bundle table without the Include, and the cached join queries below use this
    /// form.
    /// </summary>
    public virtual DbSet<DetailBundle> DetailBundlesTest { get { return InfoportDbContext.Set<DetailBundle>(); } }

    public virtual DbSet<DetailItem> DetailItems { get { return InfoportDbContext.Set<DetailItem>(); } }
    
    public virtual DbSet<DetailBundle_DetailItem> DetailBundle_DetailItems { get { return InfoportDbContext.Set<DetailBundle_DetailItem>(); } }
    
    public virtual DbSet<User_DetailPage> User_DetailPages { get { return InfoportDbContext.Set<User_DetailPage>(); } }
    
    public virtual DbSet<Group_DetailPage> Group_DetailPages { get { return InfoportDbContext.Set<Group_DetailPage>(); } }
    
    public virtual DbSet<Repository_DetailPage> Repository_DetailPages { get { return InfoportDbContext.Set<Repository_DetailPage>(); } } 
    
    /// <summary>
    /// Maps to the Regid_DetailPage table; the two Default lookups read it filtered by the lowest
    /// Regid ID.
    /// </summary>
    public virtual DbSet<Regid_DetailPage> Default_DetailPages { get { return InfoportDbContext.Set<Regid_DetailPage>(); } } 
    
    public virtual DbSet<Regid> Regid { get { return InfoportDbContext.Set<Regid>(); } }
    
    /// <summary>
    /// When set to false, SaveChanges does nothing, so staged adds and removes stay pending in the
    /// context, the cache key is not cancelled, and every create, update and delete call reports
    /// Success.
    /// </summary>
    public bool AutoSaveChanges { get; set; } = true;

    /// <summary>
    /// Returns the first user link row that matches the page, whatever user it belongs to, or null
    /// if the page has no user link.
    /// </summary>
    public virtual Task<User_DetailPage?> GetBondToUserAsync(int pageId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfDisposed();
        return User_DetailPages.FirstOrDefaultAsync(p => p.DetailPageID == pageId, cancellationToken);
    }
    
    public virtual Task<Group_DetailPage?> GetBondToGroupAsync(int pageId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfDisposed();
        return Group_DetailPages.FirstOrDefaultAsync(p => p.DetailPageID == pageId, cancellationToken);
    }
    
    public virtual Task<Repository_DetailPage?> GetBondToRepositoryAsync(int pageId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();

        ThrowIfDisposed();
        return Repository_DetailPages.FirstOrDefaultAsync(p => p.DetailPageID == pageId, cancellationToken);
    }

    #region DetailPage

    /// <summary>
    /// Reads the user's link rows and projects each one to its DetailPage navigation, so the result
    /// has one entry per link row.
    /// </summary>
    public virtual async Task<IList<DetailPage?>> GetDetailPagesInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(user == null) {
            throw new ArgumentNullException(nameof(user));
        }
        return await User_DetailPages.Where(up => up.UserId.Equals(user.Id)).Select(up => up.DetailPage).ToListAsync(cancellationToken);
    }
    
    public virtual async Task<IList<DetailPage?>> GetDetailPagesInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(group == null) {
            throw new ArgumentNullException(nameof(group));
        }
        return await Group_DetailPages.Where(up => up.GroupId.Equals(group.Id)).Select(up => up.DetailPage).ToListAsync(cancellationToken);
    }
    
    public virtual async Task<IList<DetailPage?>> GetDetailPagesInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(repository == null) {
            throw new ArgumentNullException(nameof(repository));
        }
        return await Repository_DetailPages.Where(up => up.RepositoryID.Equals(repository.Id)).Select(up => up.DetailPage).ToListAsync(cancellationToken);
    }

    /// <summary>
    /// Follows the same pattern as every create, update and delete method here: stage the change,
    /// save, and turn a DbUpdateConcurrencyException into IdentityResult.Failed() with no error
    /// entries.
    /// </summary>
    public virtual async Task<IdentityResult> CreateDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        InfoportDbContext.Add(page);
        // Only concurrency failures are caught; any other exception from the save reaches the
        // caller, and the entity stays tracked.
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    public virtual async Task<IdentityResult> DeleteDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        InfoportDbContext.Remove(page);
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    public virtual async Task<IdentityResult> UpdateDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        // Update marks every property of the page as modified, so the save writes all of its
        // columns, not just the changed ones.
        InfoportDbContext.Attach(page);
        InfoportDbContext.Update(page);
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    #endregion

    #region DetailBundle

    public virtual async Task<IdentityResult> CreateDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }

        // Reads every bundle of the same page with its current Order from the database, highest
        // first, so staged bundles that are not yet saved are not counted.
        var highestBundle = DetailBundles.Where(b => b.DetailPageID.Equals(bundle.DetailPageID)).OrderByDescending(i => i.Order).ToList();
        var i = highestBundle.Any() ? highestBundle.First().Order : 0;
        // The new bundle goes after the current highest one: with orders 1, 2 and 3 on the page it
        // gets 4, and on an empty page it gets 0 + 1 = 1.
        bundle.Order = i + 1;

        InfoportDbContext.Add(bundle);
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    public virtual async Task<IdentityResult> DeleteDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        // Moves up the bundles that came after the deleted one to close the gap. Deleting order 2
        // from 1, 2, 3, 4 turns 3 into 2 and 4 into 3; the tracked bundles are written in the same
        // save.
        var higherBundles = DetailBundles.Where(b => b.DetailPageID.Equals(bundle.DetailPageID) && b.Order > bundle.Order).ToList();
        foreach(var detailBundle in higherBundles)
        {
            detailBundle.Order--;
        }
        // Only the bundle's items flagged Deletable are removed along with it; items that are not
        // deletable stay in the DetailItems table.
        var dynamicItems = await GetDynamicItemsForBundle(bundle);
        InfoportDbContext.RemoveRange(dynamicItems);
        InfoportDbContext.Remove(bundle);
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    /// <summary>
    /// Removes every bundle of the page whose IsHeader matches, together with each bundle's
    /// deletable items, and commits them all in a single save.
    /// </summary>
    public virtual async Task<IdentityResult> DeleteDetailBundlesAsync(DetailPage page, bool isHeader, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        var detailBundles = DetailBundles.Where(b => b.DetailPageID.Equals(page.ID) && b.IsHeader == isHeader).ToList();
        foreach (var detailBundle in detailBundles)
        {
            var dynamicItems = await GetDynamicItemsForBundle(detailBundle);
            InfoportDbContext.RemoveRange(dynamicItems);
            InfoportDbContext.Remove(detailBundle);
        }

        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    public virtual async Task<IdentityResult> UpdateDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        InfoportDbContext.Attach(bundle);
        InfoportDbContext.Update(bundle);
        try {
            await SaveChanges(cancellationToken);
        } catch (DbUpdateConcurrencyException) {
            return IdentityResult.Failed();
        }
        return IdentityResult.Success;
    }

    public virtual async Task<IList<DetailBundle?>> GetDetailBundlesByDetailPageAsync(DetailPage page, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        return await DetailBundles.Where(b => b.DetailPageID == page.ID).ToListAsync(cancellationToken);
    }

    #endregion

    #region DetailPage Methods

    /// <summary>
    /// FindAsync returns an already tracked page without a query and otherwise loads it by primary
    /// key, with no related bundles.
    /// </summary>
    public virtual ValueTask<DetailPage?> FindDetailPageByIdAsync(int pageId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        return DetailPages.FindAsync(new object[] { pageId }, cancellationToken);
    }
    
    public virtual async Task<DetailPage?> FindDetailPageByIdIncludeAsync(int pageId, bool isHeader = false, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // AsSplitQuery loads the page, its bundles, their link rows and the items in separate SQL
        // statements instead of one wide join.
        var detailPage = await DetailPages
            .Include(db => db.DetailBundles)
            .ThenInclude(dbdi => dbdi.DetailBundle_DetailItems)
            .ThenInclude(di => di.DetailItem)
            .AsSplitQuery()
            .FirstOrDefaultAsync(p => p.ID == pageId, cancellationToken);
        
        if (detailPage == null)
        {
            return null;
        }
        #pragma warning disable CS8602
        // An unknown pageId returns null above, so detailPage is set from here on.
        detailPage.DetailBundles = detailPage.DetailBundles.OrderBy(b => b.Order).ToList();        
        foreach (var detailBundle in detailPage.DetailBundles)
        {
            detailBundle.DetailBundle_DetailItems = detailBundle.DetailBundle_DetailItems.OrderBy(i => i.Order).ToList();
        }
        #pragma warning restore CS8602 
        // The caller gets a new DetailPage that is not tracked, holding only the bundles whose
        // IsHeader matches; the bundle objects in it are still the tracked instances.
        return new DetailPage
        {
            Name = detailPage.Name, DetailKind = detailPage.DetailKind, ID = detailPage.ID, Type = detailPage.Type,
            Stereotype = detailPage.Stereotype, DetailBundles = detailPage.DetailBundles.Where(b => b.IsHeader == isHeader).ToList()
        };
    }
    
    #endregion
    
    #region DetailBundle Methods

    public virtual Task<DetailBundle?> FindDetailBundleByIdAsync(int bundleId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // Uses the DetailBundles query, so the returned bundle has its DetailPage loaded, and an
        // unknown id gives null.
        return DetailBundles.FirstOrDefaultAsync(p => p.ID == bundleId, cancellationToken);
    }

    #endregion
    
    #region DetailItem Methods

    protected virtual ValueTask<DetailItem?> FindDetailItemByIdAsync(int itemId, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        return DetailItems.FindAsync(new object[] { itemId }, cancellationToken);
    }
    
    #endregion
    
    #region DetailBundle_DetailItem Methods

    /// <summary>
    /// The key values must be passed in the order the entity's composite key declares, bundle first
    /// and then item; unlike the methods above, this and the three link finders below run no
    /// disposal or cancellation check.
    /// </summary>
    public virtual ValueTask<DetailBundle_DetailItem?> FindDetailBundleDetailItemAsync(int DetailBundleId, int DetailItemId, CancellationToken cancellationToken)
    {
        return DetailBundle_DetailItems.FindAsync(new object[] { DetailBundleId, DetailItemId }, cancellationToken);
    }
    
    #endregion
    
    #region User_DetailPage Methods
    public virtual ValueTask<User_DetailPage?> FindUserDetailPageAsync(string userId, int detailPageId, CancellationToken cancellationToken)
    {
        return User_DetailPages.FindAsync(new object[] { userId, detailPageId }, cancellationToken);
    }
    
    #endregion
    
    #region Group_DetailPage Methods
    public virtual ValueTask<Group_DetailPage?> FindGroupDetailPageAsync(string groupId, int detailPageId, CancellationToken cancellationToken)
    {
        return Group_DetailPages.FindAsync(new object[] { groupId, detailPageId }, cancellationToken);
    }
    
    #endregion
    
    #region Repository_DetailPage Methods
    public virtual ValueTask<Repository_DetailPage?> FindRepositoryDetailPageAsync(int repositoryId, int detailPageId, CancellationToken cancellationToken)
    {
        return Repository_DetailPages.FindAsync(new object[] { repositoryId, detailPageId }, cancellationToken);
    }
    
    #endregion

    #region IDetailStorePageInUser
   
    public virtual async Task<bool> IsInUserAsync(DetailPage page, ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(user == null) {
            throw new ArgumentNullException(nameof(user));
        }
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        // A link row is looked up by its composite key of user id and page id; true only if that
        // exact pairing exists.
        return await FindUserDetailPageAsync(user.Id, page.ID, cancellationToken) != null;
    }

    /// <summary>
    /// Despite the name, this method is synchronous and returns void; it only stages a new link
    /// row, which is written by the next SaveChanges the context receives.
    /// </summary>
    public virtual void AddToUserAsync(DetailPage page, ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        if(user == null) {
            throw new ArgumentNullException(nameof(user));
        }
        User_DetailPages.Add(CreateUserDetailPage(user, page));
    }
    
    #endregion
    
    #region IDetailStorePageInGroup

    /// <summary>
    /// Works like IsInUserAsync, but with the group id as the first key value.
    /// </summary>
    public virtual async Task<bool> IsInGroupAsync(DetailPage page, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(group == null) {
            throw new ArgumentNullException(nameof(group));
        }
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        return await FindGroupDetailPageAsync(group.Id, page.ID, cancellationToken) != null;
    }

    /// <summary>
    /// Like AddToUserAsync, this only stages the group link row and does not save it.
    /// </summary>
    public virtual void AddToGroupAsync(DetailPage page, ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        if(group == null) {
            throw new ArgumentNullException(nameof(group));
        }
        Group_DetailPages.Add(CreateGroupDetailPage(group, page));
    }
    #endregion
    
    #region IDetailStorePageInRepository

    public virtual async Task<bool> IsInRepositoryAsync(DetailPage page, Repository repository, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(repository == null) {
            throw new ArgumentNullException(nameof(repository));
        }
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        return await FindRepositoryDetailPageAsync(repository.Id, page.ID, cancellationToken) != null;
    }

    /// <summary>
    /// Stages the repository link row without saving; a duplicate pairing is not checked here.
    /// </summary>
    public virtual void AddToRepositoryAsync(DetailPage page, Repository repository, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(page == null) {
            throw new ArgumentNullException(nameof(page));
        }
        if(repository == null) {
            throw new ArgumentNullException(nameof(repository));
        }
        Repository_DetailPages.Add(CreateRepositoryDetailPage(repository, page));
    }
    #endregion

    #region User_DetailPage Creators

    /// <summary>
    /// Builds a link row from the two ids only, so the page must already have its ID assigned,
    /// which means it must already be saved.
    /// </summary>
    protected virtual User_DetailPage CreateUserDetailPage(ApplicationUser user, DetailPage detailPage) { 
        return new User_DetailPage { UserId = user.Id, DetailPageID = detailPage.ID };
    }
    
    #endregion
    
    #region Group_DetailPage Creators

    protected virtual Group_DetailPage CreateGroupDetailPage(ApplicationGroup group, DetailPage detailPage) { 
        return new Group_DetailPage { GroupId = group.Id, DetailPageID = detailPage.ID };
    }
    #endregion
    
    #region Repository_DetailPage Creators

    protected virtual Repository_DetailPage CreateRepositoryDetailPage(Repository repository, DetailPage detailPage) { 
        return new Repository_DetailPage { RepositoryID = repository.Id, DetailPageID = detailPage.ID };
    }
    #endregion

    #region IDetailStoreBundleItem

    /// <summary>
    /// Returns the bundle's link rows with their DetailItem loaded, in database order, not sorted
    /// by Order.
    /// </summary>
    public virtual async Task<IList<DetailBundle_DetailItem?>> GetDetailItemsByDetailBundleAsync(DetailBundle? bundle, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        return await DetailBundle_DetailItems.Where(i => i.DetailBundleID.Equals(bundle.ID)).Include(i => i.DetailItem).ToListAsync(cancellationToken);
    }
    
    public virtual async Task<IList<DetailBundle_DetailItem?>> GetDeletableDetailItemsByDetailBundleAsync(DetailBundle? bundle, CancellationToken cancellationToken) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        // Same as the query above, but only rows whose item is flagged Deletable.
        return await DetailBundle_DetailItems.Where(i => i.DetailBundleID.Equals(bundle.ID)).Include(i => i.DetailItem).Where(i => i.DetailItem.Deletable).ToListAsync(cancellationToken);
    }

    public virtual async Task<bool> HasItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        // An itemId of 0 counts as missing and throws ArgumentNullException, even though the
        // argument is an int.
        if(itemId == 0) {
            throw new ArgumentNullException(nameof(itemId));
        }
        return await FindDetailBundleDetailItemAsync(bundle.ID, itemId, cancellationToken) != null;
    }

    /// <summary>
    /// The item must exist, or an InvalidOperationException is thrown. The new link row is only
    /// staged and gets the next Order in the bundle; no save runs here.
    /// </summary>
    public virtual async Task AddToItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        if(itemId == 0) {
            throw new ArgumentNullException(nameof(itemId));
        }
        var item = await FindDetailItemByIdAsync(itemId, cancellationToken);
        if(item == null) {
            throw new InvalidOperationException();
        }

        // Takes the highest Order among the bundle's saved link rows, or 0 if there are none; the
        // pre-increment below makes the new row 1 higher, for example 5 when the highest is 4.
        var highestItem = DetailBundle_DetailItems.Where(b => b.DetailBundleID.Equals(bundle.ID)).OrderByDescending(i => i.Order).ToList();
        var i = highestItem.Any() ? highestItem.First().Order : 0;
        
        DetailBundle_DetailItems.Add(CreateDetailBundleDetailItem(bundle, item, ++i));
    }

    /// <summary>
    /// Returns without any change when the item or its link to the bundle is not found; otherwise
    /// it stages the removal and renumbering without saving.
    /// </summary>
    public virtual async Task RemoveFromItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default(CancellationToken)) {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(bundle == null) {
            throw new ArgumentNullException(nameof(bundle));
        }
        if(itemId == 0) {
            throw new ArgumentNullException(nameof(itemId));
        }
        var item = await FindDetailItemByIdAsync(itemId, cancellationToken);
        if(item != null) {
            var bundleItem = await FindDetailBundleDetailItemAsync(bundle.ID, itemId, cancellationToken);
            if(bundleItem != null) {
                // Closes the gap left by the removed row: removing order 2 from 1, 2, 3 turns 3
                // into 2.
                var higherItems = DetailBundle_DetailItems.Where(b => b.DetailBundleID.Equals(bundle.ID) && b.Order > bundleItem.Order).ToList();
                foreach(var item2 in higherItems)
                {
                    item2.Order--;
                }
                DetailBundle_DetailItems.Remove(bundleItem);
            }
        }
    }

    /// <summary>
    /// Every new link row starts with Size 1; the bundle and item are used without a null check,
    /// and AddToItemAsync only passes a bundle and item it has already checked.
    /// </summary>
    protected virtual DetailBundle_DetailItem CreateDetailBundleDetailItem(DetailBundle? bundle, DetailItem? item, int order) { 
        return new DetailBundle_DetailItem
               {
                DetailBundleID = bundle.ID, DetailItemID = item.ID, Order = order, Size = 1
               };
    }

    #endregion

    #region IDetailStoreBasic

    public virtual async Task<IList<int>> GetValidDetailPagesWithoutHeaderInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(user == null) {
            throw new ArgumentNullException(nameof(user));
        }
        // Caches the list per user id; the factory only runs when no entry exists under that key,
        // so later calls return the stored list until it is removed.
        var result = await MemoryCache.GetOrCreateAsync<List<int>>(CACHE_KEYS.GetValidDetailPagesWithoutHeaderInUser + user.Id, async (entry) => {
            // A page id is returned only if the user is linked to the page and the page has a
            // non-header bundle with at least one item; with no Distinct, the id appears once for
            // each matching item, so three such items give it three times.
            var temp = await(from u_dp
                in User_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di
                        in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(false) &&
                              u_dp.UserId.Equals(user.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);

        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithoutHeaderInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(group == null) {
            throw new ArgumentNullException(nameof(group));
        }
        // Same join as the user version, but starting from group links and cached per group id.
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithoutHeaderInGroup + group.Id, async (entry) => {
            var temp = await(from u_dp
                in Group_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di
                        in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(false) && 
                              u_dp.GroupId.Equals(@group.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);

        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithoutHeaderInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default(CancellationToken)) 
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(repository == null) 
        {
            throw new ArgumentNullException(nameof(repository));
        }
        // Same join again, starting from repository links and cached per repository id.
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithoutHeaderInRepository + repository.Id, async (entry) => {
            var temp = await(from u_dp
                in Repository_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(false) && 
                              u_dp.RepositoryID.Equals(repository.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithoutHeaderInDefaultAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // Picks the Regid with the lowest ID; if that table is empty, FirstOrDefault returns null
        // and reading .ID throws a NullReferenceException.
        var regidID = Regid.OrderBy(r => r.ID).FirstOrDefault().ID;
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithoutHeaderInDefault + regidID, async (entry) =>
        {
            // No bundle, item or header filter applies here, so this returns the same ids as
            // GetValidDetailPagesWithHeaderInDefaultAsync, but under its own cache key.
            var temp = await Default_DetailPages.Where(up => up.RegidID.Equals(regidID)).Select(up => up.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
        return result;
    }
    public virtual async Task<IList<int>> GetValidDetailPagesWithHeaderInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(user == null) {
            throw new ArgumentNullException(nameof(user));
        }
        // Same as the user version above, except that only header bundles (IsHeader true) count.
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithHeaderInUser + user.Id, async (entry) => {
            var temp = await(from u_dp
                in User_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di
                        in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(true) &&
                              u_dp.UserId.Equals(user.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);

        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithHeaderInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(group == null) {
            throw new ArgumentNullException(nameof(group));
        }
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithHeaderInGroup + group.Id, async (entry) => {
            var temp = await(from u_dp
                in Group_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di
                        in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(true) && 
                              u_dp.GroupId.Equals(@group.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);

        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithHeaderInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default(CancellationToken)) 
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(repository == null) {
            throw new ArgumentNullException(nameof(repository));
        }
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithHeaderInRepository + repository.Id, async (entry) => {
            var temp = await(from u_dp
                in Repository_DetailPages
                        join db
                        in DetailBundlesTest on u_dp.DetailPageID equals db.DetailPageID
                        join db_di
                        in DetailBundle_DetailItems on db.ID equals db_di.DetailBundleID
                        join di in DetailItems on db_di.DetailItemID equals di.ID
                        where db.IsHeader.Equals(true) && 
                              u_dp.RepositoryID.Equals(repository.Id)
                        select u_dp.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
        return result;
    }
    
    public virtual async Task<IList<int>> GetValidDetailPagesWithHeaderInDefaultAsync(CancellationToken cancellationToken = default(CancellationToken))
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        // Uses the same lowest-ID Regid rule and the same empty-table behavior as the
        // without-header default lookup.
        var regidID = Regid.OrderBy(r => r.ID).FirstOrDefault().ID;
        var result = await MemoryCache.GetOrCreateAsync(CACHE_KEYS.GetValidDetailPagesWithHeaderInDefault + regidID, async (entry) =>
        {
            var temp = await Default_DetailPages.Where(up => up.RegidID.Equals(regidID)).Select(up => up.DetailPageID).ToListAsync();
            return temp;
        }, CACHE_KEYS.CancellationTokenDynamicDetailStore);
        return result;
    }
    #endregion
    
    #region Dynamic Detail Override

    /// <summary>
    ///     Resets the Dynamic Detail structure to default values.
    /// </summary>
    public virtual void ResetDynamicDetail()
    {
        // Calls the initializer's removal step on the shared context before its definition step.
        DbInitializer.RemoveDynamicDetail(InfoportDbContext);
        DbInitializer.DefineDynamicDetail(InfoportDbContext);
    }

    public virtual async Task<int> CreateDynamicItemAsync(DynamicDetailItem item, DetailKind kind, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }

        // Copies the deletable flag, dynamic kind and name from the input and adds the DetailKind
        // given by the caller.
        var detailItem = new DetailItem
        {
            Deletable = item.Deletable,
            DetailDynamicKind = item.DetailDynamicKind,
            Name = item.Name,
            DetailKind = kind
        };
        DetailItems.Add(detailItem);

        await SaveChanges(cancellationToken);

        // The ID is read after the save so that the value the database generated is returned; this
        // method does not catch concurrency exceptions, so they reach the caller.
        return detailItem.ID;
    }

    /// <summary>
    ///     Removes a <see cref="DetailItem"/> from the database.
    /// </summary>
    public virtual async Task DeleteDynamicItemAsync(DetailItem item, CancellationToken cancellationToken = default)
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if (item == null)
        {
            throw new ArgumentNullException(nameof(item));
        }
        // Removes only the item row and saves at once; link rows pointing at the item are not
        // touched here.
        DetailItems.Remove(item);
        await SaveChanges(cancellationToken);
    }

    private async Task<IList<DetailItem>> GetDynamicItemsForBundle(DetailBundle detailBundle, CancellationToken cancellationToken = default) 
    {
        cancellationToken.ThrowIfCancellationRequested();
        ThrowIfDisposed();
        if(detailBundle == null) {
            throw new ArgumentNullException(nameof(detailBundle));
        }
        // Goes from the bundle's link rows to their items and keeps only the deletable ones, which
        // are what both bundle-delete methods remove.
        return await DetailBundle_DetailItems.Include(i => i.DetailItem).Where(i => i.DetailBundleID == detailBundle.ID).Where(i => i.DetailItem.Deletable).Select(i => i.DetailItem).ToListAsync(cancellationToken);
    }

    #endregion
    
    /// <summary>
    /// This is the single commit point: if AutoSaveChanges is false nothing is written and the
    /// cache stays as it is.
    /// </summary>
    protected async Task SaveChanges(CancellationToken cancellationToken)
    {
        if (AutoSaveChanges)
        {
            await InfoportDbContext.SaveChangesAsync(cancellationToken);
            // Runs only after a successful save, using the same key that every cached page-id list
            // passes when it is created.
            MemoryCache.Cancel(CACHE_KEYS.CancellationTokenDynamicDetailStore);
        }
    }

    #region IDisposible

    /// <summary>
    /// Disposal only sets the flag that ThrowIfDisposed checks; the injected context and cache are
    /// left as they are.
    /// </summary>
    public void Dispose() => _disposed = true;

    #endregion

    #region Helper Methods
    private bool _disposed;

    /// <summary>
    /// Throws ObjectDisposedException named after the runtime type, so a subclass reports its own
    /// name.
    /// </summary>
    protected void ThrowIfDisposed()
    {
        if (_disposed)
        {
            throw new ObjectDisposedException(GetType().Name);
        }
    }
    
    #endregion
}
