using Calvovia.Extensions.DynamicDetail.Core;
using Microsoft.AspNetCore.Identity;

namespace Calvovia.AspNetCore.DynamicDetail;

/// <summary>
/// Errors DynamicDetailManager returns when a page is not bound where it was looked for; the code
/// is the method name.
/// </summary>
public class DynamicDetailErrorDescriber
{
    public virtual IdentityError PageNotInUser(string userName)
    {
        return new IdentityError { Code = nameof(PageNotInUser), Description = DynamicDetailResources.FormatPageNotInUser(userName) };
    }

    public virtual IdentityError PageNotInGroup(string groupName)
    {
        return new IdentityError { Code = nameof(PageNotInGroup), Description = DynamicDetailResources.FormatPageNotInGroup(groupName) };
    }

    public virtual IdentityError PageNotInRepository(string repositoryName)
    {
        return new IdentityError { Code = nameof(PageNotInRepository), Description = DynamicDetailResources.FormatPageNotInRepository(repositoryName) };
    }
}
