#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_ManageUser_UserRemove), @"mvc.1.0.view", @"/Views/ManageUser/UserRemove.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using AspNetCoreGeneratedDocument;
    using Calvovia.AspNetCore;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.Model;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.Extensions.Configuration;
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"f97a674a5773a5e93c1dcb15b8b1e11229e6ea08eaa025bf2b8eee6d7f732d42", @"/Views/ManageUser/UserRemove.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    #nullable restore
    #line (2,1)-(4,37) "/Views/ManageUser/UserRemove.cshtml"
[RazorCompiledItemMetadata("Identifier", "/Views/ManageUser/UserRemove.cshtml")]
    #nullable disable
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_ManageUser_UserRemove : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.Model.ManageUserMV>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("autocomplete", new global::Microsoft.AspNetCore.Html.HtmlString("off"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line (5,9)-(5,107) "/Views/ManageUser/UserRemove.cshtml"
  
    ViewData["Title"] = CalvoviaLocalizer["Title"];

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
<div>
    <div class=""row"">
        <div class=""col-xl-12 text-center h1"">
            ");
#nullable restore
#line (10,13)-(10,56) "/Views/ManageUser/UserRemove.cshtml"
       Write(ManageUserLocalizer["RemoveUser"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
        </div>
    </div>

    <div class=""row"">
        <div class=""col-xl-6 text-start"">
        </div>

        <div class=""col-xl-6 text-end"">
        </div>
    </div>

    <hr />

    ");
#nullable restore
#line (23,6)-(23,91) "/Views/ManageUser/UserRemove.cshtml"
Write(await Html.PartialAsync(GlobalCshtmlPages.Messages, Model.Message));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "f97a674a5773a5e93c1dcb15b8b1e11229e6ea08eaa025bf2b8eee6d7f732d4210026", async() => {
                WriteLiteral("\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 567, "\"", 603, 1);
#nullable restore
#line (25,59)-(25,73) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 574, "Id", 574, 29, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 604, "\"", 639, 1);
#nullable restore
#line (25,74)-(25,95) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 612, Model.ApplicationUser.Id, 612, 27, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" />

        <div class=""row"">
            <div class=""col-xl-12"">
                <div class=""invalid-feedback"">
                    ");
#nullable restore
#line (29,21)-(29,75) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.ValidationMessage("ManageUserMV", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </div>

                <div class=""input-container p-2"">
                    ");
#nullable restore
#line (33,21)-(33,72) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.LabelFor(model => Model.ApplicationUser.UserName));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n\r\n                    <input");
                BeginWriteAttribute("name", " name=\"", 1039, "\"", 1081, 1);
                WriteAttributeValue("", 1046, "UserName", 1046, 35, false);
                EndWriteAttribute();
                WriteLiteral(" class=\"form-control input-validator\"");
                BeginWriteAttribute("value", " value=\"", 1119, "\"", 1176, 1);
#nullable restore
#line (35,129)-(35,181) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 1127, Model.ApplicationUser.UserName ?? string.Empty, 1127, 49, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" disabled />

                    <div class=""invalid-feedback"">
                        ");
#nullable restore
#line (38,25)-(38,75) "/Views/ManageUser/UserRemove.cshtml"
                   Write(Html.ValidationMessage("UserName", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                    </div>
                </div>

                <div class=""input-container p-2"">
                    ");
#nullable restore
#line (43,21)-(43,72) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.LabelFor(model => Model.ApplicationUser.Email));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n\r\n                    <input");
                BeginWriteAttribute("name", " name=\"", 1566, "\"", 1605, 1);
                WriteAttributeValue("", 1573, "Email", 1573, 32, false);
                EndWriteAttribute();
                WriteLiteral(" class=\"form-control input-validator\"");
                BeginWriteAttribute("value", " value=\"", 1643, "\"", 1697, 1);
#nullable restore
#line (45,129)-(45,178) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 1651, Model.ApplicationUser.Email ?? string.Empty, 1651, 46, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" disabled />

                    <div class=""invalid-feedback"">
                        ");
#nullable restore
#line (48,25)-(48,72) "/Views/ManageUser/UserRemove.cshtml"
                   Write(Html.ValidationMessage("Email", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                    </div>
                </div>

                <div class=""input-container p-2"">
                    ");
#nullable restore
#line (53,21)-(53,73) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.LabelFor(model => Model.ApplicationUser.FirstName));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n\r\n                    <input");
                BeginWriteAttribute("name", " name=\"", 2088, "\"", 2131, 1);
                WriteAttributeValue("", 2095, "FirstName", 2095, 36, false);
                EndWriteAttribute();
                WriteLiteral(" class=\"form-control input-validator\"");
                BeginWriteAttribute("value", " value=\"", 2169, "\"", 2227, 1);
#nullable restore
#line (55,129)-(55,183) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 2177, Model.ApplicationUser.FirstName ?? string.Empty, 2177, 50, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" disabled />

                    <div class=""invalid-feedback"">
                        ");
#nullable restore
#line (58,25)-(58,77) "/Views/ManageUser/UserRemove.cshtml"
                   Write(Html.ValidationMessage("FirstName", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                    </div>
                </div>

                <div class=""input-container p-2"">
                    ");
#nullable restore
#line (63,21)-(63,72) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.LabelFor(model => Model.ApplicationUser.SurName));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n\r\n                    <input");
                BeginWriteAttribute("name", " name=\"", 2620, "\"", 2661, 1);
                WriteAttributeValue("", 2627, "SurName", 2627, 34, false);
                EndWriteAttribute();
                WriteLiteral(" class=\"form-control input-validator\"");
                BeginWriteAttribute("value", " value=\"", 2699, "\"", 2755, 1);
#nullable restore
#line (65,129)-(65,181) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 2707, Model.ApplicationUser.SurName ?? string.Empty, 2707, 48, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" disabled />

                    <div class=""invalid-feedback"">
                        ");
#nullable restore
#line (68,25)-(68,75) "/Views/ManageUser/UserRemove.cshtml"
                   Write(Html.ValidationMessage("SurName", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                    </div>
                </div>

                <div class=""input-container p-2"">
                    ");
#nullable restore
#line (73,21)-(73,75) "/Views/ManageUser/UserRemove.cshtml"
               Write(Html.LabelFor(model => Model.ApplicationUser.Department));

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n\r\n                    <input");
                BeginWriteAttribute("name", " name=\"", 3149, "\"", 3193, 1);
                WriteAttributeValue("", 3156, "Department", 3156, 37, false);
                EndWriteAttribute();
                WriteLiteral(" class=\"form-control input-validator\"");
                BeginWriteAttribute("value", " value=\"", 3231, "\"", 3290, 1);
#nullable restore
#line (75,129)-(75,185) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 3239, Model.ApplicationUser.Department ?? string.Empty, 3239, 51, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(@" disabled />

                    <div class=""invalid-feedback"">
                        ");
#nullable restore
#line (78,25)-(78,79) "/Views/ManageUser/UserRemove.cshtml"
                   Write(Html.ValidationMessage("Department", new { @class = "h6 p-2" }));

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                    </div>
                </div>
            </div>
        </div>

        <hr />

        <div class=""row"">
            <div class=""col-xl-12"">
                <div class=""alert alert-danger text-center"">
                    <i class=""fad fa-exclamation-triangle""></i>

                    ");
#nullable restore
#line (91,21)-(91,66) "/Views/ManageUser/UserRemove.cshtml"
               Write(CalvoviaLocalizer["warning_RemoveRecord"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"

                    <i class=""fad fa-exclamation-triangle""></i>
                </div>
            </div>
        </div>

        <hr />

        <div class=""row"">
            <div class=""col-xl-6 text-start"">
");
#nullable restore
#line (101,19)-(113,19) "/Views/ManageUser/UserRemove.cshtml"
                switch (Model.BackButton)
                {
                    case BackButton.Users:

#line default
#line hidden
#nullable disable
                WriteLiteral("                        <a");
                BeginWriteAttribute("href", " href=\"", 4182, "\"", 4276, 1);
#nullable restore
#line (103,79)-(103,137) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 4189, Url.Action("Users", "ManageUser"), 4189, 87, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(" class=\"btn btn-white text-dark\" data-btn=\"Back\">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
#nullable restore
#line (104,64)-(104,105) "/Views/ManageUser/UserRemove.cshtml"
                                                        Write(CalvoviaLocalizer["btn_Back"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                        </a>\r\n");
#nullable restore
#line (106,21)-(106,27) "/Views/ManageUser/UserRemove.cshtml"
                        break;

#line default
#line hidden
#nullable disable
#nullable restore
#line (108,21)-(108,65) "/Views/ManageUser/UserRemove.cshtml"
                    case BackButton.UserUpdate:

#line default
#line hidden
#nullable disable
                WriteLiteral("                        <a");
                BeginWriteAttribute("href", " href=\"", 4546, "\"", 4677, 1);
#nullable restore
#line (110,79)-(110,162) "/Views/ManageUser/UserRemove.cshtml"
WriteAttributeValue("", 4553, Url.Action("UserEdit", "ManageUser", new { id = Model.ApplicationUser.Id }), 4553, 124, false);

#line default
#line hidden
#nullable disable
                EndWriteAttribute();
                WriteLiteral(" class=\"btn btn-white text-dark\" data-btn=\"Back\">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
#nullable restore
#line (111,64)-(111,105) "/Views/ManageUser/UserRemove.cshtml"
                                                        Write(CalvoviaLocalizer["btn_Back"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                        </a>\r\n");
#nullable restore
#line (113,21)-(113,27) "/Views/ManageUser/UserRemove.cshtml"
                        break;

#line default
#line hidden
#nullable disable
                }

#line default
#line hidden
#nullable disable
                WriteLiteral(@"            </div>

            <div class=""col-xl-6 text-end"">
                <button type=""submit"" class=""btn btn-danger"" data-btn=""Remove"">
                    <i class=""fad fa-trash-alt""></i> ");
#nullable restore
#line (118,55)-(118,96) "/Views/ManageUser/UserRemove.cshtml"
                                                 Write(CalvoviaLocalizer["btn_Remove"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </button>
            </div>
        </div>
    ");
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            WriteLiteral("\r\n</div>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Calvovia.AspNetCore.Model.ManageUserMV> Html { get; private set; }
    }
}
#pragma warning restore 1591
