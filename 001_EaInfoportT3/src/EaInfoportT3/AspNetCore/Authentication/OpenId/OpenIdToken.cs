namespace EaInfoportT3.AspNetCore.Authentication.OpenId
{
    /// <summary>
    /// The user as the OpenID provider describes them.
    /// </summary>
    public class OpenIdToken
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string GivenName { get; set; }
        public string SurName { get; set; }
    }
}
