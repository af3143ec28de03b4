using System.Security.Claims;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Authentication;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Handlers.Authentication;

public class ValidateUrlKeyAuthenticationSchemeOptions : AuthenticationSchemeOptions
{
}

/// <summary>
/// The "URLKEY" scheme of the actions that a shared link opens: a signed-in user passes as signed
/// in; a request that carries a key passes on to the action, which checks the key against the user
/// it was issued to; any other request is sent to sign in.
/// </summary>
public class ValidateUrlKeyAuthenticationHandler : AuthenticationHandler<ValidateUrlKeyAuthenticationSchemeOptions>
{
    public ValidateUrlKeyAuthenticationHandler(IOptionsMonitor<ValidateUrlKeyAuthenticationSchemeOptions> options, ILoggerFactory logger, UrlEncoder encoder)
        : base(options, logger, encoder)
    {
    }

    protected override async Task<AuthenticateResult> HandleAuthenticateAsync()
    {
        var signedIn = await Context.AuthenticateAsync();
        if (signedIn.Succeeded)
            return AuthenticateResult.Success(new AuthenticationTicket(signedIn.Principal, Scheme.Name));

        if (!string.IsNullOrEmpty(Request.Query["key"]))
            return AuthenticateResult.Success(new AuthenticationTicket(new ClaimsPrincipal(new KeyIdentity(Scheme.Name)), Scheme.Name));

        return AuthenticateResult.NoResult();
    }

    protected override Task HandleChallengeAsync(AuthenticationProperties properties)
    {
        return Context.ChallengeAsync(properties);
    }

    /// <summary>
    /// A request passed on its key: no claims (the actions take it as not signed in), named after
    /// the scheme, the name the antiforgery tokens of the shared page's forms ask of it.
    /// </summary>
    private sealed class KeyIdentity(string scheme) : ClaimsIdentity(scheme)
    {
        public override string Name => AuthenticationType;
    }
}
