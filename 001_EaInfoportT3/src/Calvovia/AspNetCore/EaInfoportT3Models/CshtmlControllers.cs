namespace Calvovia.AspNetCore.EaInfoportT3Models
{
    /// <summary>
    /// Enumeration of controllers relevant for permissions management.
    /// </summary>
    public enum CshtmlControllers
    {
        /// <summary>
        /// Search (Search)
        /// </summary>
        Search,

        /// <summary>
        /// Account (Account)
        /// </summary>
        Account,

        /// <summary>
        /// Repository (Repository)
        /// </summary>
        Repository,

        /// <summary>
        /// Model (Repository)
        /// </summary>
        Model,

        /// <summary>
        /// Home (Home)
        /// </summary>
        Home,
    }
}
