namespace Calvovia.AspNetCore.Enumeration
{
    /// <summary>
    /// Role names checked by the action filters and policies (the name is the role's Name); also
    /// the resource type that localizes role names.
    /// </summary>
    public enum ApplicationRoles
    {
        none = 0,
        None = none,
        AdminRepository,
        EditorGlossary,
        Tree,
        Views,
        Publication
    }
}
