/*
 * Node lock states; Open is zero, so default values read Open.
 */
namespace EaInfoportT3.Models.RepositoryViewModels
{
    public enum NodeLock
    {
        Open = 0,
        Edit = 1, //lock_open
        Close = 2 //lock
    }
}
