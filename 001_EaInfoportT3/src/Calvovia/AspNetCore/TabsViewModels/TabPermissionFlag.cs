/*
 * Combinable tab rights with the same values as ObjectPermissionFlag; All is Read | Edit | Insert
 * | Delete, value 15.
 */
using Calvovia.EA.Models.RepositoryNode;
using System;
using System.ComponentModel.DataAnnotations;


namespace Calvovia.AspNetCore.TabsViewModels
{
    [Flags]
    public enum TabPermissionFlag
    {
        None = 0,
        Read = 1 << 0,
        Edit = 1 << 1,
        Insert = 1 << 2,
        Delete = 1 << 3,
        All = Read | Edit | Insert | Delete
    }
}
