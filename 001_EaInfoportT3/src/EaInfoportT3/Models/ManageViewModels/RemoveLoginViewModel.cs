/*
 * Identifies one external login by its provider name and provider key, the pair that together
 * picks out which login to remove.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Authentication;
using Calvovia.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageViewModels
{
    public class RemoveLoginViewModel
    {
        public string LoginProvider { get; set; }
        public string ProviderKey { get; set; }
    }
}
