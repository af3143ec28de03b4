/*
 * Names of searchable fields kept as shared strings; most carry an EA_ prefix, while Name, Type,
 * Stereotype, Notes and GUID are bare.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Search
{
    public static class SearchEntity
    {
    /// <summary>
    /// These are static readonly fields, not const, so they are read at run time and cannot serve
    /// as attribute arguments or switch case labels.
    /// </summary>
    public static readonly string EaObjectType = "EA_ObjectType", 

                                  Name = "Name", 
                                  Type = "Type",
                                  Stereotype = "Stereotype", 
                                  Notes = "Notes",

                                  GUID = "GUID",
                                  Author = "EA_Author",
                                  Created = "EA_CreatedDate",
                                  Modified = "EA_ModifiedDate",
                                  Version = "EA_Version",
                                  Package = "EA_ZPackage",

                                  Status = "EA_Status",

                                  ParentPackageId = "EA_ParentPackageID";
                                  
    }

}
