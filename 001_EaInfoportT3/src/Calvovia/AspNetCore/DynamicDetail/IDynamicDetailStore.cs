/*
 * Declares the storage contract behind dynamic detail layouts. Detail pages are grouped into
 * bundles that hold items, and bond records tie a page to a user, a group or a repository. There
 * are bond lookups by page id, key lookups that return ValueTask, and an Include variant that
 * takes an isHeader flag. Page and bundle writes report an IdentityResult, owner bonds are added
 * through void calls, and item changes return a bare Task. The page-id queries are split by header
 * and by owner, including a default set that takes no owner.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.DynamicDetail;

/// <summary>
/// The store DynamicDetailManager works through: detail pages, their bundles and items, and the
/// bonds of pages to users, groups and repositories.
/// </summary>
public interface IDynamicDetailStore : IDisposable
{
    /// <summary>
    /// One bond lookup per owner kind, keyed by page id alone; each returns the bond record, not
    /// the page.
    /// </summary>
    Task<User_DetailPage> GetBondToUserAsync(int pageId, CancellationToken cancellationToken);
    Task<Group_DetailPage> GetBondToGroupAsync(int pageId, CancellationToken cancellationToken);
    Task<Repository_DetailPage> GetBondToRepositoryAsync(int pageId, CancellationToken cancellationToken);
    Task<IList<DetailPage>> GetDetailPagesInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default);
    Task<IList<DetailPage>> GetDetailPagesInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default);
    Task<IList<DetailPage>> GetDetailPagesInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default);
    /// <summary>
    /// Page and bundle writes report their outcome as an IdentityResult rather than a bare Task.
    /// </summary>
    Task<IdentityResult> CreateDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default);
    Task<IdentityResult> DeleteDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default);
    Task<IdentityResult> UpdateDetailPageAsync(DetailPage page, CancellationToken cancellationToken = default);
    Task<IdentityResult> CreateDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default);
    Task<IdentityResult> DeleteDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default);
    /// <summary>
    /// Deletes a page's bundles in one call rather than bundle by bundle, with isHeader passed
    /// through.
    /// </summary>
    Task<IdentityResult> DeleteDetailBundlesAsync(DetailPage page, bool isHeader, CancellationToken cancellationToken = default);
    Task<IdentityResult> UpdateDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken = default);
    Task<IList<DetailBundle>> GetDetailBundlesByDetailPageAsync(DetailPage page, CancellationToken cancellationToken);
    /// <summary>
    /// Lookups by primary key return ValueTask, while the Include variant returns Task and takes an
    /// isHeader flag that defaults to false.
    /// </summary>
    ValueTask<DetailPage> FindDetailPageByIdAsync(int pageId, CancellationToken cancellationToken);
    Task<DetailPage> FindDetailPageByIdIncludeAsync(int pageId, bool isHeader = false, CancellationToken cancellationToken = default);
    Task<DetailBundle> FindDetailBundleByIdAsync(int bundleId, CancellationToken cancellationToken);
    /// <summary>
    /// Composite-key lookups: a bundle item by bundle id and item id, and each bond by owner id and
    /// page id. User and group ids are strings; repository ids are ints.
    /// </summary>
    ValueTask<DetailBundle_DetailItem> FindDetailBundleDetailItemAsync(int DetailBundleId, int DetailItemId, CancellationToken cancellationToken);
    ValueTask<User_DetailPage> FindUserDetailPageAsync(string userId, int detailPageId, CancellationToken cancellationToken);
    ValueTask<Group_DetailPage> FindGroupDetailPageAsync(string groupId, int detailPageId, CancellationToken cancellationToken);
    ValueTask<Repository_DetailPage> FindRepositoryDetailPageAsync(int repositoryId, int detailPageId, CancellationToken cancellationToken);
    Task<bool> IsInUserAsync(DetailPage page, ApplicationUser user, CancellationToken cancellationToken = default);
    /// <summary>
    /// The owner AddTo methods return void, so they cannot be awaited, unlike AddToItemAsync and
    /// RemoveFromItemAsync, which return Task.
    /// </summary>
    void AddToUserAsync(DetailPage page, ApplicationUser user, CancellationToken cancellationToken = default);
    Task<bool> IsInGroupAsync(DetailPage page, ApplicationGroup group, CancellationToken cancellationToken = default);
    void AddToGroupAsync(DetailPage page, ApplicationGroup group, CancellationToken cancellationToken = default);
    Task<bool> IsInRepositoryAsync(DetailPage page, Repository repository, CancellationToken cancellationToken = default);
    void AddToRepositoryAsync(DetailPage page, Repository repository, CancellationToken cancellationToken = default);
    Task<IList<DetailBundle_DetailItem>> GetDetailItemsByDetailBundleAsync(DetailBundle bundle, CancellationToken cancellationToken);
    /// <summary>
    /// Item membership is checked and changed by item id against one bundle.
    /// </summary>
    Task<bool> HasItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default);
    Task AddToItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default);
    Task RemoveFromItemAsync(DetailBundle bundle, int itemId, CancellationToken cancellationToken = default);
    /// <summary>
    /// Page ids come in two families, without and with header. Each family has an overload per
    /// owner kind plus a default overload that takes no owner argument.
    /// </summary>
    Task<IList<int>> GetValidDetailPagesWithoutHeaderInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithoutHeaderInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithoutHeaderInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithoutHeaderInDefaultAsync(CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithHeaderInUserAsync(ApplicationUser user, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithHeaderInGroupAsync(ApplicationGroup group, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithHeaderInRepositoryAsync(Repository repository, CancellationToken cancellationToken = default);
    Task<IList<int>> GetValidDetailPagesWithHeaderInDefaultAsync(CancellationToken cancellationToken = default);
    /// <summary>
    /// Synchronous and parameterless; unlike every other member it takes no page, bundle or owner.
    /// </summary>
    void ResetDynamicDetail();
    /// <summary>
    /// Creates an item for the given DetailKind and returns an int, not the IdentityResult of the
    /// other create calls.
    /// </summary>
    Task<int> CreateDynamicItemAsync(DynamicDetailItem item, DetailKind kind, CancellationToken cancellationToken = default);
}
