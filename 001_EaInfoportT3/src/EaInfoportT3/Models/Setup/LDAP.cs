/*
 * Settings for two sign-in sources: LDAP, with behaviour flags and a list of domains each given by
 * IP, user and password, and KeyCloak, with server, client, claim-matching, redirect and logout
 * values. Both have an Active switch; PrincipalContextProxy reads an LDAP active key straight from
 * configuration.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.Setup;

public class LDAP
{
    public bool Active { get; set; }
    public bool OnlyActiveDirectoryGroups { get; set; }
    public bool AutomaticLogin { get; set; }
    public bool DatabasePreference { get; set; }
    public bool FalseLoginAsHost { get; set; }

    /// <summary>
    /// Starts as an empty list, not null.
    /// </summary>
    public List<LdapDomainModel> Domains { get; set; } = [];
}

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
    /// Starts as an empty list, not null.
    /// </summary>
    public List<string> Scopes { get; set; } = [];
    public string PushedAuthorizationBehavior { get; set; }
}

public class LdapDomainModel
{
    public string IP { get; set; }
    public string User { get; set; }
    public string Password { get; set; }
}
