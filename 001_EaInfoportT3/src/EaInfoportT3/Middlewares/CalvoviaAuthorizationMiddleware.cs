using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;

namespace EaInfoportT3.Middlewares
{
    /// <summary>
    /// The authorization step of the pipeline: ASP.NET Core's authorization middleware, which
    /// applies the endpoints' [Authorize] policies (AddInfoportAuthorization registers them).
    /// </summary>
    public class CalvoviaAuthorizationMiddleware : AuthorizationMiddleware
    {
        public CalvoviaAuthorizationMiddleware(RequestDelegate next, IAuthorizationPolicyProvider policyProvider, IServiceProvider services)
            : base(next, policyProvider, services)
        {
        }
    }
}
