namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    /// <summary>
    /// Global constants to map editable keys(used in DB and local file for debbuging) to their purpose
    /// </summary>
    public static class OpenIdConsts
    {
        /// <summary>
        /// Name of the named section of openid
        /// </summary>
        public const string OPENID_SECTION = "KeyCloak";
        /// <summary>
        /// Configuration keys under the KeyCloak section; their values say which claim or text maps
        /// to each user field.
        /// </summary>
        public const string CONFIGURABLE_EMAIL_KEY = "EmailContains";
        public const string CONFIGURABLE_USER_KEY = "ClaimToMatchToUser";
        public const string CONFIGURABLE_GIVENNAME_KEY = "GivenNameContains";
        public const string CONFIGURABLE_SURNAME_KEY = "SurNameContains";
        /// <summary>
        /// Claim type used to match a user when ClaimToMatchToUser is not set.
        /// </summary>
        public const string DEFAULT_USER_TYPE = "preferred_username";
        /// <summary>
        /// Domain text appended to build an email address for a user from the OpenID provider.
        /// </summary>
        public const string DEFAULT_OPENID_EMAIL_POST = "@OpenIDEaInfoportT3.cz";

        /// <summary>
        /// Claim to match to a group. It should match one of the groups in jwt token (oidc tokens)
        /// </summary>
        public const string CONFIGURABLE_GROUP_KEY = "ClaimToMatchToGroup";

        /// <summary>
        /// Default group type of the claim to match to the group that is in jwt token (oidc tokens)
        /// </summary>
        public const string DEFAULT_GROUP_TYPE = "groups";

        /// <summary>
        /// Name of the portal admin group for in web server administration
        /// </summary>
        public const string CONFIGURABLE_PORTAL_ADMIN_GROUP_KEY = "PortalAdminGroup";
    }
}
