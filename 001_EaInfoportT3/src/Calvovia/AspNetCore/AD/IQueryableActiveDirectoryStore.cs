using System.Linq;

namespace Calvovia.AspNetCore.AD
{
    /// <summary>
    ///     Defines IQueryable properties for accessing active directories and their groups.
    /// </summary>
    public interface IQueryableActiveDirectoryStore
        : IActiveDirectoryStore
    {
        /// <summary>
        ///     Gets an IQueryable collection of active directories.
        /// </summary>
        IQueryable<ActiveDirectory> ActiveDirectories { get; }

        /// <summary>
        ///     Gets an IQueryable collection of Groups.
        /// </summary>
        IQueryable<ActiveDirectoryGroup> ActiveDirectoryGroups { get; }

        /// <summary>
        ///     Gets an IQueryable collection of links between directory groups and application groups.
        /// </summary>
        IQueryable<IdentityDirectoryGroup> ActiveDirectoryGroupsApplicationGroupsRel { get; }
    }
}
