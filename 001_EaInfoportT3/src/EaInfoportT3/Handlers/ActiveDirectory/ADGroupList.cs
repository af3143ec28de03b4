namespace EaInfoportT3.Handlers.ActiveDirectory;

/// <summary>
/// The directory users gathered for one portal group of one repository.
/// </summary>
public class ADGroupList
{
    public string GroupID { get; set; }
    public int RepositoryID { get; set; }
    public List<Dictionary<string, string>> Users { get; set; } = new();
}
