using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Authentication.OpenIdConnect;
using Microsoft.AspNetCore.Http;

namespace EaInfoportT3.AspNetCore.Authentication;

/// <summary>
/// When the sign-in has expired, a page's background (AJAX) request gets 401 instead of being
/// redirected to a sign-in page it cannot show; other requests are redirected as before.
/// </summary>
public static class SessionExpiration
{
    private static bool IsAjax(HttpRequest request) => request.Headers.XRequestedWith == "XMLHttpRequest";

    public static Func<RedirectContext<CookieAuthenticationOptions>, Task> WrapRedirectToLogin(Func<RedirectContext<CookieAuthenticationOptions>, Task> redirect)
    {
        return context =>
        {
            if (!IsAjax(context.Request))
                return redirect(context);
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            return Task.CompletedTask;
        };
    }

    public static Func<RedirectContext, Task> WrapRedirectToIdentityProvider(Func<RedirectContext, Task> redirect)
    {
        return context =>
        {
            if (!IsAjax(context.Request))
                return redirect?.Invoke(context) ?? Task.CompletedTask;
            context.Response.StatusCode = StatusCodes.Status401Unauthorized;
            context.HandleResponse();
            return Task.CompletedTask;
        };
    }
}
