/*
 * Base page for views, holding services they reach as properties. Each RazorInject property is
 * filled from dependency injection before ExecuteAsync runs, so a view can use them in any order.
 * The pages above use Localizer for headings and Html for forms, hidden fields and partials. Every
 * service type must be registered, or the page cannot be activated.
 */
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Controllers;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Configuration;

namespace EaInfoportT3.Views
{
    // Services shared by every view in the Views folder
    public abstract class ViewImportsPage<TModel> : RazorPage<TModel>
    {
        /// <summary>
        /// Each IHtmlLocalizer&lt;T&gt; looks up strings in the resources tied to T, so a view can
        /// show another controller's strings.
        /// </summary>
        [RazorInject]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; protected set; }

        /// <summary>
        /// ValidatorLocalizer and SharedLocalizer both resolve
        /// IHtmlLocalizer&lt;SharedResource&gt;, so both look up the same resource strings.
        /// </summary>
        [RazorInject]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; protected set; }

        [RazorInject]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; protected set; }

        /// <summary>
        /// Keyed to ApplicationRoles instead of a controller, so role texts come from that type's
        /// resources.
        /// </summary>
        [RazorInject]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; protected set; }

        /// <summary>
        /// SignInManager and UserManager work on ApplicationUser, so views can check sign-in state
        /// and user data.
        /// </summary>
        [RazorInject]
        public SignInManager<ApplicationUser> SignInManager { get; protected set; }

        [RazorInject]
        public UserManager<ApplicationUser> UserManager { get; protected set; }

        [RazorInject]
        public ApplicationUserManager ApplicationUserManager { get; protected set; }

        [RazorInject]
        public IConfiguration Configuration { get; protected set; }

        /// <summary>
        /// IViewLocalizer resolves keys against the current view's own resources. For example,
        /// "DeleteSection" is looked up in the SectionDelete view's resources.
        /// </summary>
        [RazorInject]
        public IViewLocalizer Localizer { get; protected set; }

        /// <summary>
        /// The Licence comes straight from the container, so the registered instance decides what
        /// views see.
        /// </summary>
        [RazorInject]
        public Licence PortalLicence { get; protected set; }

        /// <summary>
        /// Typed to TModel, so expression-based helpers bind to the page's model. The protected
        /// setter lets only the injection step or subclasses replace it.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<TModel> Html { get; protected set; }
    }
}
