/*
 * Two names, for an application user parameter and a repository parameter.
 */
namespace EaInfoportT3.Controllers
{
    public enum ActionFilterParameters
    {
        _ApplicationUserParam,
        _RepositoryParam
    }
}
