/*
 * Data-access service over the Infoport database context, built on DbmsDetail, for icons, package
 * access, access keys, artifact images, user repositories, visit logs, detail page layouts and
 * repository views. Icon and package-access lookups are loaded once into IMemoryCache under fixed
 * keys and then served from there; the factories set no expiration. Access-key changes are saved
 * first and then recorded through AuditServiceAccessKeys. Detail pages are resolved by a cascade:
 * user, then the user's group in the current repository, then the repository, then the system-wide
 * Regid. At each level DoFilter picks the best match for kind, type and stereotype.
 */
using Calvovia.AspNetCore.Identity;
using Calvovia.Models.DynamicDetailDynamicItems;
using Calvovia.Models.Infoport;
using Calvovia.Models.Publication;
using EaInfoportT3.AuditLog;
using EaInfoportT3.AuditLog.AccessKeys;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Identity.Audited;
using EaInfoportT3.Models.DynamicDetail;
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using EaInfoportT3.Models.Infoport;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Models.PublTreeNode;
using EaInfoportT3.Models.RepoView;
using EaInfoportT3.Services.Publication;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Oracle.ManagedDataAccess.Client;
using Oracle.ManagedDataAccess.Types;

namespace EaInfoportT3.Services.Repository;

public class DbmsInfoport : DbmsDetail
{
  /// <summary>
  /// Shared by every query here and also handed to the base class, so both work on the same change
  /// tracker and their SaveChanges calls commit each other's pending changes.
  /// </summary>
  private readonly InfoportDbContext _infoportDbContext;
  private readonly AuditServiceAccessKeys _auditServiceAccessKeys;
  /// <summary>
  /// Holds the icon and package-access lists; entries are created without expiration options, so
  /// database edits are not seen until an entry leaves the cache.
  /// </summary>
  private readonly IMemoryCache _memoryCache;

  public DbmsInfoport(
    InfoportDbContext infoportDbContext,
    ILogger<DbmsInfoport> logger,
    IMemoryCache memoryCache,
    IDbmsPublication dbmsPublication,
    IConfiguration configuration,
    IAuditServiceEADbChange auditService,
    AuditServiceAccessKeys auditServiceAccessKeys,
    InfoportEntArchDbService infoportEntArchDbService) : base(logger, null, infoportDbContext, dbmsPublication,
    configuration, auditService, infoportEntArchDbService)
  {
    _infoportDbContext = infoportDbContext;
    _memoryCache = memoryCache;
    _auditServiceAccessKeys = auditServiceAccessKeys;
  }

  /// <summary>
  /// Each access returns the context's Regid set, so queries built on it run against the current
  /// context.
  /// </summary>
  public DbSet<Regid> Regids => _infoportDbContext.Set<Regid>();

  /// <summary>
  /// Immutable row of the icon lookup; TypeType and Stereotype are turned from null into "" so
  /// callers can compare them without null checks, while Name and IconName are kept as given.
  /// </summary>
  public readonly struct Icon
  {
    public readonly string TypeType;
    public readonly string Name;
    public readonly int NType;
    public readonly string Stereotype;
    public readonly string IconName;

    public Icon(string typeType, string name, int nType, string stereotype, string iconName)
    {
      TypeType = typeType ?? ""; // package, artifact etc.
      Name = name;
      NType = nType;
      Stereotype = stereotype ?? "";
      IconName = iconName;
    }
  }


