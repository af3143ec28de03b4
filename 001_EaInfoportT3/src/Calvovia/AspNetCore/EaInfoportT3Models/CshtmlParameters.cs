namespace Calvovia.AspNetCore.EaInfoportT3Models
{
    /// <summary>
    /// Enumeration of parameters relevant for permissions management.
    /// </summary>
    public enum CshtmlParameters
    {
        /// <summary>
        /// GUID
        /// </summary>
        GUID,
    }
}
