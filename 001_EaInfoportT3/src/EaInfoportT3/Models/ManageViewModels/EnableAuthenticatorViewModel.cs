/*
 * Binds the verification code typed while enabling an authenticator, beside the shared key and
 * authenticator URI shown alongside it.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Authentication;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageViewModels
{
    public class EnableAuthenticatorViewModel
    {
        /// <summary>
        /// Requires 6 or 7 characters; in the message, {0} becomes the display name, {1} the
        /// maximum 7 and {2} the minimum 6.
        /// </summary>
        [Required]
        [StringLength(7, ErrorMessage = "The {0} must be at least {2} and at max {1} characters long.", MinimumLength = 6)]
        [DataType(DataType.Text)]
        [Display(Name = "Verification Code")]
        public string Code { get; set; }

        [ReadOnly(true)]
        public string SharedKey { get; set; }

        public string AuthenticatorUri { get; set; }
    }
}