  /// <summary>
  /// SELECT it.TYPE_TYPE, eat.NAME, ei.NTYPE, ei.STEREOTYPE, ei.ICON_NAME
  /// FROM EA_icon ei
  /// JOIN ENUM_ARTIFACT_TYPE eat on ei.ENUM_ARTIFACT_TYPE_ID = eat.ID
  /// WHERE ei.IS_DELETED = 0;
  /// Only valid icons, which will be used by EA to display the artefacts in tree and detail view.
  /// </summary>
  public IEnumerable<Icon> GetIcons()
  {
    const string cacheKey = "Icons";

    // GetOrCreate runs GoEntry only when "Icons" is missing, so the first caller loads the list
    // and every later caller gets the same cached instance.
    return _memoryCache.GetOrCreate(cacheKey, GoEntry)!;

    List<Icon> GoEntry(ICacheEntry entry)
    {
      // The inner join drops icons whose ENUM_ARTIFACT_TYPE_ID matches no type row; ToList
      // materializes the rows so the cache holds data rather than a query bound to this context.
      return (from i in _infoportDbContext.EA_icon_s
          join t in _infoportDbContext.Enum_artifact_type_s
            on i.ENUM_ARTIFACT_TYPE_ID equals t.ID
          where i.IS_DELETED == 0
          select new Icon(i.ARTIFACT_TYPE_TYPE, t.NAME, i.NTYPE, i.STEREOTYPE, i.ICON_NAME))
        .ToList();
    }
  }

  public IList<PackageAccess> PackageAccess()
  {
    const string cacheKey = "PackageAccess";

    // Same cache pattern as GetIcons; the whole table is loaded once under "PackageAccess".
    var result = _memoryCache.GetOrCreate(cacheKey, entry =>
    {
      var q = _infoportDbContext.PackageAccess;
      return q.ToList();
    });

    return result!;
  }


  public IList<PackageAccess_Group> PackageAccessGroup()
  {
    const string cacheKey = "PackageAccessGroup";

    var result = _memoryCache.GetOrCreate(cacheKey, entry =>
    {
      // Include loads each row's Group, so cached entities still carry it after this context is
      // gone.
      var q = _infoportDbContext.PackageAccess_Group
        .Include(pa => pa.Group);
      return q.ToList();
    });

    return result!;
  }

  public IList<PackageAccess_User> PackageAccessUser()
  {
    const string cacheKey = "PackageAccessUser";

    var result = _memoryCache.GetOrCreate(cacheKey, entry =>
    {
      // Include loads each row's User so cached entries carry it without a later query.
      var q = _infoportDbContext.PackageAccess_User
        .Include(pa => pa.User);
      return q.ToList();
    });
    return result!;
  }

  /// <summary>
  /// Gets user name from DetailAuthorizeKey by 'key'.
  /// access_keys table in DB.
  /// </summary>
  /// <param name="key"></param>
  /// <returns></returns>
  public (string? userName, int repoId, string? guid) GetUserNameAuthorizedByKey(string key)
  {
    // SingleOrDefault throws if the key matches more than one row; no match gives (null, 0, null),
    // so callers should test userName before using repoId.
    return _infoportDbContext.DetailAuthorizeKeys
      .Where(dak => dak.Key == key)
      .Select(dak => new { dak.UserName, dak.RepositoryId, dak.Guid })
      .SingleOrDefault() switch
    {
      null => (null, 0, null),
      var d => (d.UserName, d.RepositoryId, d.Guid)
    };
  }

  public List<DetailAuthorizeKey> GetIDNameGuidInAuthorizedKeys(int RepoId)
  {
    var authorizedKeys = new List<DetailAuthorizeKey>();
    // Only keys of the given repository whose user is not deleted; the User navigation is loaded
    // for callers, and the loop copies the rows into a new list in query order.
    var keys = _infoportDbContext.DetailAuthorizeKeys.Include(u => u.User)
      .Where(k => k.RepositoryId == RepoId && k.User.IsDeleted == false).ToList();

    foreach (var key in keys)
    {
      authorizedKeys.Add(key);
    }

    return authorizedKeys;
  }

  public List<DetailAuthorizeKey> GetIDNameGuidInAuthorizedKeysForDeletedUsers(int RepoId)
  {
    var authorizedKeys = new List<DetailAuthorizeKey>();
    // Counterpart of GetIDNameGuidInAuthorizedKeys that returns only keys whose user is marked
    // deleted.
    var keys = _infoportDbContext.DetailAuthorizeKeys.Include(u => u.User)
      .Where(k => k.RepositoryId == RepoId && k.User.IsDeleted == true).ToList();

    foreach (var key in keys)
    {
      authorizedKeys.Add(key);
    }

    return authorizedKeys;
  }

