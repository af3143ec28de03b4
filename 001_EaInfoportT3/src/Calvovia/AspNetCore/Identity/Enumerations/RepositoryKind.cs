namespace Calvovia.AspNetCore.Identity.Enumerations
{
    /// <summary>
    /// Values of Repository.Kind: the portal's own administration repository and a model
    /// repository.
    /// </summary>
    public enum RepositoryKind
    {
        admin = 1,
        standard = 2
    }
}
