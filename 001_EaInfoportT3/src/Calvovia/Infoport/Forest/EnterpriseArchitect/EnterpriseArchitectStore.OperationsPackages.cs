/*
 * Reads and writes an Enterprise Architect repository's elements, operations and packages through
 * an Entity Framework Core context bound to one repository id. The load methods turn rows into
 * RepoTreeBranch nodes for the repository tree, or into string-keyed property dictionaries for the
 * edit forms. The matching save methods take the same keys back, write text columns through
 * PostedText, and then call SaveChanges with the request's user. The reorder methods write 1-based
 * positions in the order the client posts the GUIDs. The move methods re-parent a row, and moving
 * an element also carries the elements and diagrams beneath it into the new package.
 */
using EaInfoportT3.Data;
using EaInfoportT3.Filters;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security.Claims;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect;

public partial class EnterpriseArchitectStore : IEnterpriseArchitectStore
{
   /// <summary>
   /// Auto save changes. Automatically calls _context.SaveChangesAsync() when executing methods that add, remove or changes elements.
   /// </summary>
   public bool AutoSaveChanges { get; set; } = true;

   /// <summary>
   /// The context, logger and filter store are required; repositoryId is only stored, and it
   /// appears in the exception raised for a missing context.
   /// </summary>
   public EnterpriseArchitectStore(IDetailDbContext detailDbContext, ILogger<EnterpriseArchitectStore> logger, FilterEnumerableStore filterEnumerableStore, int repositoryId)
   {
      // This is assigned first because the DbContext lookup two lines down goes through Objects,
      // which reads Context. The single string passed to ArgumentNullException is its parameter
      // name, so the repository id shows there.
      Context = detailDbContext ?? throw new ArgumentNullException("detailDbContext RepositoryId: " + repositoryId);
      Logger = logger ?? throw new ArgumentNullException(nameof(logger));
      // This resolves EF Core's ICurrentDbContext from the internal service provider of the
      // TObject set and keeps its DbContext. If that service were absent, the cast would give null
      // and reading Context would throw NullReferenceException.
      DbContext = (((IInfrastructure<IServiceProvider>)Objects).Instance.GetService(typeof(ICurrentDbContext)) as ICurrentDbContext)!.Context;
      FilterStore = filterEnumerableStore ?? throw new ArgumentNullException(nameof(filterEnumerableStore));
      RepositoryId = repositoryId;
   }

   /// <summary>
   /// Null, empty or whitespace input and any text Guid.TryParse rejects come back unchanged. A
   /// parsable GUID, braced or not, is rewritten, so "abcdef01-2345-6789-abcd-ef0123456789" becomes
   /// "{ABCDEF01-2345-6789-ABCD-EF0123456789}".
   /// </summary>
   private static string NormalizeEaGuid(string value)
   {
      if (string.IsNullOrWhiteSpace(value))
      {
         return value;
      }

      if (!Guid.TryParse(value, out var parsed))
      {
         return value;
      }

      // EA often stores GUIDs as {UUID} in uppercase.
      return "{" + parsed.ToString("D").ToUpperInvariant() + "}";
   }

   /// <summary>
   /// These are the three cases: value "x" gives "x"; value null with stored "" keeps ""; value
   /// null with stored "abc" gives null, which clears the column.
   /// </summary>
   private static string? PostedText(string? value, string? stored)
   {
      // The form posts an empty field as null: a column that held "" keeps it.
      return value ?? (stored == "" ? stored : null);
   }

