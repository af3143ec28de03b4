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

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Publication_EnvelopeRepublicate), @"mvc.1.0.view", @"/Views/Publication/EnvelopeRepublicate.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    internal sealed class Views_Publication_EnvelopeRepublicate : RazorPage<PublicationEnvelopeCreate>
    {
    public override async Task ExecuteAsync() {
        WriteLiteral("\r\n");
        WriteLiteral("\r\n");
        ViewData["Title"] = Localizer["EnvelopeRepublicate"];
        WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    <div class=\"float-end backButton\">\r\n        <a");
        BeginWriteAttribute("href", " href=\"", 279, "\"", 372, 1);
        WriteAttributeValue("", 286, Url.Action("Envelope", new {Model.Envelope.ID}), 286, 86, false);
        EndWriteAttribute();
        WriteLiteral(" class=\"btn btn-secondary\" data-btn-name=\'Actual\'>\r\n            <i class=\"fad fa-image\"></i> ");
        Write(Localizer["Actual"]);
        WriteLiteral("\r\n        </a>\r\n    </div>\r\n\r\n");
        using (Html.BeginForm(FormMethod.Post))
        {
        WriteLiteral("        <h1>\r\n            ");
        Write(Localizer["EnvelopeRepublicate"]);
        WriteLiteral("\r\n        </h1>\r\n");
        Write(Html.Hidden("Envelope.ID", Model.Envelope.ID));
        Write(Html.Hidden("Envelope.Artifact.Guid", Model.guid));
        Write(Html.Hidden("Envelope.Section.Id", Model.SectionViewModel.Section.ID));
        Write(Html.Hidden("save", false));
        Write(await Html.PartialAsync("./Shared/EnvelopeCreate_InfoHeadline"));
        Write(Html.ValidationSummary(true, "", new { @class = "text-danger" }));
        WriteLiteral("        <div>\r\n");
        Write(await Html.PartialAsync("./Shared/EnvelopeCreate_Sections"));
        WriteLiteral("        </div>\r\n");
        WriteLiteral("        <hr id=\"HrForSections\" />\r\n");
        WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-6 mb-3 ip-field\">\r\n                ");
        Write(Html.LabelFor(model => model.Envelope.Name, new { @class = "form-label" }));
        WriteLiteral("\r\n                ");
        Write(Html.EditorFor(model => model.Envelope.Name, new { htmlAttributes = new { @class = "form-control", autofocus = "autofocus", autocomplete = "off" } }));
        WriteLiteral("\r\n                ");
        Write(Html.ValidationMessage("Envelope.Name", new { @class = "text-danger" }));
        WriteLiteral("\r\n            </div>\r\n\r\n            <div class=\"col-6 mb-3 ip-field\">\r\n                ");
        Write(Html.LabelFor(model => model.Envelope.Artifact.Version, new { @class = "form-label" }));
        WriteLiteral("\r\n                ");
        Write(Html.EditorFor(model => model.Envelope.Artifact.Version, new { htmlAttributes = new { @class = "form-control", autofocus = "autofocus", autocomplete = "off" } }));
        WriteLiteral("\r\n                ");
        Write(Html.ValidationMessage("Envelope.Artifact.Version", new { @class = "text-danger" }));
        WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
        WriteLiteral("        <div class=\"mb-3 ip-field\">\r\n            ");
        Write(Html.LabelFor(model => model.Envelope.Notes, new { @class = "form-label" }));
        WriteLiteral("\r\n\r\n            ");
        Write(Html.TextAreaFor(model => model.Envelope.Notes, new { @class = "form-control", autofocus = "autofocus", autocomplete = "off" }));
        WriteLiteral("\r\n\r\n            ");
        Write(Html.ValidationMessageFor(model => model.Envelope.Notes, "", new { @class = "text-danger" }));
        WriteLiteral("\r\n        </div>\r\n");
        WriteLiteral("        <div class=\"section-buttons\">\r\n            <div style=\"float: right;\">\r\n                <button id=\"sendForm\" type=\"submit\" class=\"btn btn-success\">\r\n                    <i class=\"fad fa-save\"></i> ");
        Write(SharedLocalizer[ "Save"]);
        WriteLiteral("\r\n                </button>\r\n            </div>\r\n        </div>\r\n");
        WriteLiteral("        <div style=\"clear: both;\"></div>\r\n");
        WriteLiteral(@"        <script>
            $(document).ready(function () {
                if ($("".publication-inline"").length === 0) {
                    $(""#HrForSections"").hide();
                }

                $("".cshtmlFormContainer div:not(.backButton) > a, .cshtmlFormContainer span a"").off().click(function (event) {
                    event.preventDefault();
                    event.stopPropagation();

                    $(""#Envelope_Section_Id"").val($(this).data(""id""));

                    $(this).closest(""form"").submit();

                    return false;
                });

                $("".cshtmlFormContainer #sendForm"").off().click(function (event) {
                    event.preventDefault();
                    event.stopPropagation();

                    $(""#save"").val(true);

                    $(this).closest(""form"").submit();

                    return false;
                });
            });
        </script>
");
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
    public IHtmlHelper<PublicationEnvelopeCreate> Html { get; private set; }
    }
}
