/*
 * Fills unset columns of Enterprise Architect diagram, package and object rows just before EF Core
 * saves them. It hooks both the sync and async save paths, and both call one pass over the change
 * tracker. Diagrams and packages are handled first and objects last, so a package's dates are
 * already filled when a new package object copies them. One timestamp is taken per save and shared
 * by every row it stamps. Values that are already set are never overwritten.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Diagnostics;
using EaInfoportT3.Models.Repository;


namespace EaInfoportT3.EntArch
{
    /// <summary>
    /// EF Core SaveChanges interceptor that pre-populates Enterprise Architect repository
    /// rows (diagrams, packages and objects) with EA's model element defaults before they
    /// are saved. Only missing or invalid values are filled in.
    /// </summary>
    public sealed class EaRepositoryDefaultsInterceptor : SaveChangesInterceptor
    {
        /// <summary>
        /// Shared single instance; the private constructor below means this is the only instance,
        /// and it holds no per-context state, so one object can serve every context it is
        /// registered with.
        /// </summary>
        public static readonly EaRepositoryDefaultsInterceptor Instance = new();

        /// <summary>
        /// Compared case-insensitively against the object's Type, so "package" and "PACKAGE" also
        /// count as package elements.
        /// </summary>
        private const string PackageObjectType = "Package";

        private const string DefaultVersion         = "1.0";
        private const string DefaultStatus          = "Proposed";
        private const string DefaultPhase           = "1.0";
        private const string DefaultComplexity      = "1";
        private const string DefaultElementLanguage = "Java";
        private const string DefaultPackageLanguage = "<none>";
        private const string DefaultScope           = "Public";

        private EaRepositoryDefaultsInterceptor() { }

        public override InterceptionResult<int> SavingChanges(
            DbContextEventData eventData,
            InterceptionResult<int> result)
        {
            // Defaults go onto the tracked entities before the base call, so the values filled in
            // here are part of the SQL this same save writes.
            ApplyDefaults(eventData.Context);
            return base.SavingChanges(eventData, result);
        }

        public override ValueTask<InterceptionResult<int>> SavingChangesAsync(
            DbContextEventData eventData,
            InterceptionResult<int> result,
            CancellationToken cancellationToken = default)
        {
            ApplyDefaults(eventData.Context);
            return base.SavingChangesAsync(eventData, result, cancellationToken);
        }

        private static void ApplyDefaults(Microsoft.EntityFrameworkCore.DbContext context)
        {
            // A null context leaves the save untouched rather than throwing.
            if (context == null) return;

            // Read once per save so that every row stamped in this call gets the same created or
            // modified time.
            var now = DateTime.Now;

            foreach (EntityEntry<TDiagram> entry in context.ChangeTracker.Entries<TDiagram>())
            {
                if (entry.State == EntityState.Added || entry.State == EntityState.Modified)
                {
                    bool isNew = entry.State == EntityState.Added;
                    ApplyDefaults(entry.Entity, isNew, now);

                    // For an updated row whose CreatedDate is null or MinValue, the column is
                    // marked unchanged so the update does not write that empty value over the
                    // stored creation date.
                    if (!isNew && IsInvalidDate(entry.Entity.CreatedDate))
                        entry.Property(d => d.CreatedDate).IsModified = false;
                }
            }

            foreach (EntityEntry<TPackage> entry in context.ChangeTracker.Entries<TPackage>())
            {
                if (entry.State == EntityState.Added || entry.State == EntityState.Modified)
                {
                    bool isNew = entry.State == EntityState.Added;
                    ApplyDefaults(entry.Entity, isNew, now);

                    if (!isNew && IsInvalidDate(entry.Entity.CreatedDate))
                        entry.Property(p => p.CreatedDate).IsModified = false;
                }
            }

            // Only inserted objects get defaults; modified objects are left as they are.
            foreach (EntityEntry<TObject> entry in context.ChangeTracker.Entries<TObject>())
            {
                if (entry.State == EntityState.Added)
                {
                    var obj = entry.Entity;
                    bool isPackage = string.Equals(obj.Type, PackageObjectType, StringComparison.OrdinalIgnoreCase);

                    // Pdata1 is read as the linked package id; text that is not a number, or a
                    // value of zero or less, skips the package lookup.
                    if (isPackage && int.TryParse(obj.Pdata1, out int linkedPackageId) && linkedPackageId > 0)
                    {
                        // Searches every tracked package whatever its state, including unchanged
                        // ones, but never queries the database, so an untracked package is not
                        // found.
                        var pkg = context.ChangeTracker.Entries<TPackage>()
                            .Select(p => p.Entity)
                            .FirstOrDefault(p => p.PackageID == linkedPackageId);

                        if (pkg != null)
                            ApplyPackageElementDefaults(obj, pkg);
                    }

                    // Runs after the package copy, so dates taken from the package win and "now"
                    // only fills what is still invalid.
                    ApplyNewElementDefaults(obj, isPackage, now);
                }
            }
        }

        internal static void ApplyDefaults(TDiagram diagram, bool isNew, DateTime now)
        {
            // ??= assigns only when the value is null; a stored 0 stays 0.
            diagram.AttPub ??= 1;
            diagram.AttPri ??= 1;
            diagram.AttPro ??= 1;
            diagram.ShowForeign ??= 1;
            diagram.ShowBorder ??= 1;
            diagram.ShowPackageContents ??= 1;
            diagram.ShowDetails ??= 0;
            diagram.Locked ??= 0;
            diagram.ParentID ??= 0;

            if (string.IsNullOrEmpty(diagram.Orientation)) diagram.Orientation = "P";
            // Null, zero and negative scales all become 100, e.g. a Scale of -5 is saved as 100.
            if (diagram.Scale is null or <= 0) diagram.Scale = 100;

            // ModifiedDate is filled only when invalid; a valid value on an update is kept, not
            // bumped to now.
            if (IsInvalidDate(diagram.ModifiedDate)) diagram.ModifiedDate = now;

            if (isNew)
            {
                if (IsInvalidDate(diagram.CreatedDate)) diagram.CreatedDate = now;
                if (string.IsNullOrEmpty(diagram.Version)) diagram.Version = DefaultVersion;
            }
        }

        internal static void ApplyDefaults(TPackage package, bool isNew, DateTime now)
        {
            if (IsInvalidDate(package.ModifiedDate)) package.ModifiedDate = now;

            if (isNew)
            {
                if (IsInvalidDate(package.CreatedDate)) package.CreatedDate = now;
                if (string.IsNullOrEmpty(package.Version)) package.Version = DefaultVersion;
            }
        }

        internal static void ApplyPackageElementDefaults(TObject element, TPackage package)
        {
            // A PackageID of 0 is taken from the package's ParentID, e.g. with ParentID 12 the
            // element is saved with PackageID 12.
            if (element.PackageID == 0) element.PackageID = package.ParentID;
            // Dates are copied only when the package's own date is valid, so an invalid package
            // date never spreads to the element.
            if (IsInvalidDate(element.CreatedDate) && !IsInvalidDate(package.CreatedDate)) element.CreatedDate = package.CreatedDate;
            if (IsInvalidDate(element.ModifiedDate) && !IsInvalidDate(package.ModifiedDate)) element.ModifiedDate = package.ModifiedDate;
        }

        internal static void ApplyNewElementDefaults(TObject element, bool isPackage, DateTime now)
        {
            if (string.IsNullOrEmpty(element.Status)) element.Status = DefaultStatus;
            if (string.IsNullOrEmpty(element.Version)) element.Version = DefaultVersion;
            if (string.IsNullOrEmpty(element.Phase)) element.Phase = DefaultPhase;
            if (string.IsNullOrEmpty(element.Complexity)) element.Complexity = DefaultComplexity;
            if (string.IsNullOrEmpty(element.GenType)) element.GenType = isPackage ? DefaultPackageLanguage : DefaultElementLanguage;
            if (string.IsNullOrEmpty(element.Scope)) element.Scope = DefaultScope;
            if (string.IsNullOrEmpty(element.Abstract)) element.Abstract = "0";

            element.Ntype ??= 0;
            element.Tagged ??= 0;
            element.Effort ??= 0;
            element.Backcolor ??= -1;
            element.Bordercolor ??= -1;
            element.BorderWidth ??= -1;
            element.Fontcolor ??= -1;
            element.BorderStyle ??= 0;
            element.IsRoot ??= 0;
            element.IsLeaf ??= 0;
            element.IsSpec ??= 0;
            element.IsActive ??= 0;
            element.Classifier ??= 0;
            element.ParentID ??= 0;
            element.DiagramID ??= 0;

            if (IsInvalidDate(element.CreatedDate)) element.CreatedDate = now;
            // By this point CreatedDate is valid, either kept or set to now, so ModifiedDate falls
            // back to the creation time.
            if (IsInvalidDate(element.ModifiedDate)) element.ModifiedDate = element.CreatedDate;
        }

        /// <summary>
        /// Null and DateTime.MinValue both count as unset; every other value, even one far in the
        /// past, counts as valid.
        /// </summary>
        private static bool IsInvalidDate(DateTime? value)
        {
            return !value.HasValue || value.Value == DateTime.MinValue;
        }
    }
}
