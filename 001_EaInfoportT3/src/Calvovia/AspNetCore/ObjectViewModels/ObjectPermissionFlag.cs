/*
 * Combinable object rights; None is 0 and All is Read | Edit | Insert | Delete, value 15.
 */
using System;

namespace Calvovia.AspNetCore.ObjectViewModels
{
    [Flags]
    public enum ObjectPermissionFlag
    {
        None = 0,
        Read = 1 << 0,
        Edit = 1 << 1,
        Insert = 1 << 2,
        Delete = 1 << 3,
        All = Read | Edit | Insert | Delete
    }
}
