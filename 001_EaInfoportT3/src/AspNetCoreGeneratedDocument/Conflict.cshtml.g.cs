#pragma warning disable 1591

using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3;
using EaInfoportT3.Controllers;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.Extensions.Configuration;
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Shared_Conflict), @"mvc.1.0.view", @"/Views/Shared/Conflict.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    [RazorCompiledItemMetadata("Identifier", "/Views/Shared/Conflict.cshtml")]
    internal sealed class Views_Shared_Conflict : RazorPage<dynamic>
    {
        public override Task ExecuteAsync()
        {
            Write(Model);
            return Task.CompletedTask;
        }

        [RazorInject]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }

        [RazorInject]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }

        [RazorInject]
        public UserManager<ApplicationUser> UserManager { get; private set; }

        [RazorInject]
        public ApplicationUserManager ApplicationUserManager { get; private set; }

        [RazorInject]
        public IConfiguration Configuration { get; private set; }

        [RazorInject]
        public IViewLocalizer Localizer { get; private set; }

        [RazorInject]
        public Licence PortalLicence { get; private set; }

        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [RazorInject]
        public IUrlHelper Url { get; private set; }

        [RazorInject]
        public IViewComponentHelper Component { get; private set; }

        [RazorInject]
        public IJsonHelper Json { get; private set; }

        [RazorInject]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
