using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;

namespace EaInfoportT3.Managers.RepositoryId
{
    /// <summary>
    /// Manager for giving correct repository id to user after login or when saving settings (main menu)
    /// </summary>
    public interface IRepositoryIdManager
    {
        /// <summary>
        /// Method for assigning correct repository id to user. If user does not have any repository or previous
        /// repository, first available repository is assigned to user. Exception is thrown if there are no repositories.
        /// </summary>
        /// <param name="applicationUser">User where repository id should be updated.</param>
        Task AssignCorrectRepositoryIdToUser(ApplicationUser applicationUser);
    }
}
