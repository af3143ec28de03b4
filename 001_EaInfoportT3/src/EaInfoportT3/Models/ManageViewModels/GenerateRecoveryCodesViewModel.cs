/*
 * Holds an array of recovery code strings for display.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Identity;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;

namespace EaInfoportT3.Models.ManageViewModels
{
    public class GenerateRecoveryCodesViewModel
    {
        public string[] RecoveryCodes { get; set; }
    }
}
