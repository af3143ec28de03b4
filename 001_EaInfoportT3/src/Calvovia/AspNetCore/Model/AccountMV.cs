/*
 * Holds the login form's posted values, checked by data annotations, plus a static class exposing
 * a fixed host account name and password as read-only properties.
 */
using System.ComponentModel.DataAnnotations;
using EaInfoportT3.Resources;

namespace Calvovia.AspNetCore.Model
{
    public class AccountMV
    {
        [Required(ErrorMessageResourceType = typeof(ValidationMessages), ErrorMessageResourceName = nameof(ValidationMessages.RequiredField))]
        [DataType(DataType.Text)]
        [Display(Name = "UserName")]
        public string UserName { get; set; }

        /// <summary>
        /// Password uses the default Required message, while UserName takes its message from the
        /// ValidationMessages resource.
        /// </summary>
        [Required]
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string Password { get; set; }

        public bool HostEnabled { get; set; }

        public string ReturnURL { get; set; }
    }

    public static class AccountHost
    {
        public static string UserName { get; } = "host@EaInfoportT3.cz";
        public static string Password { get; } = "empty";
    }
}
