/*
 * Defines positional records for XMI nodes (objects tied to a package, associations with a list of
 * ends, and associations with a source and target), plus comparers that count two nodes as the
 * same when their Guids match, ignoring case.
 */
namespace EaInfoportT3.Services.EaDcom
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    
    using Calvovia.EntArch.Repository.Entity.Connector;
    using Calvovia.EntArch.Repository.Entity.Element;
    using Calvovia.EntArch.Repository.Entity.Attribute;
    using Calvovia.EntArch.Repository.Entity.Operation;

    using EA;


    public partial class DcomRepository
    {
        internal partial record XmiPackage : XmiNode { }
        /// <summary>
        /// Besides its own Name and Guid, each object records the Guid and name of its package.
        /// </summary>
        internal record XmiObject(string Name, string Guid, string PackageGuid, string PackageName) : XmiNode(Name, Guid) 
        {
            public override string ToString()
            {
                return $"XmiObject Name: {Name} Guid: {Guid} PackageGuid: {PackageGuid} PackageName: {PackageName}";
            }
        }
        internal record XmiAssociation(string Name, string Guid, List<string> Ends) : XmiNode(Name, Guid) 
        {
            public override string ToString()
            {
                // Ends are joined with single spaces, so an empty list prints nothing after
                // "Ends:".
                return $"XmiAssociation Name: {Name} Guid: {Guid} Ends: {string.Join(" ", this.Ends)}";
            }
        }
        internal record XmiAssociationStartEnd(string Name, string Guid, string Source, string Target) : XmiNode(Name, Guid)
        {
            public override string ToString()
            {
                // Prints "Start: Source => End: Target" to show the direction of the link.
                return $"XmiAssociation Name: {Name} Guid: {Guid} Start: {Source} => End: {Target}";
            }
        }
        internal class XmiNodeComparer : IEqualityComparer<XmiNode>
        {
            /// <summary>
            /// Only Guid is compared, so "AB-1" and "ab-1" match even when Name differs.
            /// </summary>
            public bool Equals(XmiNode x, XmiNode y)
            {
                if (string.Equals(x.Guid, y.Guid, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return false;
            }

            public int GetHashCode(XmiNode obj)
            {
                // Uses the same case-insensitive ordinal comparer as Equals, so equal Guids give
                // equal hashes in sets or Distinct.
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Guid);
            }
        }
        
        internal class XmiObjectComparer : IEqualityComparer<XmiObject>
        {
            /// <summary>
            /// Two objects with the same Guid count as duplicates even when their package fields
            /// differ.
            /// </summary>
            public bool Equals(XmiObject x, XmiObject y)
            {
                if (string.Equals(x.Guid, y.Guid, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
                return false;
            }

            public int GetHashCode(XmiObject obj)
            {
                return StringComparer.OrdinalIgnoreCase.GetHashCode(obj.Guid);
            }
        }
    }
}
