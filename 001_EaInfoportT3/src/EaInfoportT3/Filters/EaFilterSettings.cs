/*
 * Stores, caches and edits per-repository filters that reject elements by scope. Each
 * EaFilterSettings row, keyed by repository and element type, holds a FilterScope flag set whose
 * set flags are the scopes the predicate rejects. FilterEnumerableManager reads and writes the
 * three rows for attributes, operations and objects through FilterEnumerableStore, turning flags
 * into view-model checkboxes and back with inverted meaning. The store serves rows from
 * IMemoryCache, inserting a default row on first read. After each successful save, it calls Cancel
 * on the cache with the element-type-plus-repository string that GetFilterSettingsAsync also
 * passes when creating the entry.
 */
using EaInfoportT3.Filters.ByScope;
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;
using EaInfoportT3.Data;
using Calvovia.AspNetCore.Model;
using EaInfoportT3.Extensions;
using EaInfoportT3.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace EaInfoportT3.Filters
{
    /// <summary>
    /// One row per repository and element type, the two values FindFilterSettingsAsync uses as the
    /// key; a newly created row sets only these, leaving FilterScope at the enum default.
    /// </summary>
    [Serializable]
    public class EaFilterSettings
    {
        public int RepositoryId { get; set; }
        public ElementType ElementType { get; set; }
        public FilterScope FilterScope { get; set; }
    }

    /// <summary>
    /// Maps the three stored rows of a repository to the FilterRepoMV form and back; a checked box
    /// corresponds to its flag being clear.
    /// </summary>
    public class FilterEnumerableManager
    {
        private readonly FilterEnumerableStore _filterEnumerableStore;

        public FilterEnumerableManager(FilterEnumerableStore filterEnumerableStore)
        {
            _filterEnumerableStore = filterEnumerableStore;
        }

        /// <summary>
        /// Each row's flags are rebuilt from scratch and saved with its own SaveChanges call, in
        /// attribute, operation, object order.
        /// </summary>
        public async Task SaveFilters(int repositoryId, FilterRepoMV filterRepoMV)
        {
            var attributFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Attribute);
            var operationFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Operation);
            var objectFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Object);


            // The reset is needed because the steps below only add flags; otherwise a scope
            // unchecked earlier and checked now would stay set. Example: Public and Internal
            // unchecked gives Public|Internal. Operations and objects repeat this sequence below.
            attributFilter.FilterScope = FilterScope.None;
            if (!filterRepoMV.AttributeFilterRepoMV.PublicScope)
            {
                attributFilter.FilterScope |= FilterScope.Public;
            }
            if (!filterRepoMV.AttributeFilterRepoMV.PrivateScope)
            {
                attributFilter.FilterScope |= FilterScope.Private;
            }
            if (!filterRepoMV.AttributeFilterRepoMV.ProtectedScope)
            {
                attributFilter.FilterScope |= FilterScope.Protected;
            }
            if (!filterRepoMV.AttributeFilterRepoMV.PackageScope)
            {
                attributFilter.FilterScope |= FilterScope.Package;
            }
            if (!filterRepoMV.AttributeFilterRepoMV.ProtectedInternalScope)
            {
                attributFilter.FilterScope |= FilterScope.ProtectedInternal;
            }
            if (!filterRepoMV.AttributeFilterRepoMV.InternalScope)
            {
                attributFilter.FilterScope |= FilterScope.Internal;
            }
            await _filterEnumerableStore.UpdateFilter(attributFilter);

            operationFilter.FilterScope = FilterScope.None;
            if (!filterRepoMV.OperationFilterRepoMV.PublicScope)
            {
                operationFilter.FilterScope |= FilterScope.Public;
            }
            if (!filterRepoMV.OperationFilterRepoMV.PrivateScope)
            {
                operationFilter.FilterScope |= FilterScope.Private;
            }
            if (!filterRepoMV.OperationFilterRepoMV.ProtectedScope)
            {
                operationFilter.FilterScope |= FilterScope.Protected;
            }
            if (!filterRepoMV.OperationFilterRepoMV.PackageScope)
            {
                operationFilter.FilterScope |= FilterScope.Package;
            }
            if (!filterRepoMV.OperationFilterRepoMV.ProtectedInternalScope)
            {
                operationFilter.FilterScope |= FilterScope.ProtectedInternal;
            }
            if (!filterRepoMV.OperationFilterRepoMV.InternalScope)
            {
                operationFilter.FilterScope |= FilterScope.Internal;
            }
            await _filterEnumerableStore.UpdateFilter(operationFilter);

            objectFilter.FilterScope = FilterScope.None;
            if (!filterRepoMV.ObjectFilterRepoMV.PublicScope)
            {
                objectFilter.FilterScope |= FilterScope.Public;
            }
            if (!filterRepoMV.ObjectFilterRepoMV.PrivateScope)
            {
                objectFilter.FilterScope |= FilterScope.Private;
            }
            if (!filterRepoMV.ObjectFilterRepoMV.ProtectedScope)
            {
                objectFilter.FilterScope |= FilterScope.Protected;
            }
            if (!filterRepoMV.ObjectFilterRepoMV.PackageScope)
            {
                objectFilter.FilterScope |= FilterScope.Package;
            }
            if (!filterRepoMV.ObjectFilterRepoMV.ProtectedInternalScope)
            {
                objectFilter.FilterScope |= FilterScope.ProtectedInternal;
            }
            if (!filterRepoMV.ObjectFilterRepoMV.InternalScope)
            {
                objectFilter.FilterScope |= FilterScope.Internal;
            }
            await _filterEnumerableStore.UpdateFilter(objectFilter);

        }

        /// <summary>
        /// Returns null if any row is missing; otherwise each box is the negation of its flag, the
        /// inverse of SaveFilters, so saving the result leaves the six scope flags unchanged.
        /// </summary>
        public async Task<FilterRepoMV> GetFilters(int repositoryId)
        {
            var attributFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Attribute);
            var operationFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Operation);
            var objectFilter = await _filterEnumerableStore.GetFilterSettingsAsync(repositoryId, ElementType.Object);

            if(attributFilter == null || operationFilter == null || objectFilter == null)
            {
                return null;
            }

            return new FilterRepoMV
            {
                AttributeFilterRepoMV = new AttributeFilterRepoMV
                {
                    PrivateScope = !attributFilter.FilterScope.HasFlag(FilterScope.Private),
                    ProtectedScope = !attributFilter.FilterScope.HasFlag(FilterScope.Protected),
                    PublicScope = !attributFilter.FilterScope.HasFlag(FilterScope.Public),
                    PackageScope = !attributFilter.FilterScope.HasFlag(FilterScope.Package),
                    InternalScope = !attributFilter.FilterScope.HasFlag(FilterScope.Internal),
                    ProtectedInternalScope = !attributFilter.FilterScope.HasFlag(FilterScope.ProtectedInternal)
                },
                OperationFilterRepoMV = new OperationFilterRepoMV
                {
                    PrivateScope = !operationFilter.FilterScope.HasFlag(FilterScope.Private),
                    ProtectedScope = !operationFilter.FilterScope.HasFlag(FilterScope.Protected),
                    PublicScope = !operationFilter.FilterScope.HasFlag(FilterScope.Public),
                    PackageScope = !operationFilter.FilterScope.HasFlag(FilterScope.Package),
                    InternalScope = !operationFilter.FilterScope.HasFlag(FilterScope.Internal),
                    ProtectedInternalScope = !operationFilter.FilterScope.HasFlag(FilterScope.ProtectedInternal)
                },
                ObjectFilterRepoMV = new ObjectFilterRepoMV
                {
                    PrivateScope = !objectFilter.FilterScope.HasFlag(FilterScope.Private),
                    ProtectedScope = !objectFilter.FilterScope.HasFlag(FilterScope.Protected),
                    PublicScope = !objectFilter.FilterScope.HasFlag(FilterScope.Public),
                    PackageScope = !objectFilter.FilterScope.HasFlag(FilterScope.Package),
                    InternalScope = !objectFilter.FilterScope.HasFlag(FilterScope.Internal),
                    ProtectedInternalScope = !objectFilter.FilterScope.HasFlag(FilterScope.ProtectedInternal)
                }
            };
        }
    }

    public class FilterEnumerableStore
    {
        /// <summary>
        /// An item passes only when its Scope string differs from the Name of the DisplayAttribute
        /// on the given FilterScope member, so matching is on that display text, not the enum name.
        /// </summary>
        private static readonly Func<IObjectWithScope, FilterScope, bool> FuncCheckScope = (IObjectWithScope item, FilterScope scope)
            => item.Scope != scope.GetAttribute<DisplayAttribute>().Name;

        private readonly InfoportDbContext _infoportContext;
        private readonly Microsoft.Extensions.Caching.Memory.IMemoryCache _memoryCache;
        
        private DbSet<EaFilterSettings> FilterSettings => _infoportContext.EaFilterSettings;

        public FilterEnumerableStore(InfoportDbContext context, Microsoft.Extensions.Caching.Memory.IMemoryCache memoryCache)
        {
            _infoportContext = context;
            _memoryCache = memoryCache;
        }

        /// <summary>
        /// With repoId 0 the predicate rejects everything. Otherwise every FilterScope member whose
        /// flag is set must have a display name different from the item's Scope; the first match
        /// rejects the item. Example: with Private|Internal set, an item whose Scope is Private's
        /// display name fails. The filter object is captured, so later changes to its FilterScope
        /// affect predicates already handed out.
        /// </summary>
        public Func<T, bool> GetFilterPredicateByFlags<T>(int repoId, EaFilterSettings filter) where T : IObjectWithScope
            => objScope =>
            {
                if (repoId == default) { return false; }
                bool result = true;

                // HasFlag is true for any member whose bits are all present, and always true for a
                // zero-valued member.
                foreach (var filterScope in Enum.GetValues(filter.FilterScope.GetType()))
                {
                    if (!result) { return false; }
                    if (result && filter.FilterScope.HasFlag((FilterScope)filterScope))
                    {
                        result &= FuncCheckScope((IObjectWithScope)objScope, (FilterScope)filterScope);
                    }
                }

                return result;
            }
            ;


        

        /// <summary>
        /// FindAsync maps key values by position, so RepositoryId then ElementType must match the
        /// entity's configured key order. It returns a tracked instance without querying, or null
        /// when no row exists.
        /// </summary>
        public async Task<EaFilterSettings> FindFilterSettingsAsync(int repositoryId, ElementType elementType, CancellationToken cancellationToken = default)
        {
            return await FilterSettings.FindAsync(new object[] { repositoryId, elementType }, cancellationToken);
        }
        

        public async Task<EaFilterSettings> GetFilterSettingsAsync(int repositoryId, ElementType elementType , CancellationToken cancellationToken = default)
        {
            // The key joins CACHE_KEYS.Filter, the element type name and the repository id; for
            // Attribute and 12 it ends in Attribute12. The factory yields a non-null instance
            // unless a non-concurrency error escapes, and sets no expiration on the entry.
            return await _memoryCache.GetOrCreateAsync(CACHE_KEYS.Filter + elementType.ToString() + repositoryId.ToString(), async entry =>
              {
                  var filterSettings = await FindFilterSettingsAsync(repositoryId, elementType, cancellationToken);

                  //If filter is null
                  if (filterSettings == null)
                  {
                      var filter = new EaFilterSettings
                      {
                          ElementType = elementType,
                          RepositoryId = repositoryId
                      };

                      //CreatEntity
                      if (await CreateFilter(filter))
                      {
                          return await Task.FromResult(filter);
                      }
                      // A create that fails on a concurrency conflict drops the pending insert and
                      // reads the row again. The defaults are returned if it is still missing.
                      _infoportContext.Entry(filter).State = EntityState.Detached;
                      // Detaching first matters: FindAsync would otherwise return the still-Added
                      // entity without querying, and a later SaveChanges would retry the insert.
                      var existing = await FindFilterSettingsAsync(repositoryId, elementType, cancellationToken);
                      return existing ?? filter;
                  }
                  else
                  {
                      return await Task.FromResult(filterSettings);
                  }
              }
              , elementType.ToString() + repositoryId.ToString());
        }

        /// <summary>
        /// Returns false only on DbUpdateConcurrencyException; other save errors propagate. After
        /// false the entity stays Added in the context, so the caller must detach it.
        /// </summary>
        public async Task<bool> CreateFilter(EaFilterSettings eaFilterSettings, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (eaFilterSettings == null)
            {
                throw new ArgumentNullException(nameof(eaFilterSettings));
            }

            _infoportContext.Add(eaFilterSettings);
            try
            {
                await SaveChanges(eaFilterSettings.ElementType.ToString() + eaFilterSettings.RepositoryId.ToString(), cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// Attach then Update marks every property modified, so an instance not tracked by this
        /// context, such as one returned earlier from the cache, is written back in full.
        /// </summary>
        public async Task<bool> UpdateFilter(EaFilterSettings eaFilterSettings, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();

            if (eaFilterSettings == null)
            {
                throw new ArgumentNullException(nameof(eaFilterSettings));
            }

            _infoportContext.Attach(eaFilterSettings);
            _infoportContext.Update(eaFilterSettings);
            try
            {
                await SaveChanges(eaFilterSettings.ElementType.ToString() + eaFilterSettings.RepositoryId.ToString(), cancellationToken);
            }
            catch (DbUpdateConcurrencyException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// SaveChangesAsync writes everything pending in the context, not only the row named by
        /// cacheKey. Cancel runs only after a successful save; if saving throws, the cached entry
        /// is left as it was.
        /// </summary>
        protected async Task SaveChanges(string cacheKey, CancellationToken cancellationToken)
        {
            //One big save (transaction)
            await _infoportContext.SaveChangesAsync(cancellationToken);
            _memoryCache.Cancel(cacheKey);
        }
    }
}
