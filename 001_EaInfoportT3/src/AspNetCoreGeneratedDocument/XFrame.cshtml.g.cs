#pragma warning disable 1591

using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3;
using EaInfoportT3.Controllers;
using EaInfoportT3.Models.Setup;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.TagHelpers;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.Extensions.Configuration;
using Licence = EaInfoportT3.Services.Licence;
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Setup_SetupSections_XFrame), @"mvc.1.0.view", @"/Views/Setup/SetupSections/XFrame.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    [RazorCompiledItemMetadata("Identifier", "/Views/Setup/SetupSections/XFrame.cshtml")]
    internal sealed class Views_Setup_SetupSections_XFrame : RazorPage<SetupViewModel>
    {
        private static readonly TagHelperAttribute CheckInputClassAttribute =
            new TagHelperAttribute("class", new HtmlString("form-check-input"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute SubmitTypeAttribute =
            new TagHelperAttribute("type", new HtmlString("submit"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute SuccessButtonClassAttribute =
            new TagHelperAttribute("class", new HtmlString("btn btn-success"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute CheckActionAttribute =
            new TagHelperAttribute("asp-action", "CheckXFrame", HtmlAttributeValueStyle.DoubleQuotes);

        private readonly TagHelperRunner _tagHelperRunner = new TagHelperRunner();
        private TagHelperScopeManager _scopeManager;
        private TagHelperExecutionContext _executionContext;
        private InputTagHelper _inputTagHelper;
        private FormActionTagHelper _formActionTagHelper;

        private TagHelperScopeManager ScopeManager =>
            _scopeManager ??= new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);

        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n<div class=\"row\">\r\n    <div class=\"col-sm-12\">\r\n\r\n        <div>\r\n            <h3 class=\"mb-4\">\r\n                <span>XFrame Settings</span>\r\n                <small><a href=\"https://manual.example/books/installation-manual/page/x-frame\" target=\"_blank\"><small><i class=\"fad fa-book-user\"></i>XFrame Section</small></a></small>\r\n            </h3>\r\n\r\n        </div>\r\n        <input type=\"hidden\" id=\"SectionXFrameId\" name=\"SectionXFrameId\"");
            BeginWriteAttribute("value", " value=\"", 491, "\"", 521, 1);
            WriteAttributeValue("", 499, Model.SectionXFrameId, 499, 22, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n        <input type=\"hidden\" id=\"XFrameErrorMessage\" name=\"XFrameErrorMessage\"");
            BeginWriteAttribute("value", " value=\"", 603, "\"", 636, 1);
            WriteAttributeValue("", 611, Model.XFrameErrorMessage, 611, 25, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n\r\n");

            if (Model.XFrameErrorMessage != null)
            {
                WriteLiteral("            <div class=\"alert alert-danger alert-dismissible\">\r\n                Error: ");
                Write(Model.XFrameErrorMessage);
                WriteLiteral("\r\n            </div>\r\n");
            }
            else if (Model.SectionXFrameId == "successfully")
            {
                WriteLiteral("            <div class=\"alert alert-success alert-dismissible\">\r\n                Successfully checked!\r\n            </div>\r\n");
            }

            WriteLiteral("\r\n        <div class=\"alert alert-warning alert-dismissible\">\r\n            XFrame needs https protocol to work properly!\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"mb-3 ip-field col-sm-3\">\r\n                <div class=\"form-check\">\r\n                    ");

            _executionContext = ScopeManager.Begin("input", TagMode.StartTagOnly,
                "dc132525c1257ecead99c06bb54cbf8e96608ff6d91d012dae22a7d3fff2a30412511",
                () => Task.CompletedTask);
            _inputTagHelper = CreateTagHelper<InputTagHelper>();
            _executionContext.Add(_inputTagHelper);
            _executionContext.AddHtmlAttribute(CheckInputClassAttribute);
            _inputTagHelper.For = ModelExpressionProvider.CreateModelExpression(ViewData, model => model.XFrameActive);
            _executionContext.AddTagHelperAttribute("asp-for", _inputTagHelper.For, HtmlAttributeValueStyle.DoubleQuotes);
            await RenderTagHelperAsync();

            WriteLiteral("\r\n                    <label class=\"form-check-label\" for=\"XFrameActive\">Active</label>\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"col-sm-12\">\r\n                <div class=\"input-group\">\r\n                    ");

            _executionContext = ScopeManager.Begin("button", TagMode.StartTagAndEndTag,
                "dc132525c1257ecead99c06bb54cbf8e96608ff6d91d012dae22a7d3fff2a30414363",
                () =>
                {
                    WriteLiteral("\r\n                        <i class=\"fad fa-shield-check\"></i> Check\r\n                    ");
                    return Task.CompletedTask;
                });
            _formActionTagHelper = CreateTagHelper<FormActionTagHelper>();
            _executionContext.Add(_formActionTagHelper);
            _executionContext.AddHtmlAttribute(SubmitTypeAttribute);
            _executionContext.AddHtmlAttribute(SuccessButtonClassAttribute);
            _formActionTagHelper.Action = (string)CheckActionAttribute.Value;
            _executionContext.AddTagHelperAttribute(CheckActionAttribute);
            await RenderTagHelperAsync();

            WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n\r\n    </div>\r\n</div>");
        }

        private async Task RenderTagHelperAsync()
        {
            await _tagHelperRunner.RunAsync(_executionContext);
            if (!_executionContext.Output.IsContentModified)
            {
                await _executionContext.SetOutputContentAsync();
            }
            Write(_executionContext.Output);
            _executionContext = ScopeManager.End();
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
        public IHtmlHelper<SetupViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
