/*
 * Holds one email address that model validation requires and checks for email format.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.AccountViewModels
{
    public class ExternalLoginViewModel
    {
        [Required]
        [EmailAddress]
        public string Email { get; set; }
    }
}
