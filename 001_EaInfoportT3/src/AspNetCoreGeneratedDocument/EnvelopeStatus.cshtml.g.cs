using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.PublicationViewModels;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Configuration;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Publication_EnvelopeStatus), @"mvc.1.0.view", @"/Views/Publication/EnvelopeStatus.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    internal sealed class Views_Publication_EnvelopeStatus : RazorPage<PublicationEnvelopeViewModel>
    {
    public override async Task ExecuteAsync() {
        WriteLiteral("\r\n");
        WriteLiteral("\r\n");
        ViewData["Title"] = Localizer["StatusEnvelope"];
        WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n");
        using (Html.BeginForm(FormMethod.Post))
        {
        WriteLiteral("        <h1>\r\n            ");
        Write(Localizer["StatusEnvelope"]);
        WriteLiteral("\r\n        </h1>\r\n");
        Write(await Html.PartialAsync("./Shared/Envelope_InfoHeadline", new ViewDataDictionary(ViewData){{"envelope_link", true}}));
        WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-md-6\">\r\n                ");
        Write(await Html.PartialAsync("./Shared/EnvelopeDetail_Status"));
        WriteLiteral("\r\n\r\n                ");
        Write(await Html.PartialAsync("../Shared/cshtml/link_back", new ViewDataDictionary(ViewData){{"link_action", "Envelope"}, {"back_params", new { Model.Envelope.ID }}}));
        WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
        }
        WriteLiteral("</div>");
    }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }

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

    [RazorInject]
    public IViewLocalizer Localizer { get; private set; }

    [RazorInject]
    public EaInfoportT3.Services.Licence PortalLicence { get; private set; }

    [RazorInject]
    public IModelExpressionProvider ModelExpressionProvider { get; private set; }

    [RazorInject]
    public IUrlHelper Url { get; private set; }

    [RazorInject]
    public IViewComponentHelper Component { get; private set; }

    [RazorInject]
    public IJsonHelper Json { get; private set; }

    [RazorInject]
    public IHtmlHelper<PublicationEnvelopeViewModel> Html { get; private set; }
    }
}
