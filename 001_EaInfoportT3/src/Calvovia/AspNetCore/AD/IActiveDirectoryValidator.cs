using EaInfoportT3.AD.Models;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.AD;

/// <summary>
/// Checks a directory before the manager creates or updates it.
/// </summary>
public interface IActiveDirectoryValidator
{
    IdentityResult ValidateAsync(ActiveDirectoryManager manager, IActiveDirectory activeDirectory);
}