  public void AddAuthorizedKey(ApplicationUser user, string guid, string key, int repo, BasicAuditInformation basicAuditInformation)
  {
    _infoportDbContext.DetailAuthorizeKeys.Add(new DetailAuthorizeKey
    {
      UserId = user.Id,
      UserName = user.UserName,
      Guid = guid,
      Key = key,
      RepositoryId = repo,
      AuthorizeTimestamp = DateTime.Now
    });

    // Saving before the audit call means the creation is logged only after the insert succeeded;
    // if SaveChanges throws, nothing is logged.
    _infoportDbContext.SaveChanges();
    _auditServiceAccessKeys.LogCreatedAccessKey(basicAuditInformation.RequestUserName, basicAuditInformation.RequestIpAddress, basicAuditInformation.RequestPath, key, repo, guid);
  }

  public void RemoveAuthorizedKeysByIDs(List<int> IDs, BasicAuditInformation basicAuditInformation)
  {
    // Each ID is looked up by its own query; an ID with no row yields a null element, and the
    // sequence is deferred, so the lookups run when the audit call and RemoveRange enumerate it.
    IEnumerable<DetailAuthorizeKey?> toRemove =
      from i in IDs select _infoportDbContext.DetailAuthorizeKeys.SingleOrDefault(x => x.ID == i);

    // The deletion is logged before the removal is saved.
    _auditServiceAccessKeys.LogDeletedAccessKeys(basicAuditInformation.RequestUserName, basicAuditInformation.RequestIpAddress, basicAuditInformation.RequestPath, toRemove);

    _infoportDbContext.RemoveRange(toRemove);
    _infoportDbContext.SaveChanges();
  }

  public IEnumerable<DetailAuthorizeKey> GetAuthorizedKeysByIDs(List<int> IDs)
  {
    // Deferred sequence: the per-ID queries run only when the caller enumerates it, so that must
    // happen while this context is alive; an ID with no row yields a null element.
    IEnumerable<DetailAuthorizeKey> toBeConverted =
      from i in IDs select _infoportDbContext.DetailAuthorizeKeys.SingleOrDefault(x => x.ID == i)!;

    return toBeConverted;
  }

  public bool ConvertAccessKeysToUser(IList<DetailAuthorizeKey> keysWithIds, ApplicationUser applicationUserWithId)
  {
    IEnumerable<DetailAuthorizeKey?> toBeConverted =
      from i in keysWithIds select _infoportDbContext.DetailAuthorizeKeys.Find(i.ID);

    // Each key is reassigned to the new user's ID and name; one SaveChanges commits them all, and
    // true is returned whenever no exception was thrown.
    foreach (var convert in toBeConverted)
    {
      convert.UserId = applicationUserWithId.Id;
      convert.UserName = applicationUserWithId.UserName;
      _infoportDbContext.DetailAuthorizeKeys.Update(convert);
    }

    _infoportDbContext.SaveChanges();
    return true;
  }

  public void SaveImage(string filename, string dest)
  {
    // The bytes come from the file at dest, and filename is only the key stored with them.
    var fileBytes = File.ReadAllBytes(dest);

    // Under the Oracle provider the bytes are written through a temporary OracleBlob on the
    // context's own connection. Other providers store them through the ArtifactImage entity.
    if (_infoportDbContext.Database.ProviderName == "Oracle.EntityFrameworkCore")
    {
      var _oracleConnection = (OracleConnection)_infoportDbContext.Database.GetDbConnection();
      _oracleConnection.Open();

      var cmdInsertTable =
        new OracleCommand("INSERT INTO \"ArtifactImage\" (\"FileName\", \"File\") VALUES(:fileName, :1)",
                          _oracleConnection);
      var blob = new OracleBlob(_oracleConnection, false);

      blob.Write(fileBytes, 0, fileBytes.Length);

      // Oracle binds parameters by position by default, so the two values fill the placeholders in
      // the order they are added.
      cmdInsertTable.Parameters.Add("fileName", filename);
      cmdInsertTable.Parameters.Add("file", blob);
      cmdInsertTable.ExecuteNonQuery();
    }
    else
    {
      var artifactImage = new ArtifactImage
      {
        FileName = filename,
        File = fileBytes
      };

      _infoportDbContext.Add(artifactImage);
      _infoportDbContext.SaveChanges();
    }
  }

