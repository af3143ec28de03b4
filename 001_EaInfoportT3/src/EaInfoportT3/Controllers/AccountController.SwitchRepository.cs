using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.Controllers
{
    public partial class AccountController
    {
        /// <summary>
        /// Makes the repository the signed-in user's current one, then goes on to the given action
        /// (the user and role screens switch to the portal repository this way).
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> SwitchRepository(int id, string returnAction, string returnController,
            [FromServices] InfoportManager infoportManager)
        {
            var user = await _signInManager.UserManager.GetUserAsync(User);
            if (user == null)
            {
                return RedirectToAction(nameof(Login));
            }

            user.RepositoryId = id;
            infoportManager.SwitchRepository(user, id);
            await _signInManager.RefreshSignInAsync(user);
            return RedirectToAction(returnAction, returnController);
        }
    }
}
