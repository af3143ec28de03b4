/*
 * Holds the external logins already linked to the user and the other authentication schemes, with
 * a flag for showing a remove button and a status message.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Authentication;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageViewModels
{
    public class ExternalLoginsViewModel
    {
        public IList<UserLoginInfo> CurrentLogins { get; set; }

        public IList<AuthenticationScheme> OtherLogins { get; set; }

        public bool ShowRemoveButton { get; set; }

        public string StatusMessage { get; set; }
    }
}
