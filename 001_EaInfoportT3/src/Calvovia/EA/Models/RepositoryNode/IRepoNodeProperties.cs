using System.Collections.Generic;

namespace Calvovia.EA.Models.RepositoryNode
{
    /// <summary>
    /// A repository node carrying a set of named properties
    /// </summary>
    public interface IRepoNodeProperties
    {
        IDictionary<string, object> Properties { get; set; }

        /// <summary>
        /// This returns a separate dictionary so that callers can change it without touching
        /// Properties.
        /// </summary>
        IDictionary<string, object> PropertiesClone();
    }
}
