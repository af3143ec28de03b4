/*
 * Maps a ClaimsPrincipal to an OpenIdToken in one synchronous call.
 */
using System.Security.Claims;

namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    public interface IOpenIdManager
    {
        OpenIdToken GetOpenIdToken(ClaimsPrincipal principal);
    }
}
