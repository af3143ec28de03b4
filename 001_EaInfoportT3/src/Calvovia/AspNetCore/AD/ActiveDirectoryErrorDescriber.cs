/*
 * Builds the IdentityError values reported for directory operations: each method pairs a Code
 * equal to its own method name with a description from resources, and because every method is
 * virtual a subclass can change the wording.
 */
using Calvovia.Extensions.ActiveDirectory.Core;
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.AD;

public class ActiveDirectoryErrorDescriber
{
    public virtual IdentityError ConcurrencyFailure()
    {
        // Code stays fixed to the method name, so callers can match on it whatever the Description
        // text says.
        return new IdentityError { Code = nameof (ConcurrencyFailure), Description = Resources.ConcurrencyFailure };
    }

    public virtual IdentityError InvalidActiveDirectoryName(string name)
    {
        // The rejected name is passed to the resource formatter so that it appears inside the
        // description.
        return new IdentityError { Code = nameof (InvalidActiveDirectoryName), Description = ActiveDirectoryResources.FormatInvalidActiveDirectoryName(name) };
    }

    public virtual IdentityError DuplicateActiveDirectoryName(string name)
    {
        return new IdentityError { Code = nameof (DuplicateActiveDirectoryName), Description = ActiveDirectoryResources.FormatDuplicateActiveDirectoryName(name) };
    }
}
