#pragma checksum "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "263325d5d676c5e8ce98146956195a9d8b8d04ab"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Shared_tabs_Tab_Issue), @"mvc.1.0.view", @"/Views/Shared/tabs/Tab_Issue.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Identity;
    using Calvovia.AspNetCore;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.ObjectViewModels;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.TabsViewModels;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Services;
    #line 1 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Microsoft.Extensions.Configuration;

    #line default
    #line hidden
    #line 2 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Services;

    #line default
    #line hidden
    #line 3 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 4 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Microsoft.Extensions.Localization;

    #line default
    #line hidden
    #line 5 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Localization;

    #line default
    #line hidden
    #line 6 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Controllers;

    #line default
    #line hidden
    #line 7 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using X.PagedList;

    #line default
    #line hidden
    #line 10 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Newtonsoft.Json;

    #line default
    #line hidden
    #line 11 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Newtonsoft.Json.Converters;

    #line default
    #line hidden
    #line 12 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 13 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 14 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using X.PagedList.Mvc.Core;

    #line default
    #line hidden
    #line 15 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 16 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"

    #line default
    #line hidden
    #line 17 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #line 18 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using System.Text.Encodings.Web;

    #line default
    #line hidden
    #line 19 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;

    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"263325d5d676c5e8ce98146956195a9d8b8d04ab", @"/Views/Shared/tabs/Tab_Issue.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_tabs_Tab_Issue : Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.TabsViewModels.TabDetailViewModels>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n\r\n");
#line 7 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
ViewBag.HtmlClass = "cshtmlFormContainer"; 

#line default
#line hidden
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
#line 9 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/text_message"));

#line default
#line hidden
            WriteLiteral("\r\n\r\n    <h3>\r\n        ");
#line 12 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
   Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.Data, new ViewDataDictionary(ViewData) {{"input_params",ViewData["tabs_params"]}, {"tab_name", Model.Informations.Name}}));

#line default
#line hidden
            WriteLiteral("\r\n    </h3>\r\n\r\n    <table class=\"table\">\r\n        <thead>\r\n            <tr>\r\n                <th></th>\r\n");
#line 20 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                foreach (string bundleItem in Model.BundleHeader)
                {

#line default
#line hidden
            WriteLiteral("                    <th>\r\n                        ");
#line 22 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                   Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model.Data, new ViewDataDictionary(ViewData) {{"input_params",ViewData["tabs_params"]}, {"input_name", Model.Informations.Name + "_" + bundleItem }, {"input_value", Html.DisplayName(Localizer[bundleItem].Value) }}));

#line default
#line hidden
            WriteLiteral("\r\n                        ");
#line 23 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                   Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model.Data, new ViewDataDictionary(ViewData) {{"input_params",ViewData["tabs_params"]}, {"input_name", Model.Informations.Name + "_" + bundleItem }, {"input_type", "string"}}));

#line default
#line hidden
            WriteLiteral("\r\n                    </th>\r\n");
#line 25 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                }

#line default
#line hidden
            WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody>\r\n");
#line 28 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
            foreach (IDictionary<string, object> dataContent in Model.Data) {

#line default
#line hidden
            WriteLiteral("                <tr class=\"summaryRow\">\r\n                    <td>\r\n                        <i data-toggle=\"collapse\" data-target=\"#");
#line 31 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                                                                                              Write(string.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            WriteLiteral("_");
#line 31 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                                                                                                                                       Write(string.Join("", dataContent["Name"].ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            WriteLiteral("\" class=\"accordion-toggle fad fa-plus-circle\"></i>\r\n                    </td>\r\n");
#line 33 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                    foreach (string bundleItem in Model.BundleHeader)
                    {

#line default
#line hidden
            WriteLiteral("                        <td>\r\n                            ");
#line 35 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                       Write((dataContent[bundleItem] ?? "").ToString());

#line default
#line hidden
            WriteLiteral("\r\n                        </td>\r\n");
#line 37 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                    }

#line default
#line hidden
            WriteLiteral(@"                </tr>
                <tr class=""detailRow"">
                    <td colspan=""100%"" class=""hiddenRow"">
                        <div id=""");
#line 41 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                            Write(string.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            WriteLiteral("_");
#line 41 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                                                                                                           Write(string.Join("", dataContent["Name"].ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            WriteLiteral("\" class=\"accordian-body collapse\">\r\n                            <div class=\"cshtmlFormContainer\">\r\n                                <table>\r\n");
#line 43 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                    foreach (List<BundleDetail> bundleRow in Model.RepoPropertyBundle) {

#line default
#line hidden
            WriteLiteral("                                        <tr>\r\n");
#line 45 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                            foreach (BundleDetail bundleItem in bundleRow){

#line default
#line hidden
            WriteLiteral("                                                <td");
            BeginWriteAttribute("colspan", " colspan=\"", 2883, "\"", 2912, 1);
#line 45 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
WriteAttributeValue("", 2893, bundleItem.Width, 2893, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@">
                                                    <div class=""form-group"">
                                                        <div class=""detailTableHeader minLaneHeight"">
                                                            ");
#line 48 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                                       Write(Html.Label(bundleItem.Name, Localizer[bundleItem.Name].Value, new { @class = "control-label" }));

#line default
#line hidden
            WriteLiteral(@"
                                                        </div>
                                                        <div class=""minLaneHeight"">
                                                            ");
#line 51 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                                       Write((dataContent[bundleItem.Name] ?? "").ToString());

#line default
#line hidden
            WriteLiteral(@"
                                                        </div>
                                                    </div>
                                                </td>
");
#line 55 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                            }

#line default
#line hidden
            WriteLiteral("                                        </tr>\r\n");
#line 57 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
                                    }

#line default
#line hidden
            WriteLiteral(@"                                </table>
                            </div>
                        </div>
                    </td>
                </tr>
");
#line 62 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
            }

#line default
#line hidden
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
#line 65 "C:\Users\calvovia\source\repos\Calvovia.AspNetCore\EaInfoportT3\Views\Shared\tabs\Tab_Issue.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.Data, new ViewDataDictionary(ViewData) {{"link_action", this.ViewContext.RouteData.Values["Action"]}, {"paging_params",ViewData["tabs_params"]}}));

#line default
#line hidden
            WriteLiteral("\r\n</div>");
        }
        #pragma warning restore 1998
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
        public Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<TabDetailViewModels> Html { get; private set; }
    }
}
#pragma warning restore 1591
