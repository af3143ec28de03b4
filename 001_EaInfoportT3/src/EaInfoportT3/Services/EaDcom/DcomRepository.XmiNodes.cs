/*
 * Holds the records that carry package, object and association nodes, each built on XmiNode's name
 * and GUID, plus comparers that treat nodes as the same when their GUIDs match. XmiObject adds its
 * package's GUID and name, XmiAssociation a list of end strings, and XmiAssociationStartEnd a
 * single source and target. The Deconstruct methods let callers unpack each record into a tuple,
 * and the comparers suit Distinct or hashed collections.
 */
using EA;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace EaInfoportT3.Services.EaDcom;

public partial class DcomRepository
{
    internal partial record XmiPackage : XmiNode
    {
        /// <summary>
        /// Unpacks a package as (Name, Guid, ParentGuid), so a caller can write var (name, guid,
        /// parent) = package.
        /// </summary>
        public void Deconstruct(out string Name, out string Guid, out string ParentGuid)
        {
            Name = this.Name;
            Guid = this.Guid;
            ParentGuid = this.ParentGuid;
        }
    }

    /// <summary>
    /// A node that also records the GUID and name of the package that holds it.
    /// </summary>
    internal record XmiObject : XmiNode
    {
        private readonly string packageGuid;

        private readonly string packageName;

        /// <summary>
        /// Stores the package values in readonly fields behind init-only properties, so they can
        /// still be set in object initializers or with-expressions.
        /// </summary>
        public XmiObject(string Name, string Guid, string PackageGuid, string PackageName)
            : base(Name, Guid)
        {
            packageGuid = PackageGuid;
            packageName = PackageName;
        }

        public string PackageGuid
        {
            get => packageGuid;

            init => packageGuid = value;
        }

        public string PackageName
        {
            get => packageName;

            init => packageName = value;
        }

        public override string ToString()
        {
            return $"XmiObject Name: {Name} Guid: {Guid} PackageGuid: {PackageGuid} PackageName: {PackageName}";
        }

        public void Deconstruct(out string Name, out string Guid, out string PackageGuid, out string PackageName)
        {
            Name = this.Name;
            Guid = this.Guid;
            PackageGuid = this.PackageGuid;
            PackageName = this.PackageName;
        }
    }

    internal record XmiAssociation : XmiNode
    {
        private readonly List<string> ends;


        /// <summary>
        /// Keeps the caller's list reference rather than a copy, so later changes to that list show
        /// through Ends.
        /// </summary>
        public XmiAssociation(string Name, string Guid, List<string> Ends)
            : base(Name, Guid)
            => ends = Ends;

        public List<string> Ends
        {
            get => ends;

            init => ends = value;
        }

        public override string ToString()
        {
            // Joins the ends with single spaces; ends ["a", "b"] print as "Ends: a b".
            return $"XmiAssociation Name: {Name} Guid: {Guid} Ends: {string.Join(" ", Ends)}";
        }

        public void Deconstruct(out string Name, out string Guid, out List<string> Ends)
        {
            Name = this.Name;
            Guid = this.Guid;
            Ends = this.Ends;
        }
    }

    /// <summary>
    /// An association described by one source and one target instead of a list of ends.
    /// </summary>
    internal record XmiAssociationStartEnd : XmiNode
    {
        private readonly string source;

        private readonly string target;

        public XmiAssociationStartEnd(string Name, string Guid, string Source, string Target)
            : base(Name, Guid)
        {
            source = Source;
            target = Target;
        }

        public string Source
        {
            get => source;

            init => source = value;
        }

        public string Target
        {
            get => target;

            init => target = value;
        }

        public override string ToString()
        {
            return $"XmiAssociation Name: {Name} Guid: {Guid} Start: {Source} => End: {Target}";
        }

        public void Deconstruct(out string Name, out string Guid, out string Source, out string Target)
        {
            Name = this.Name;
            Guid = this.Guid;
            Source = this.Source;
            Target = this.Target;
        }
    }

    /// <summary>
    /// Equality rests only on the GUID, ignoring case and every other field. The hash uses the same
    /// case-insensitive comparer, so "ABC" and "abc" hash alike and compare equal, and a HashSet
    /// keeps just one of them.
    /// </summary>
    internal class XmiNodeComparer : IEqualityComparer<XmiNode>
    {
        public bool Equals(XmiNode? x, XmiNode? y)
        {
            return string.Equals(x.Guid, y.Guid, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode([DisallowNull] XmiNode obj)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Guid);
        }
    }

    /// <summary>
    /// Applies the same GUID-only, case-insensitive rule to collections typed as XmiObject.
    /// </summary>
    internal class XmiObjectComparer : IEqualityComparer<XmiObject>
    {
        public bool Equals(XmiObject? x, XmiObject? y)
        {
            return string.Equals(x.Guid, y.Guid, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode([DisallowNull] XmiObject obj)
        {
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Guid);
        }
    }
}
