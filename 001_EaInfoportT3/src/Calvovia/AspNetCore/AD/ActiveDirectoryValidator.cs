/*
 * Checks a directory before it is saved. A null, empty or whitespace name fails at once. Otherwise
 * the name is looked up through the manager, and it fails as a duplicate only when a directory
 * with a different Id already holds it.
 */
using EaInfoportT3.AD.Models;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.AD;

/// <summary>
/// A directory needs a name, and no other directory may carry the same one.
/// </summary>
public class ActiveDirectoryValidator : IActiveDirectoryValidator
{
    public ActiveDirectoryValidator(ActiveDirectoryErrorDescriber errors = null)
    {
        Describer = errors ?? new ActiveDirectoryErrorDescriber();
    }

    private ActiveDirectoryErrorDescriber Describer { get; }

    public virtual IdentityResult ValidateAsync(ActiveDirectoryManager manager, IActiveDirectory activeDirectory)
    {
        if (string.IsNullOrWhiteSpace(activeDirectory.Name))
            return IdentityResult.Failed(Describer.InvalidActiveDirectoryName(activeDirectory.Name));

        // The lookup is awaited synchronously through Result, so the method returns a plain
        // IdentityResult despite its Async name.
        var owner = manager.FindActiveDirectoryByNameAsync(activeDirectory.Name).Result;
        // A match with the same Id is the directory itself, so an update that keeps its name
        // passes.
        if (owner != null && owner.Id != activeDirectory.Id)
            return IdentityResult.Failed(Describer.DuplicateActiveDirectoryName(activeDirectory.Name));

        return IdentityResult.Success;
    }
}
