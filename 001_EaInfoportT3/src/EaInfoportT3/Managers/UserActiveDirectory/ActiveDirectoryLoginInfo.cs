/*
 * Holds the user name and password checked in credential login.
 */
namespace EaInfoportT3.Managers.UserActiveDirectory;

public struct ActiveDirectoryLoginInfo
{
    public string UserName { get; set; }
    public string Password { get; set; }
}
