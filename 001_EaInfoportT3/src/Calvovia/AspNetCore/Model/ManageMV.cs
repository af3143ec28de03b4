/*
 * Carries one application user and an optional message to the account view.
 */
using Calvovia.AspNetCore.Identity;

namespace Calvovia.AspNetCore.Model
{
    public class ManageMV
    {
        public ApplicationUser ApplicationUser { get; set; }
        public CshtmlMessages Message { get; set; }
    }
}
