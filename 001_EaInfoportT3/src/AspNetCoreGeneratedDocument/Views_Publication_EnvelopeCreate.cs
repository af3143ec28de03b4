/*
 * Renders the page for creating a publication envelope as one form that posts back to the current
 * URL and serves two purposes. Hidden fields carry the artifact guid, the current section id and a
 * save flag that starts as false. The inline script sets that section id from a clicked link and
 * submits, or sets the save flag to true when the save button is clicked, so the posted save value
 * tells the two apart. Only Localizer, SharedLocalizer and Html among the injected members are
 * read here.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Publication_EnvelopeCreate), @"mvc.1.0.view", @"/Views/Publication/EnvelopeCreate.cshtml")]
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
    /// Bound to PublicationEnvelopeCreate; Model and Model.SectionViewModel.Section must be
    /// non-null, or writing the hidden section field throws a NullReferenceException before the
    /// form is finished.
    /// </summary>
    internal sealed class Views_Publication_EnvelopeCreate : RazorPage<PublicationEnvelopeCreate>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
            // The title goes into ViewData so the layout can read it; it uses the same
            // "EnvelopeCreate" key as the heading below.
            ViewData["Title"] = Localizer["EnvelopeCreate"];
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n");
            // With no action or controller given, the form posts to the current URL; disposing the
            // returned object writes the closing form tag, so everything in this block lands
            // inside the form.
            using (Html.BeginForm(FormMethod.Post))
            {
                WriteLiteral("        <h1>\r\n            ");
                Write(Localizer["EnvelopeCreate"]);
                WriteLiteral("\r\n        </h1>\r\n");
                // The dotted name lets model binding fill Envelope.Artifact.Guid on the posted
                // model; the value comes from Model.guid.
                Write(Html.Hidden("Envelope.Artifact.Guid", Model.guid));
                // The default id for this field is "Envelope_Section_Id", with dots turned into
                // underscores, which is the id the script writes a clicked link's data-id into.
                Write(Html.Hidden("Envelope.Section.Id", Model.SectionViewModel.Section.ID));
                // Starts as false on every render; only the save button handler changes it to
                // true, so a submit triggered by a section link posts "false".
                Write(Html.Hidden("save", false));
                // With no model argument, the partial shares this page's model and ViewData.
                Write(await Html.PartialAsync("./Shared/EnvelopeCreate_InfoHeadline"));
                // Passing true excludes property errors, so only model-level errors appear here;
                // field errors show next to their fields.
                Write(Html.ValidationSummary(true, "", new { @class = "text-danger" }));
                WriteLiteral("        <div>\r\n");
                Write(await Html.PartialAsync("./Shared/EnvelopeCreate_Sections"));
                WriteLiteral("        </div>\r\n");
                // The script hides this rule when the page contains no element with class
                // publication-inline.
                WriteLiteral("        <hr id=\"HrForSections\" />\r\n");
                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-6 mb-3 ip-field\">\r\n                ");
                Write(Html.LabelFor(model => model.Envelope.Name, new { @class = "form-label" }));
                WriteLiteral("\r\n                ");
                // EditorFor reads CSS and other attributes from the "htmlAttributes" entry, so
                // they are wrapped in it here, unlike the TextAreaFor call below.
                Write(Html.EditorFor(model => model.Envelope.Name, new { htmlAttributes = new { @class = "form-control", @autofocus = "autofocus", @autocomplete = "off" } }));
                WriteLiteral("\r\n                ");
                // Keyed by the same "Envelope.Name" expression the editor uses,
                // so it shows the errors stored for that field.
                Write(Html.ValidationMessageFor(model => model.Envelope.Name, "", new { @class = "text-danger" }));
                WriteLiteral("\r\n            </div>\r\n\r\n            <div class=\"col-6 mb-3 ip-field\">\r\n                ");
                Write(Html.LabelFor(model => model.Envelope.Artifact.Version, new { @class = "form-label" }));
                WriteLiteral("\r\n                ");
                Write(Html.EditorFor(model => model.Envelope.Artifact.Version, new { htmlAttributes = new { @class = "form-control", @autofocus = "autofocus", @autocomplete = "off" } }));
                WriteLiteral("\r\n                ");
                // Same rule as the Name message: errors stored under "Envelope.Artifact.Version"
                // appear here.
                Write(Html.ValidationMessageFor(model => model.Envelope.Artifact.Version, "", new { @class = "text-danger" }));
                WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
                WriteLiteral("        <div class=\"mb-3 ip-field\">\r\n            ");
                Write(Html.LabelFor(model => model.Envelope.Notes, new { @class = "form-label" }));
                WriteLiteral("\r\n\r\n            ");
                // TextAreaFor takes the attribute object directly, without the htmlAttributes
                // wrapper that EditorFor needs.
                Write(Html.TextAreaFor(model => model.Envelope.Notes, new { @class = "form-control", @autofocus = "autofocus", @autocomplete = "off" }));
                WriteLiteral("\r\n\r\n            ");
                Write(Html.ValidationMessageFor(model => model.Envelope.Notes, "", new { @class = "text-danger" }));
                WriteLiteral("\r\n        </div>\r\n");
                // The id sendForm is what the script binds its save handler to.
                WriteLiteral("        <div class=\"section-buttons\">\r\n            <div style=\"float: right;\">\r\n                <button id=\"sendForm\" type=\"submit\" class=\"btn btn-success\">\r\n                    <i class=\"fad fa-save\"></i> ");
                Write(SharedLocalizer["Save"]);
                WriteLiteral("\r\n                </button>\r\n            </div>\r\n        </div>\r\n");
                WriteLiteral("        <div style=\"clear: both;\"></div>\r\n");
                // On document ready, every link inside the container stops navigating, copies its
                // data-id into the section field and submits the form. The save button instead
                // sets the save flag and submits. Calling off() first removes existing click
                // handlers, so handlers do not stack. The Replace chain makes all line endings
                // CRLF without doubling the CR: "a\r\nb\nc" becomes "a\nb\nc" and then
                // "a\r\nb\r\nc".
                WriteLiteral(@"        <script>
            $(document).ready(function () {
                if ($("".publication-inline"").length === 0) {
                    $(""#HrForSections"").hide();
                }

                $("".cshtmlFormContainer a"").off().click(function (event) {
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
".Replace("\r\n", "\n").Replace("\n", "\r\n"));
            }
            // Written after the using block, so the form closes inside this div.
            WriteLiteral("</div>");
        }

        /// <summary>
        /// The view activator sets every [RazorInject] property before ExecuteAsync runs. Most of
        /// them are not read by this page.
        /// </summary>
        [RazorInject]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }

        [RazorInject]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }

        /// <summary>
        /// Supplies the text for the Save button; it uses the same resource type as
        /// ValidatorLocalizer.
        /// </summary>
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
        /// Resolves "EnvelopeCreate" against this view's own resources, for both the title and the
        /// heading.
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
        /// Typed to the page model so lambda helpers such as LabelFor and EditorFor build field
        /// names from the expression path, for example "Envelope.Name".
        /// </summary>
        [RazorInject]
        public IHtmlHelper<PublicationEnvelopeCreate> Html { get; private set; }
    }
}
#pragma warning restore 1591
