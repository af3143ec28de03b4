/*
 * Turns a claims principal into a JSON object for the log: an "identities" array with each
 * identity's authentication type, name and a "claims" array of type/value pairs.
 */
using System.Security.Claims;
using System.Text.Json.Nodes;

namespace EaInfoportT3.Helpers;

public static class ClaimsPrincipalHelper
{
    /// <summary>
    /// The principal's identities with their claims, for the log.
    /// </summary>
    public static JsonNode ToJson(this ClaimsPrincipal principal)
    {
        var identities = new JsonArray();
        foreach (var identity in principal.Identities)
        {
            var claims = new JsonArray();
            foreach (var claim in identity.Claims)
                claims.Add(new JsonObject { ["type"] = claim.Type, ["value"] = claim.Value });
            // An identity without claims still gets an empty claims array, and a principal without
            // identities gives an empty "identities" array.
            identities.Add(new JsonObject { ["authenticationType"] = identity.AuthenticationType, ["name"] = identity.Name, ["claims"] = claims });
        }
        return new JsonObject { ["identities"] = identities };
    }
}