   /// <summary>
   /// These are shortcuts to the context's tables. Each one reads Context on every access, so they
   /// work only after the constructor has set it.
   /// </summary>
   private DbSet<TDiagram> Diagrams => Context.TDiagram;
   private DbSet<TObject> Objects => Context.TObject;
   private DbSet<TPackage> Packages => Context.TPackage;
   private DbSet<TDiagramObjects> DiagramObjects => Context.TDiagramObjects;
   private DbSet<TDiagramLinks> DiagramLinks => Context.TDiagramLinks;
   private DbSet<TAttribute> Attributes => Context.TAttribute;
   private DbSet<TAttributeTag> AttributeTags => Context.TAttributeTags;
   private DbSet<TAttributeConstraints> AttributeConstraints => Context.TAttributeConstraints;
   private DbSet<TOperation> Operations => Context.TOperation;
   private DbSet<TOperationTag> OperationTags => Context.TOperationTags;
   private DbSet<TOperationParams> OperationParams => Context.TOperationParams;
   private DbSet<TConnector> Connectors => Context.TConnectors;
   private DbSet<TConnectorTag> ConnectorTags => Context.TConnectorTags;
   private DbSet<TObjectConstraint> ObjectConstraints => Context.TObjectConstraint;
   private DbSet<TObjectEffort> ObjectEfforts => Context.TObjectEffort;
   private DbSet<TObjectFiles> ObjectFiles => Context.TObjectFiles;
   private DbSet<TObjectProblems> ObjectProblems => Context.TObjectProblems;
   private DbSet<TObjectMetrics> ObjectMetrics => Context.TObjectMetrics;
   private DbSet<TObjectRequires> ObjectRequires => Context.TObjectRequires;
   private DbSet<TObjectResource> ObjectResources => Context.TObjectResource;
   private DbSet<TObjectRisks> ObjectRisks => Context.TObjectRisks;
   private DbSet<TObjectScenarios> ObjectScenarios => Context.TObjectScenarios;
   private DbSet<TObjectProperties> ObjectProperties => Context.TObjectProperties;
   private DbSet<TObjectTests> ObjectTests => Context.TObjectTests;
   private DbSet<TAuthors> Authors => Context.TAuthors;