  public void RestoreImage(string filename, string dest)
  {
    // SingleOrDefault throws if several images share the filename; with no match, nothing is
    // written and dest is left as it is.
    var artifactImage = _infoportDbContext.ArtifactImage.Where(ai => ai.FileName == filename).SingleOrDefault();
    if (artifactImage is not null)
    {
      File.WriteAllBytes(dest, artifactImage.File);
    }
  }

  public string GetNameByUserId(string id)
  {
    var user = _infoportDbContext.Users.Where(u => u.Id == id).SingleOrDefault();
    string name = "";

    if (user is not null)
    {
      // With no first name and no surname, the part after the last backslash of UserName is used:
      // "DOMAIN\jdoe" gives "jdoe". If only one name is null, the result keeps a leading or
      // trailing space; an unknown id gives "".
      if (user.FirstName == null && user.SurName == null)
      {
        var splitString = user.UserName!.Split('\\');
        name = splitString.Last();
      }
      else
      {
        name = user.FirstName + " " + user.SurName;
      }
    }

    return name;
  }

  internal void SwitchRepository(ApplicationUser user, int repo)
  {
    // A repo that is unknown or deleted falls back to the single PortalDB repository; Single
    // throws if there is none or more than one.
    if (!_infoportDbContext.Repositories.Where(r => r.IsDeleted == false).Select(r => r.Id).Contains(repo))
    {
      var main = _infoportDbContext.Repositories.Single(r => r.Kind == RepositoryDBType.PortalDB);
      // Both the passed user object and the tracked database row are set, so the caller's
      // in-memory user matches the stored one.
      user.RepositoryId = main.Id;
      var u = _infoportDbContext.Users.Where(u => u.Id == user.Id).Single();
      u.RepositoryId = main.Id;
      _infoportDbContext.SaveChanges();
      user.RepositoryId = main.Id;
    }
    else
    {
      user.RepositoryId = repo;
      // Single throws if no role named "Repository" exists, so this branch requires that role.
      var role = _infoportDbContext.Roles.Single(r => r.Name == "Repository");
      var u = _infoportDbContext.Users.Where(u => u.Id == user.Id).Single();
      u.RepositoryId = repo;
      _infoportDbContext.SaveChanges();
      user.RepositoryId = repo;
    }
  }

  public void LogVisitedArtefact(ApplicationUser user, int repo, string guid, DetailKind detailKind)
  {
    // Single throws for an unknown repo; every call adds a new visit row with the local time, and
    // there is no deduplication.
    var repository = _infoportDbContext.Repositories.Single(r => r.Id == repo);
    _infoportDbContext.VisitedDetails.Add(new VisitedDetail
    {
      User = user,
      Repository = repository,
      Guid = guid,
      DetailKind = detailKind,
      VisitTimestamp = DateTime.Now
    });
    _infoportDbContext.SaveChanges();
  }

  public string? GetGuidDiagramWhereIsObject(int objectId)
  {
    var obj = _infoportDbContext.TObject.SingleOrDefault(o => o.ObjectID == objectId);
    if (obj is null)
    {
      return null;
    }

    // Returns the GUID of the diagram the object's DiagramID points at, or null when the object
    // does not exist; the null-forgiving dereference throws if that diagram row is missing.
    return _infoportDbContext.TDiagram.SingleOrDefault(d => d.DiagramID == obj.DiagramID)!.DiagramGUID;
  }

