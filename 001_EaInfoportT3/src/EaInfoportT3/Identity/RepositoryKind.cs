/*
 * Repository kinds; None is zero, so unset values read as None.
 */
namespace EaInfoportT3.Identity
{
    public enum RepositoryKind
    {
        None = 0,
        Portal = 1,
        Normal = 2
    }
}
