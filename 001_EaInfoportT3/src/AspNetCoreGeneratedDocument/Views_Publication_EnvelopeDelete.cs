/*
 * Renders a delete confirmation page for one envelope inside a form that posts back to the current
 * URL. Partials supply the headline, the delete text, a disabled detail view of Model.Envelope,
 * the buttons and a back link. The page passes them flags such as envelope_link, disable and
 * btn_delete through copies of its ViewData, so a flag reaches only the partial it is given to.
 * Only Localizer and Html among the injected members are read here.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Publication_EnvelopeDelete), @"mvc.1.0.view", @"/Views/Publication/EnvelopeDelete.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.PublicationViewModels;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Services;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// Bound to PublicationEnvelopeViewModel; Model.Envelope must be non-null because both the
    /// detail partial and the back link read from it.
    /// </summary>
    internal sealed class Views_Publication_EnvelopeDelete : RazorPage<PublicationEnvelopeViewModel>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            // The title shares the "DeleteEnvelope" key with the heading and is stored in ViewData
            // for the layout.
            ViewData["Title"] = Localizer["DeleteEnvelope"];
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n");
            // With no action given, the form posts to the current URL; disposing it writes the
            // closing tag before the final div.
            using (Html.BeginForm(FormMethod.Post))
            {
                WriteLiteral("        <h1>\r\n            ");
                Write(Localizer["DeleteEnvelope"]);
                WriteLiteral("\r\n        </h1>\r\n");
                // The copied dictionary holds the page's entries plus envelope_link = true. The
                // page's own ViewData is unchanged, so later partials never see this flag.
                Write(await Html.PartialAsync("./Shared/Envelope_InfoHeadline", new ViewDataDictionary(ViewData) { { "envelope_link", true } }));
                // Called without a model or ViewData, so this partial shares the page's model and
                // ViewData.
                Write(await Html.PartialAsync("../Shared/cshtml/text_item_delete"));
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-md-6\">\r\n                ");
                // Here the partial's model is Model.Envelope rather than the page model, and the
                // copied ViewData adds disable = true.
                Write(await Html.PartialAsync("./Shared/EnvelopeDetail_Detail", Model.Envelope, new ViewDataDictionary(ViewData) { { "disable", true } }));
                WriteLiteral("\r\n\r\n                ");
                // Adds btn_delete = true for the button partial only.
                Write(await Html.PartialAsync("./Shared/EnvelopeDetail_DetailBtn", new ViewDataDictionary(ViewData) { { "btn_delete", true } }));
                WriteLiteral("\r\n\r\n                ");
                // Gives the partial link_action set to "Envelope" and back_params as an anonymous
                // object; for an envelope with ID 42, back_params holds id = 42.
                Write(await Html.PartialAsync("../Shared/cshtml/link_back", new ViewDataDictionary(ViewData) { { "link_action", "Envelope" }, { "back_params", new { id = Model.Envelope.ID } } }));
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
            }
            // Written after the using block, so the form closes inside this div.
            WriteLiteral("</div>");
        }

        /// <summary>
        /// The view activator sets all [RazorInject] properties before ExecuteAsync runs. Most of
        /// them are not used by this page.
        /// </summary>
        [RazorInject]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }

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
        public IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }

        [RazorInject]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }

        [RazorInject]
        public UserManager<ApplicationUser> UserManager { get; private set; }

        [RazorInject]
        public ApplicationUserManager ApplicationUserManager { get; private set; }

        [RazorInject]
        public IConfiguration Configuration { get; private set; }

        /// <summary>
        /// Resolves "DeleteEnvelope" against this view's own resources.
        /// </summary>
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

        /// <summary>
        /// Typed to PublicationEnvelopeViewModel; its PartialAsync overloads render each partial
        /// into the page output.
        /// </summary>
        [RazorInject]
        public IHtmlHelper<PublicationEnvelopeViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