  public List<DetailPageWrap> GetDetailPagesByUser(ApplicationUser user, bool hierarchy, DetailKind kind = DetailKind.Unknown, string? type = null, string? stereotype = null)
  {
    // First cascade level: pages assigned directly to the user.
    var result = _infoportDbContext.User_DetailPages
      .Where(udb => udb.UserId == user.Id)
      .Select(u => new DetailPageWrap
      {
        ID = u.DetailPage!.ID,
        Name = u.DetailPage!.Name,
        DetailKind = u.DetailPage!.DetailKind,
        Type = u.DetailPage!.Type,
        Stereotype = u.DetailPage!.Stereotype
      }).ToList();

    result = DoFilter(result, kind, type, stereotype);

    // A match, or hierarchy set to false, ends the cascade and returns fresh copies of the
    // filtered wraps; otherwise the next level is asked.
    if (result.Any() || !hierarchy)
    {
      return result.Select(p => new DetailPageWrap
      {
        ID = p.ID, Name = p.Name, DetailKind = p.DetailKind, Type = p.Type, Stereotype = p.Stereotype
      }).ToList();
    }

    // Looks for a group of the user that belongs to the user's current repository; with several,
    // FirstOrDefault takes one in no defined order.
    var groupId = _infoportDbContext.IdentityUserGroups.Join(_infoportDbContext.ApplicationGroups,
      ug => ug.GroupId, g => g.Id, (ug, g) => new { UG = ug, Group = g }).Where(g =>
        g.UG.UserId.Equals(user.Id) && g.Group.RepositoryId.Equals(user.RepositoryId))
      .FirstOrDefault();

    if (groupId == null)
    {
      var repo = _infoportDbContext.Repositories.Where(r => r.Id.Equals(user.RepositoryId)).SingleOrDefault();
      return GetDetailPagesByRepository(repo, hierarchy, kind, type, stereotype);
    }
    else
    {
      // Re-reads the group by its ID; if it is not found, the repository level is used instead, as
      // when the user has no group.
      var group = _infoportDbContext.ApplicationGroups.SingleOrDefault(g => g.Id == groupId.UG.GroupId);
      if (group == null)
      {
        var repo = _infoportDbContext.Repositories.Where(r => r.Id.Equals(user.RepositoryId)).SingleOrDefault();
        return GetDetailPagesByRepository(repo, hierarchy, kind, type, stereotype);
      }

      return GetDetailPagesByGroup(group, hierarchy, kind, type, stereotype);
    }
  }

  public List<DetailPageWrap> GetDetailPagesByGroup(ApplicationGroup group, bool hierarchy, DetailKind kind = DetailKind.Unknown, string? type = null, string? stereotype = null)
  {
    // Second cascade level: pages assigned to the group, with the same filtering and early return
    // as the user level.
    var result = _infoportDbContext.Group_DetailPages
      .Where(g => g.GroupId == group.Id)
      .Select(g => new DetailPageWrap
      {
        ID = g.DetailPage!.ID,
        Name = g.DetailPage!.Name,
        DetailKind = g.DetailPage!.DetailKind,
        Type = g.DetailPage!.Type,
        Stereotype = g.DetailPage!.Stereotype
      }).ToList();

    result = DoFilter(result, kind, type, stereotype);

    if (result.Any() || !hierarchy)
    {
      return result.Select(p => new DetailPageWrap
      {
        ID = p.ID, Name = p.Name, DetailKind = p.DetailKind, Type = p.Type, Stereotype = p.Stereotype
      }).ToList();
    }

    // If the group's repository is missing, the repository level is skipped and the system level
    // is used.
    var repository = _infoportDbContext.Repositories.Where(r => r.Id.Equals(group.RepositoryId)).SingleOrDefault();
    if (repository == null)
    {
      // The Regid with the lowest ID serves as the system-wide settings row.
      var regid = _infoportDbContext.Regids.OrderBy(r => r.ID).FirstOrDefault();

      return GetDetailPagesBySystem(regid, hierarchy, kind, type, stereotype);
    }

    return GetDetailPagesByRepository(repository, hierarchy, kind, type, stereotype);
  }

