/*
 * Active Directory login settings: on/off flags for login behaviour, and a list of domains, each
 * with an address and the account used to connect to it; the list starts empty rather than null.
 */
using System.Collections.Generic;

namespace EaInfoportT3.Models.Setup
{
    public class LDAP
    {
        public bool Active { get; set; }
        public bool OnlyActiveDirectoryGroups { get; set; }
        public bool AutomaticLogin { get; set; }
        public bool DatabasePreference { get; set; }
        public bool FalseLoginAsHost { get; set; }

        public List<LdapDomainModel> Domains { get; set; } = new List<LdapDomainModel>();


    }

    public class LdapDomainModel
    {
        public string IP { get; set; }

        public string User { get; set; }

        public string Password { get; set; }
    }

}
