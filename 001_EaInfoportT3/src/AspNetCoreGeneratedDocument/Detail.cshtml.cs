/*
 * Renders the Setup "Detail" section as HTML for a SetupViewModel: a heading, a short explanation
 * and three form-check checkboxes bound to the ArtefactTooltipName, ArtefactTooltipNote and
 * ArtefactTooltipDecorate booleans. ExecuteAsync writes the static markup in fixed chunks and,
 * between chunks, calls WriteCheckBoxAsync, which runs the ASP.NET Core InputTagHelper for one
 * property and writes the resulting input element. One lazily created tag helper scope manager and
 * one runner are shared by all three checkboxes. Each Begin is paired with an End inside the same
 * call, so the scope stack is back where it started after every input. Of the injected properties,
 * only ModelExpressionProvider is used while rendering.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Setup_SetupSections_Detail), @"mvc.1.0.view", @"/Views/Setup/SetupSections/Detail.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Models;
    using EaInfoportT3.Services;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Identity;
    using Microsoft.AspNetCore.Antiforgery;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;
using EaInfoportT3.Models.Setup;

    /// <summary>
    /// The identifier ties this class to its view path, and the SHA-256 checksums cover both the
    /// view and _ViewImports.cshtml, so the directives in the imports file count as part of this
    /// page; CreateNewOnMetadataUpdate makes a hot-reload update produce a new type instead of
    /// patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Setup/SetupSections/Detail.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("Sha256", "6fff4fb5767c602e14edcd951d4c1d8b6bf254be4dd9554f872b3babed21244d", @"/Views/Setup/SetupSections/Detail.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("Sha256", "881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdate]
    internal sealed class Views_Setup_SetupSections_Detail : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SetupViewModel>
    {
        /// <summary>
        /// Static attributes are built once and shared by every render; wrapping the values in
        /// HtmlString means they are written as-is, without HTML encoding.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute CheckInputClassAttribute = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("form-check-input"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Each id matches the for attribute of the label written in the literal that follows its
        /// checkbox, so clicking the label text toggles that checkbox.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute NameIdAttribute = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("ArtefactTooltipName"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute NoteIdAttribute = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("ArtefactTooltipNote"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute DecorateIdAttribute = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("ArtefactTooltipDecorate"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Holds the context of the input currently being processed; Begin replaces it and End
        /// restores the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext tagHelperExecutionContext;
        /// <summary>
        /// A single runner instance processes every input on this page.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager backingTagHelperScopeManager;

        /// <summary>
        /// Created on first use, with the page's own start and end writing-scope callbacks, so tag
        /// helper child content can be buffered through the page's writer stack.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager TagHelperScopeManager
        {
            get
            {
                if (backingTagHelperScopeManager == null)
                {
                    backingTagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return backingTagHelperScopeManager;
            }
        }

        #pragma warning disable 1998
            /// <summary>
            /// Output order matters: each checkbox must be written after the literal that opens its
            /// form-check div and before the literal that adds its label and closes the div,
            /// otherwise the markup nesting breaks.
            /// </summary>
            public async override global::System.Threading.Tasks.Task ExecuteAsync()
            {
                WriteLiteral("\r\n<div class=\"row\">\r\n    <div class=\"col-sm-12\">\r\n        <div>\r\n            <h3 class=\"mb-4\">\r\n                <span>Detail</span>\r\n            </h3>\r\n        </div>\r\n\r\n        <h5 class=\"mt-3\">Artefact Tooltip</h5>\r\n        <p class=\"text-muted\"><small>Settings which information is shown in the tooltip of artefacts in diagrams.</small></p>\r\n        <div class=\"row\">\r\n            <div class=\"mb-3 ip-field col-sm-3\">\r\n                <div class=\"form-check\">\r\n                    ");
#nullable restore
                // The first argument names this particular tag helper occurrence; each of the
                // three calls passes a different value, and the expression selects which bool the
                // input is bound to.
                await WriteCheckBoxAsync("6fff4fb5767c602e14edcd951d4c1d8b6bf254be4dd9554f872b3babed21244d10108", m => m.ArtefactTooltipName, NameIdAttribute);
#nullable disable
                WriteLiteral("\r\n                    <label class=\"form-check-label\" for=\"ArtefactTooltipName\">Name</label>\r\n                </div>\r\n            </div>\r\n            <div class=\"mb-3 ip-field col-sm-3\">\r\n                <div class=\"form-check\">\r\n                    ");
#nullable restore
                await WriteCheckBoxAsync("6fff4fb5767c602e14edcd951d4c1d8b6bf254be4dd9554f872b3babed21244d12031", m => m.ArtefactTooltipNote, NoteIdAttribute);
#nullable disable
                WriteLiteral("\r\n                    <label class=\"form-check-label\" for=\"ArtefactTooltipNote\">Note</label>\r\n                </div>\r\n            </div>\r\n            <div class=\"mb-3 ip-field col-sm-3\">\r\n                <div class=\"form-check\">\r\n                    ");
#nullable restore
                await WriteCheckBoxAsync("6fff4fb5767c602e14edcd951d4c1d8b6bf254be4dd9554f872b3babed21244d13954", m => m.ArtefactTooltipDecorate, DecorateIdAttribute);
#nullable disable
                WriteLiteral("\r\n                    <label class=\"form-check-label\" for=\"ArtefactTooltipDecorate\">Decorate</label>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n</div>\r\n");
            }
            #pragma warning restore 1998

        /// <summary>
        /// For a bool property the InputTagHelper renders an input of type checkbox with value
        /// true, checked when the model value is true, and takes its name from the expression.
        /// StartTagOnly writes the input without a closing tag, and the child content delegate
        /// returns a completed task because an input has no body. The class and id attributes sit
        /// in the context's attribute list, so the helper sees them while processing. Example: for
        /// m =&gt; m.ArtefactTooltipNote holding true, the result is a checked checkbox named
        /// ArtefactTooltipNote with id ArtefactTooltipNote.
        /// </summary>
        private async global::System.Threading.Tasks.Task WriteCheckBoxAsync(string uniqueId, global::System.Linq.Expressions.Expression<global::System.Func<SetupViewModel, bool>> expression, global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute idAttribute)
        {
            tagHelperExecutionContext = TagHelperScopeManager.Begin("input", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagOnly, uniqueId, () => global::System.Threading.Tasks.Task.CompletedTask);
            var inputTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.InputTagHelper>();
            tagHelperExecutionContext.Add(inputTagHelper);
            tagHelperExecutionContext.AddHtmlAttribute(CheckInputClassAttribute);
            // Building the ModelExpression from ViewData gives the helper the property's name,
            // metadata and current value; this needs ModelExpressionProvider to be set before
            // rendering starts.
            inputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, expression);
            // Recording asp-for as a tag helper attribute keeps it in the context's list of all
            // attributes, but it is not copied into the output as a plain HTML attribute.
            tagHelperExecutionContext.AddTagHelperAttribute("asp-for", inputTagHelper.For, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            tagHelperExecutionContext.AddHtmlAttribute(idAttribute);
            await tagHelperRunner.RunAsync(tagHelperExecutionContext);
            // If the helper left the content untouched, the content comes from the empty child
            // content delegate, so nothing is added between the tags.
            if (!tagHelperExecutionContext.Output.IsContentModified)
            {
                await tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished input element to the page's current writer, at the point between
            // the surrounding literals.
            Write(tagHelperExecutionContext.Output);
            // Pops this input's scope. Without this call, the next Begin would nest the following
            // checkbox inside this one's context.
            tagHelperExecutionContext = TagHelperScopeManager.End();
        }
#nullable restore
        /// <summary>
        /// The RazorInject properties are assigned by the view activator before ExecuteAsync runs;
        /// the localizers are available to this page but none is read by its markup.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; }
#nullable disable
#nullable restore
        /// <summary>
        /// ValidatorLocalizer and SharedLocalizer request the same service type, IHtmlLocalizer of
        /// SharedResource, under two names.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
#nullable disable
#nullable restore
        /// <summary>
        /// The identity managers, configuration and licence are injected alongside the localizers
        /// and are likewise not read by this page's rendering code.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<ApplicationUser> UserManager { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Licence PortalLicence { get; private set; }
#nullable disable
#nullable restore
        /// <summary>
        /// WriteCheckBoxAsync calls this provider for each of the three checkboxes to turn the
        /// lambda into the ModelExpression the InputTagHelper binds to.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
#nullable disable
#nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
#nullable disable
#nullable restore
        /// <summary>
        /// The HTML helper is typed to SetupViewModel, the same model type as the page, so its
        /// expressions are checked against that view model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SetupViewModel> Html { get; private set; }
#nullable disable
    }
}
#pragma warning restore 1591