  public List<DetailPageWrap> GetDetailPagesByRepository(Calvovia.AspNetCore.Identity.Repository repository, bool hierarchy, DetailKind kind = DetailKind.Unknown, string? type = null, string? stereotype = null)
  {
    // Third cascade level: pages assigned to the repository.
    var result = _infoportDbContext.Repository_DetailPages
      .Where(g => g.RepositoryID == repository.Id)
      .Select(g => new DetailPageWrap
      {
        ID = g.DetailPage!.ID,
        Name = g.DetailPage!.Name,
        DetailKind = g.DetailPage!.DetailKind,
        Type = g.DetailPage!.Type,
        Stereotype = g.DetailPage!.Stereotype
      }).ToList();

    result = DoFilter(result, kind, type, stereotype);

    if (result.Any() || !hierarchy)
    {
      return result.Select(p => new DetailPageWrap
      {
        ID = p.ID, Name = p.Name, DetailKind = p.DetailKind, Type = p.Type, Stereotype = p.Stereotype
      }).ToList();
    }

    var regid = _infoportDbContext.Regids.OrderBy(r => r.ID).FirstOrDefault();
    // Without any Regid row, the cascade ends with an empty list.
    if (regid == null)
    {
      return new List<DetailPageWrap>();
    }

    return GetDetailPagesBySystem(regid, hierarchy, kind, type, stereotype);
  }

  public List<DetailPageWrap> GetDetailPagesBySystem(Regid regid, bool hierarchy, DetailKind kind = DetailKind.Unknown, string? type = null, string? stereotype = null)
  {
    // Last cascade level, with no further fallback; when nothing matches, both branches below
    // yield an empty list.
    var result = _infoportDbContext.Regid_DetailPages
      .Where(r => r.Regid == regid)
      .Select(r => new DetailPageWrap
      {
        ID = r.DetailPage!.ID,
        Name = r.DetailPage!.Name,
        DetailKind = r.DetailPage!.DetailKind,
        Type = r.DetailPage!.Type,
        Stereotype = r.DetailPage!.Stereotype
      }).ToList();

    result = DoFilter(result, kind, type, stereotype);

    if (result.Any() || !hierarchy)
    {
      return result.Select(p => new DetailPageWrap
      {
        ID = p.ID, Name = p.Name, DetailKind = p.DetailKind, Type = p.Type, Stereotype = p.Stereotype
      }).ToList();
    }

    return new List<DetailPageWrap>();
  }

  public List<DetailBundleWrap> GetDetailBundlesByPage(int id)
  {
    // Bundles come ordered by Order; each wrap carries only the page ID, not the full page.
    var bundles = _infoportDbContext.DetailBundles.Where(db => db.DetailPage!.ID == id).OrderBy(db => db.Order)
      .ToList();
    var result = bundles.Select(p =>
    {
      var db = new DetailBundleWrap { ID = p.ID, Name = p.Name };
      db.DetailPage = p.DetailPage is null ? null : new DetailPageWrap { ID = p.DetailPage.ID };
      db.IsHeader = p.IsHeader;
      db.Order = p.Order;
      return db;
    }).ToList();

    return result;
  }

  public List<DetailBundleItemWrap> GetDetailItemsByBundle(int id)
  {
    // The two Includes load both navigations, so the mapping below can read them from the
    // materialized rows.
    var dbdis = _infoportDbContext.DetailBundle_DetailItems
      .Include(dbdi => dbdi.DetailBundle)
      .Include(dbdi => dbdi.DetailItem)
      .Where(didb => didb.DetailBundle!.ID == id)
      .OrderBy(didb => didb.Order)
      .ToList();

    var result = dbdis.Select(i =>
    {
      var ib = new DetailBundleItemWrap { Order = i.Order, Size = i.Size };
      ib.DetailBundle = i.DetailBundle is null ? null : new DetailBundleWrap { ID = i.DetailBundle.ID };
      ib.DetailItem = i.DetailItem is null ? null : new DetailItemWrap
      {
        ID = i.DetailItem.ID,
        Name = i.DetailItem.Name,
        DetailKind = i.DetailItem.DetailKind
      };
      return ib;
    }).ToList();

    return result;
  }