   /// <summary>
   /// This is the public entry point; all of the work happens in MoveObjectAsync.
   /// </summary>
   public virtual async Task MoveElementAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      await MoveObjectAsync(key, parKey, pckKey, objectValidator, controllerContext, cancellationToken);
   }

   /// <summary>
   /// Puts the element under the parent parKey (0 for none) in the package pckKey, with the
   /// elements and diagrams below it.
   /// </summary>
   private async Task MoveObjectAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      // SingleAsync throws when no element, or more than one, has this GUID.
      var element = await Objects.SingleAsync(o => o.ObjectGUID == Convert.ToString(key), cancellationToken);
      // Convert.ToInt32 turns a null key into 0, which gives no parent. A non-numeric string
      // throws FormatException before anything is changed.
      element.ParentID = Convert.ToInt32(parKey);
      element.PackageID = Convert.ToInt32(pckKey);
      // The whole subtree takes the element's new PackageID. The recursion saves at each level,
      // and this final save covers the element itself.
      await MoveChildsRecursiveAsync(element.ObjectID, element.PackageID, controllerContext.HttpContext.User, cancellationToken);
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task<IList<RepoTreeBranchOperation>> LoadOperationListAsync<ParKey>(ParKey parKey, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // This completes at once, or throws if the token is already cancelled, before any query
      // runs.
      await Task.Delay(0, cancellationToken: cancellationToken);
      // This builds the query only. It runs at ToListAsync, with the element's operations ordered
      // by Pos.
      var OperationObj = Operations.Where(X => X.ObjectID == Convert.ToInt32(parKey)).OrderBy(X => X.Pos).Select(Op => new RepoTreeBranchOperation(parent, Op.OperationGUID, Op.OperationID, Op.ObjectID, Op.Name, "Operation", Op.Stereotype));
      var result = await OperationObj.ToListAsync(cancellationToken);
      return result;
   }

   public virtual async Task ReorderOperationListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // Positions start at 1 and follow the list, so ["a","b","c"] gives Pos 1, 2 and 3.
      // Operations left out of the list keep their old Pos. A GUID listed twice ends with its
      // later position.
      var curNum = 1;
      foreach (var item in ordered)
      {
         // Single throws when the GUID matches no operation or several. That happens before the
         // save, so none of the new positions are written.
         var operation = Operations.Single(X => X.OperationGUID == item);
         operation.Pos = curNum;
         curNum++;
      }
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task<RepoTreeBranchOperation?> LoadOperationItemAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default)
   {
      // SingleOrDefaultAsync gives null when no operation has this GUID and throws when more than
      // one does.
      var ComObj = await Operations.Where(X => X.OperationGUID == Convert.ToString(key))
         .Select(Op => new RepoTreeBranchOperation(parent, Op.OperationGUID, Op.OperationID, Op.ObjectID, Op.Name, "Operation", Op.Stereotype))
         .SingleOrDefaultAsync(cancellationToken);
      return ComObj;
   }

   public virtual async Task<IList<RepoTreeLeaf>?> LoadOperationPropListAsync<Key>(Key key, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // The element's operations in their order, one leaf each (the element's Operations tab;
      // an operation's parameters come from LoadOperationParametersProp).
      var objectId = await ObjectIdOfAsync(key, cancellationToken);
      // Under the names the tab, its Operation bundle and its edit links (by GUID) read.
      var operations = await Operations.Where(o => o.ObjectID == objectId).OrderBy(o => o.Pos).ToListAsync(cancellationToken);
      // Return and Type both carry the operation's Type column, and Alias is always null here.
      return Context.PropertyLeavesRepoTreeLeaf(operations.Select(o => new { ID = o.OperationID, GUID = o.OperationGUID, o.Name, Alias = (string?)null, Static = o.IsStatic, o.Scope, Return = o.Type, o.Type, o.Stereotype, o.Abstract, o.Concurrency, o.Behaviour, o.Code, o.Notes }), parent);
   }

   public virtual async Task<IDictionary<string, object?>?> LoadOperationPropAsync<Key>(Key key
      , CancellationToken cancellationToken = default)
   {
      // SingleAsync throws unless exactly one operation has this GUID.
      var operation = await Operations.Where(o => o.OperationGUID == Convert.ToString(key)).SingleAsync(cancellationToken);
      // The parameters are read in their Pos order and listed under "Properties".
      var parameters = await OperationParams.Where(p => p.OperationID == operation.OperationID).OrderBy(p => p.Pos).ToListAsync(cancellationToken);
      // The two flags become bools that are true only for a stored 1, so null or any other value
      // reads as false. "Modifiers" joins the true ones: Const 1 with IsQuery 0 gives "Const",
      // both give "Const, IsQuery", and neither gives "".
      return new Dictionary<string, object?>
      {
         {"GUID", operation.OperationGUID},
         {"ID", operation.OperationID},
         {"Name", operation.Name},
         {"Return", operation.Type},
         {"Scope", operation.Scope},
         {"Stereotype", operation.Stereotype},
         {"Notes", operation.Notes},
         {"Behaviour", operation.Behaviour},
         {"Code", operation.Code},
         {"RaisedExceptions", operation.Throws},
         {"Concurrency", operation.Concurrency},
         {"IsConst", operation.Const == 1},
         {"Static", operation.IsStatic},
         {"IsQuery", operation.IsQuery == 1},
         {"Modifiers", string.Join(", ", new[] { operation.Const == 1 ? "Const" : null, operation.IsQuery == 1 ? "IsQuery" : null }.Where(m => m != null))},
         {"Abstract", operation.Abstract},
         {"Properties", parameters.Select(p => new Dictionary<string, object>
            {
               {"Parameter", p.Name},
               {"Type", p.Type},
               {"Default", p.Default},
               {"Kind", p.Kind}
            }).ToList()}
      };
   }

   public virtual async Task SaveOperationPropAsync<Key>(Key key, IDictionary<string, object?> properties, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      // Single throws unless exactly one operation has this GUID. The keys are those
      // LoadOperationPropAsync hands to the form; the others, and the parameters, stay as they are.
      var operation = Operations.Where(O => O.OperationGUID == Convert.ToString(key)).Single();
      // Keys that match no case, including "GUID", "ID", "Code", "RaisedExceptions" and
      // "Properties", are skipped.
      foreach (var item in properties)
      {
         // A null value stays null, which PostedText then treats as an empty field.
         var value = item.Value?.ToString();
         switch (item.Key)
         {
            case "Name": operation.Name = PostedText(value, operation.Name); break;
            case "Return": operation.Type = PostedText(value, operation.Type); break;
            case "Scope": operation.Scope = PostedText(value, operation.Scope); break;
            case "Stereotype": operation.Stereotype = PostedText(value, operation.Stereotype); break;
            case "Notes": operation.Notes = PostedText(value, operation.Notes); break;
            case "Behaviour": operation.Behaviour = PostedText(value, operation.Behaviour); break;
            case "Concurrency": operation.Concurrency = PostedText(value, operation.Concurrency); break;
            // IsStatic and Abstract are stored as text, so they pass through PostedText like the
            // other strings.
            case "Static": operation.IsStatic = PostedText(value, operation.IsStatic); break;
            case "Abstract": operation.Abstract = PostedText(value, operation.Abstract); break;
            // Loaded as bools (an empty column as false): written when they change.
            case "IsConst" when bool.TryParse(value, out var isConst) && isConst != (operation.Const == 1):
               // A posted "True" with Const 0 stores 1. Text bool.TryParse rejects, such as "yes",
               // fails the when clause, matches no case, and leaves the column as it is.
               operation.Const = isConst ? 1 : 0; break;
            case "IsQuery" when bool.TryParse(value, out var isQuery) && isQuery != (operation.IsQuery == 1):
               operation.IsQuery = isQuery ? 1 : 0; break;
         }
      }

      // The changes reach the database only through this call.
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task MoveOperationAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      // The operation goes to the element parKey; pckKey plays no part.
      var operation = await Operations.SingleAsync(o => o.OperationGUID == Convert.ToString(key), cancellationToken);
      // A null parKey gives ObjectID 0. The operation keeps its Pos, which is counted among the
      // new element's operations.
      operation.ObjectID = Convert.ToInt32(parKey);
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual IQueryable<IDictionary<string, object?>> LoadOperationParametersProp(string guid)
   {
      // The inner join keeps only the parameters of the operation with this GUID. The query is
      // returned unexecuted, and no ordering is applied, unlike the Pos order
      // LoadOperationPropAsync uses.
      return OperationParams.Join(Operations,
         op => op.OperationID, o => o.OperationID, (op, o) => new { op, o })
         .Where(op_o => op_o.o.OperationGUID == guid)
         .Select(op_o => new Dictionary<string, object?>
         {
            {"Parameter", op_o.op.Name},
            {"Type", op_o.op.Type},
            {"Default", op_o.op.Default},
            {"Kind", op_o.op.Kind}
         });
   }

   public virtual async Task<int> CountAllPackagesAsync(CancellationToken cancellationToken = default)
   {
      // This is logged at trace level with the method name only.
      Logger.LogTrace("        {method}", nameof(CountAllPackagesAsync));
      return await Packages.CountAsync(cancellationToken);
   }

   /// <summary>
   /// The walk is depth-first. For A over B over C, a call for A sets packageId on B and C and on
   /// the diagrams whose ParentID is A, B or C. Each level saves before it returns.
   /// </summary>
   private async Task MoveChildsRecursiveAsync(int parentId, int packageId, ClaimsPrincipal user, CancellationToken cancellationToken = default)
   {
      // ToList loads the children before the loop, so this query has finished before the recursive
      // calls start their own.
      var childs = Objects.Where(o => o.ParentID == parentId).ToList();
      foreach (var child in childs)
      {
         child.PackageID = packageId;
         await MoveChildsRecursiveAsync(child.ObjectID, packageId, user, cancellationToken);
      }
      // Only diagrams hung directly under parentId are set here; the recursive calls handle the
      // diagrams of the children.
      var childsDiagrams = Diagrams.Where(d => d.ParentID == parentId).ToList();
      foreach (var child in childsDiagrams)
      {
         child.PackageID = packageId;
      }
      await SaveChanges(user, cancellationToken);
   }

   public virtual async Task<IList<RepoTreeBranchPackage>?> LoadPackageListAsync<ParKey>(ParKey parKey, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // This completes at once, or throws if the token is already cancelled.
      await Task.Delay(0, cancellationToken: cancellationToken);
      // A null key lists the packages of the given parent (the tree's root, ID 0, gives the root
      // packages). A non-numeric string throws FormatException.
      var parentId = parKey == null ? parent?.ID ?? 0 : Convert.ToInt32(parKey);
      // Sibling packages come back in Tpos order.
      var PackageObj = Packages.Where(Pck => Pck.ParentID == parentId).OrderBy(Pck => Pck.Tpos)
         .Select(Pck => new RepoTreeBranchPackage(parent, Pck.PackageGUID, Pck.PackageID, Pck.ParentID
         , Pck.Name, "Package", null, Pck.PackageFlags, Pck.IsControlled == 1));
      var result = await PackageObj.ToListAsync(cancellationToken);
      return result;
   }

   public virtual async Task ReorderPackageListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // This numbers Tpos from 1 in the posted order. It follows the same rules as the operation
      // reorder: unlisted packages keep their value, and an unknown GUID throws before saving.
      var curNum = 1;
      foreach (var item in ordered)
      {
         var package = Packages.Single(X => X.PackageGUID == item);
         package.Tpos = curNum;
         curNum++;
      }
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task<RepoTreeBranchPackage?> LoadPackageItemAsync<Key>(Key key, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // Returns null when no package has this GUID (or id, for an int key). It throws when more
      // than one does.
      var id = key is int packageId ? packageId : -1;
      var ComObj = await Packages.Where(Pck => Pck.PackageID == id || Pck.PackageGUID == Convert.ToString(key))
         .Select(Pck => new RepoTreeBranchPackage(parent, Pck.PackageGUID, Pck.PackageID, Pck.ParentID, Pck.Name, "Package"
         , null, Pck.PackageFlags, Pck.IsControlled == 1)).SingleOrDefaultAsync(cancellationToken);
      return ComObj;
   }

   public virtual async Task<IDictionary<string, object?>?> LoadPackagePropAsync<Key>(Key key, RepoTreeBranch? parent = null
      , CancellationToken cancellationToken = default)
   {
      // SingleAsync throws unless exactly one package has this GUID.
      var package = await Packages.Where(p => p.PackageGUID == Convert.ToString(key)).SingleAsync(cancellationToken);
      // The package's element is read untracked. FirstOrDefaultAsync gives null when there is
      // none, and then every element-derived entry below is null.
      var element = await Objects.AsNoTracking().FirstOrDefaultAsync(o => o.ObjectGUID == package.PackageGUID, cancellationToken);
      return new Dictionary<string, object?>
      {
         {"GUID", package.PackageGUID},
         {"ID", package.PackageID},
         // The package's own element (same GUID), whose tabs and items the package shows, and its parent.
         {"ObjectID", element?.ObjectID},
         {"_Package", package.ParentID},
         {"Name", package.Name},
         {"Version", package.Version},
         {"Notes", package.Notes},
         {"Flags", package.PackageFlags},
         {"Isprotected", package.Protected},
         {"Logxml", package.LogXml},
         {"Codepath", package.CodePath},
         {"Namespace", package.Namespace},
         {"Iscontrolled", package.IsControlled == null ? null : package.IsControlled == 1},
         {"Lastloaddate", package.LastLoadDate},
         {"Lastsavedate", package.LastSaveDate},
         {"Created", package.CreatedDate},
         {"Modified", package.ModifiedDate},
         {"Alias", element?.Alias},
         {"Type", element?.Type},
         {"Stereotype", element?.Stereotype},
         {"Status", element?.Status},
         {"Phase", element?.Phase},
         {"Author", element?.Author},
         {"Complexity", element?.Complexity},
         {"Language", element?.GenType},
         {"Filename", element?.GenFile},
         {"KeepOpen", await Diagrams.AnyAsync(d => d.PackageID == package.PackageID && (d.ParentID == 0 || d.ParentID == null), cancellationToken)}
      };
   }

   public virtual async Task SavePackagePropAsync<Key>(Key key, IDictionary<string, object?> properties, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      // Single throws unless exactly one package has this GUID. The keys are those
      // LoadPackagePropAsync hands to the form for t_package's columns; its element's stay as they are.
      var package = Packages.Where(PkgGUID => PkgGUID.PackageGUID == Convert.ToString(key)).Single();
      foreach (var item in properties)
      {
         var value = item.Value?.ToString();
         switch (item.Key)
         {
            case "Name": package.Name = PostedText(value, package.Name); break;
            case "Version": package.Version = PostedText(value, package.Version); break;
            case "Notes": package.Notes = PostedText(value, package.Notes); break;
            case "Flags": package.PackageFlags = PostedText(value, package.PackageFlags); break;
            case "Codepath": package.CodePath = PostedText(value, package.CodePath); break;
            case "Namespace": package.Namespace = PostedText(value, package.Namespace); break;
            // Text that is not an integer, including null or "", stores null instead of keeping
            // the old value. The Logxml line below behaves the same way.
            case "Isprotected": package.Protected = int.TryParse(value, out var isProtected) ? isProtected : null; break;
            case "Logxml": package.LogXml = int.TryParse(value, out var logXml) ? logXml : null; break;
            // DateTime.TryParse reads the text with the current culture. Unparsable or null text
            // stores null, and the same holds for Lastsavedate.
            case "Lastloaddate": package.LastLoadDate = DateTime.TryParse(value, out var lastLoad) ? lastLoad : null; break;
            case "Lastsavedate": package.LastSaveDate = DateTime.TryParse(value, out var lastSave) ? lastSave : null; break;
            // Loaded as a bool, or null for an empty column: written when it is one.
            case "Iscontrolled" when bool.TryParse(value, out var isControlled):
               package.IsControlled = isControlled ? 1 : 0; break;
         }
      }

      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task MovePackageAsync<Key, PckKey>(Key key, PckKey pckKey, IObjectModelValidator objectValidator
      , ControllerContext controllerContext, CancellationToken cancellationToken = default)
   {
      // The package goes under the package pckKey; what it holds stays in it.
      var package = await Packages.SingleAsync(p => p.PackageGUID == Convert.ToString(key), cancellationToken);
      package.ParentID = Convert.ToInt32(pckKey);
      // The change is written only by this call.
      await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
   }

   public virtual async Task<IList<RepoTreeBranchPackage>?> LoadPackageRootsAsync(CancellationToken cancellationToken = default)
   {
      // Cancellation and disposal are checked before any query is built.
      cancellationToken.ThrowIfCancellationRequested();
      ThrowIfDisposed();
      Logger.LogTrace("        {method}", "LoadPackageRoots");
      // These are the root packages, those with ParentID 0, with no parent node. No order is
      // applied here, unlike the Tpos order LoadPackageListAsync uses.
      var packages = Packages.Where(p => p.ParentID == 0)
         .Select(pck_obj => new RepoTreeBranchPackage(null, pck_obj.PackageGUID, pck_obj.PackageID,
                  pck_obj.ParentID, pck_obj.Name, "Package", null, pck_obj.PackageFlags, pck_obj.IsControlled == 1));
      // The query runs here and is materialised into the returned list.
      var result = await packages.ToListAsync(cancellationToken);
      return result;
   }
}
