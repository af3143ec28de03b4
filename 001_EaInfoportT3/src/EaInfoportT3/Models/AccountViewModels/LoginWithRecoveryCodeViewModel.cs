/*
 * Binds one required recovery code, treated as plain text and labelled "Recovery Code" when
 * displayed.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.AccountViewModels
{
    public class LoginWithRecoveryCodeViewModel
    {
        [Required]
        [DataType(DataType.Text)]
        [Display(Name = "Recovery Code")]
        public string RecoveryCode { get; set; }
    }
}