  public List<List<string>> GetDetailBundlesWithItemsByPageId(int id)
  {
    var result = new List<List<string>>();

    // Single throws if the page ID does not exist; then one query runs per bundle, in bundle
    // Order.
    var detailPage = _infoportDbContext.DetailPages.Include(dp => dp.DetailBundles).Where(db => db.ID == id).Single();

    foreach (var it in detailPage.DetailBundles.OrderBy(db => db.Order))
    {
      // Item names come in their Order within the bundle; bundles with no items still add an empty
      // list, so indexes line up with bundles.
      var oneList = _infoportDbContext.DetailBundle_DetailItems.Where(b => b.DetailBundle == it).OrderBy(b => b.Order)
        .Select(b => b.DetailItem!.Name).ToList();

      result.Add(oneList);
    }

    return result;
  }

  public List<List<string>> GetDetailBundlesHeaderWithItemsByPageId(int id)
  {
    var result = new List<List<string>>();

    var detailPage = _infoportDbContext.DetailPages.Include(dp => dp.DetailBundles).Where(db => db.ID == id).Single();

    foreach (var it in detailPage.DetailBundles.OrderBy(db => db.Order))
    {
      // Only header bundles contribute; empty lists are dropped, so indexes do not line up with
      // bundle positions.
      var oneList = _infoportDbContext.DetailBundle_DetailItems
        .Where(b => b.DetailBundle == it && b.DetailBundle.IsHeader == true).OrderBy(b => b.Order)
        .Select(b => b.DetailItem!.Name).ToList();
      if (oneList.Any())
      {
        result.Add(oneList);
      }
    }

    return result;
  }

  /// <summary>
  /// Returns the best tier of pages. Example with kind Element, type "Class" and stereotype "S":
  /// pages matching all three; else Element/"Class" pages with null stereotype; else Element pages
  /// with null type and any stereotype; else, only when kind is Unknown, every page; otherwise an
  /// empty list.
  /// </summary>
  public static List<DetailPageWrap> DoFilter(List<DetailPageWrap> pages, DetailKind kind, string? type, string? stereotype)
  {
    // We have to do some filtering
    var dpList = new List<DetailPageWrap>();

    // Exact match
    if (!dpList.Any())
    {
      // This first tier always runs because dpList starts empty; a null type or stereotype matches
      // only pages where that field is null.
      dpList = pages.Where(p => p.DetailKind == kind && p.Type == type & p.Stereotype == stereotype).ToList();
    }

    // Margin0 only
    if (!dpList.Any())
    {
      dpList = pages.Where(p => p.DetailKind == kind && p.Type == type & p.Stereotype == null).ToList();
    }

    // Margin1 only
    if (!dpList.Any())
    {
      dpList = pages.Where(p => p.DetailKind == kind && p.Type == null).ToList();
    }

    // Margin2 only.
    if (!dpList.Any() && kind == DetailKind.Unknown)
    {
      dpList = pages;
    }

    return dpList;
  }

  public List<List<DynamicItem>> GetDetailBundlesNotHeaderWithItemsByPageId(int id)
  {
    var result = new List<List<DynamicItem>>();

    var detailPage = _infoportDbContext.DetailPages.Include(dp => dp.DetailBundles).Where(db => db.ID == id).Single();

    foreach (var it in detailPage.DetailBundles.OrderBy(db => db.Order))
    {
      // Only non-header bundles contribute, each item carrying its size and dynamic kind; empty
      // lists are dropped.
      var oneList = _infoportDbContext.DetailBundle_DetailItems
        .Where(b => b.DetailBundle == it && b.DetailBundle.IsHeader == false).OrderBy(b => b.Order)
        .Select(b => new DynamicItem
        {
          Name = b.DetailItem!.Name,
          Size = b.Size,
          DynamicKind = b.DetailItem!.DetailDynamicKind
        }).ToList();
      if (oneList.Any())
      {
        result.Add(oneList);
      }
    }

    return result;
  }

