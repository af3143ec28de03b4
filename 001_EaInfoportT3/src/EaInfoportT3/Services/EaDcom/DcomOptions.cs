/*
 * File path and credentials, bound as options for the Dcom service.
 */
namespace EaInfoportT3.Services.EaDcom;

public class DcomOptions
{
    public string FilePath { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
}
