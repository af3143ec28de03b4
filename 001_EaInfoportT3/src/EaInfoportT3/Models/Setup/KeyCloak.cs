/*
 * Settings for signing in through an OpenID Connect server: an on/off switch, the realm, metadata
 * and client registration, the claims matched to users and groups, email and name filters, the
 * portal admin group and the logout address.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.Setup
{
    public class KeyCloak
    {
        public bool Active { get; set; }

        public bool OnlyOpenIdGroups { get; set; }

        public string ServerRealm { get; set; }

        public string Metadata { get; set; }

        public string ClientId { get; set; }

        public string RedirectUri { get; set; }

        public string ClientSecret { get; set; }

        public string ClaimToMatchToUser { get; set; }

        public string ClaimToMatchToGroup { get; set; }

        public string EmailContains { get; set; }

        public string GivenNameContains { get; set; }

        public string SurNameContains { get; set; }

        public string PortalAdminGroup { get; set; }

        public string LogoutUri { get; set; }
        /// <summary>
        /// Starts as an empty list rather than null.
        /// </summary>
        public List<string> Scopes { get; set; } = new();
    }
}
