/*
 * Supplies the IdentityError the store returns on a concurrency conflict, coded with the method's
 * own name.
 */
using Calvovia.Extensions.Identity.Core;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.ActiveDirectory
{
    public class ActiveDirectoryErrorDescriber
    {
        public virtual IdentityError ConcurrencyFailure()
        {
            return new IdentityError { Code = nameof(ConcurrencyFailure), Description = Resources.ConcurrencyFailure };
        }
    }
}
