using System.Collections.Generic;
using Calvovia.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;

namespace EaInfoportT3.Data
{
    /// <summary>
    /// Holds one context per repository, keyed by an int identifier; a key can appear once, so a
    /// second context for the same key must replace the first.
    /// </summary>
    public class ListOfRepositoryDbContextOptions
    {
        public Dictionary<int, RepositoryDbContext> DbContexts { get; set; } = new Dictionary<int, RepositoryDbContext>();
    }

    public static class ListOfRepositoryDbContextCollectionExtensions
    {
        /// <summary>
        /// Registers RepositoryDbContextList as a service.
        /// </summary>
        /// <param name="collection">A collection of services.</param>
        /// <returns>A collection of services with RepositoryDbContextList registered.</returns>
        public static IServiceCollection AddListOfDbContext(this IServiceCollection collection)
        {
            // Transient registration gives every resolution a fresh RepositoryDbContextList
            // instance rather than a shared one.
            return collection.AddTransient<RepositoryDbContextList>();
        }
    }
}