  public IList<(DetailKind DetailKind, string Guid)> GetViewArtefacts(int view)
  {
    var q = _infoportDbContext.RepositoryViewArtefacts.Where(a => a.RepositoryView!.ID == view);
    // Rows are materialized as an anonymous type first and then turned into tuples in memory.
    var res = q.Select(a => new { a.DetailKind, a.Guid }).ToList();
    var l = res.Select(a => (a.DetailKind, a.Guid)).ToList();
    return l;
  }

  public bool IsPersonalView(int viewId)
  {
    var view = _infoportDbContext.RepositoryViews.SingleOrDefault(v => v.ID == viewId);
    // A view is personal when it has a UserId; an unknown ID gives false.
    return view is not null && view.UserId is not null;
  }

  public RepositoryView? FindByViewID(int view)
  {
    // Find returns an already tracked view without a query, or null when no view has that ID.
    var result = _infoportDbContext.RepositoryViews.Find(view);
    return result;
  }

  public RepositoryView CreateUserFavouriteView(ApplicationUser user, int repo)
  {
    var repositoryView = new RepositoryView()
    {
      RepositoryId = repo,
      UserId = user.Id
    };
    _infoportDbContext.Add(repositoryView);
    // After SaveChanges the returned view carries its generated ID.
    _infoportDbContext.SaveChanges();
    return repositoryView;
  }

  public RepositoryView CreateInfoportView(int repo)
  {
    // A view with no user is a shared view; GetAllViews lists these.
    var repositoryView = new RepositoryView()
    {
      RepositoryId = repo,
      User = null
    };
    _infoportDbContext.Add(repositoryView);
    _infoportDbContext.SaveChanges();
    return repositoryView;
  }

  public IdentityResult UpdateView(RepositoryView view)
  {
    // Update marks every property as modified, so the whole row is written. Only a concurrency
    // conflict maps to a failed result; other exceptions propagate.
    _infoportDbContext.Attach(view);
    _infoportDbContext.Update(view);
    try
    {
      _infoportDbContext.SaveChanges();
    }
    catch (DbUpdateConcurrencyException)
    {
      return IdentityResult.Failed();
    }

    return IdentityResult.Success;
  }

  public IList<RepositoryView> GetUserFavouriteViews(ApplicationUser user, int repo)
  {
    var result = _infoportDbContext.RepositoryViews
      .Where(v => v.Repository!.Id == repo)
      .Where(v => v.User == user)
      .ToList();
    return result;
  }

  internal IList<RepositoryView> GetAllViews(int repo)
  {
    var result = _infoportDbContext.RepositoryViews
      .Where(v => v.Repository!.Id == repo)
      .Where(v => v.User == null)
      .ToList();
    return result;
  }

  internal int InsertViewArtefact(int view, DetailKind kind, string guid)
  {
    var rva = new RepositoryViewArtefact
    {
      RepositoryViewId = view,
      DetailKind = kind,
      Guid = guid
    };
    _infoportDbContext.Add(rva);
    _infoportDbContext.SaveChanges();
    // The ID is read after SaveChanges, when the database has assigned it.
    return rva.ID;
  }

  internal void RemoveViewArtefact(int view, DetailKind kind, string guid)
  {
    // Only the first matching row is removed; any duplicates for the same view, kind and guid
    // remain.
    var rva = _infoportDbContext.RepositoryViewArtefacts
      .Where(a => a.RepositoryViewId == view)
      .Where(a => a.DetailKind == kind)
      .Where(a => a.Guid == guid)
      .FirstOrDefault();
    _infoportDbContext.Remove(rva!);
    _infoportDbContext.SaveChanges();
  }

  internal IdentityResult RemoveViewByID(int view)
  {
    // The removal is saved immediately; a concurrency conflict gives a failed result instead of an
    // exception.
    var rv = _infoportDbContext.RepositoryViews
      .Where(a => a.ID == view)
      .FirstOrDefault();
    _infoportDbContext.Remove(rv!);
    try
    {
      _infoportDbContext.SaveChanges();
    }
    catch (DbUpdateConcurrencyException)
    {
      return IdentityResult.Failed();
    }

    return IdentityResult.Success;
  }
}
