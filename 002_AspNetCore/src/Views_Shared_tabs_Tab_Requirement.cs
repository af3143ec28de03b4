/*
 * Renders one tab of tabular data from a TabDetailViewModels model: a message partial, a name
 * filter partial, a table, and a paging partial below it. The table header is built from
 * Model.BundleHeader, with a sorting and a searching partial in each column. Each element of
 * Model.Data gives two table rows. The first is a summary row with an expand icon and one cell per
 * BundleHeader key. The second is a collapsible detail row laid out from Model.RepoPropertyBundle.
 * ViewData["tabs_params"] is forwarded to the filter, sort, search and paging partials, so all of
 * them work from the same parameter set.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Shared_tabs_Tab_Requirement), @"mvc.1.0.view", @"/Views/Shared/tabs/Tab_Requirement.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using EaInfoportT3;

#line default
#line hidden
#line 1 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Configuration;

#line default
#line hidden
#line 2 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using EaInfoportT3.Models;

#line default
#line hidden
#line 3 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Calvovia.AspNetCore.Enumeration;

#line default
#line hidden
#line 4 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Calvovia.AspNetCore.TabsViewModels;

#line default
#line hidden
#line 5 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 6 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using X.PagedList.Mvc.Core;

#line default
#line hidden
#line 7 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 8 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Calvovia.AspNetCore.Identity;

#line default
#line hidden
#line 9 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 10 "D:\Dev\Projects\2022_InformationPortal - Official\EaInfoportT3\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
    /// <summary>
    /// Each attribute records a SHA1 checksum for a view source path, so the runtime can compare
    /// this class with the .cshtml source it was built from.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"263325d5d676c5e8ce98146956195a9d8b8d04ab", @"/Views/Shared/tabs/Tab_Requirement.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_tabs_Tab_Requirement : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.TabsViewModels.TabDetailViewModels>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in document order. Each write is bracketed by
        /// BeginContext/EndContext, so moving a write or a loop moves the matching HTML. The method
        /// reads Model, ViewData, ViewContext, Html and Localizer, and it expects the injected
        /// properties below to be set before it runs.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The BeginContext arguments are the position in the view source, the length and
            // whether the content is a literal. For example, BeginContext(137, 41, true) before
            // the "<div class=\"cshtmlFormContainer\">" literal matches its 41 characters: 2 for
            // the leading CRLF, 33 for the tag, 2 for the CRLF and 4 spaces.
            BeginContext(28, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(76, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
  
    // The class is set in ViewData before any partial is called. Each partial below receives a
    // copy of this dictionary, so every one of them sees "HtmlClass".
    ViewData["HtmlClass"] = "cshtmlFormContainer";

#line default
#line hidden
            BeginContext(137, 41, true);
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
            EndContext();
            BeginContext(180, 56, false);
#line 7 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
// With no model argument, the message partial gets this page's model and ViewData.
Write(await Html.PartialAsync("../Shared/cshtml/text_message"));

#line default
#line hidden
            EndContext();
            BeginContext(237, 22, true);
            WriteLiteral("\r\n\r\n    <h3>\r\n        ");
            EndContext();
            BeginContext(261, 199, false);
#line 10 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
   // The filter partial gets Model.Data as its model. It also gets a copy of ViewData with
   // "input_params" and "tab_name" added, so those keys reach the partial without being added to
   // the page's own ViewData.
   Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.Data, new ViewDataDictionary(ViewData) { { "input_params", ViewData["tabs_params"] }, { "tab_name", Model.Informations.Name } }));

#line default
#line hidden
            EndContext();
            BeginContext(461, 104, true);
            // The first header cell is left empty so it sits above the expand-icon column that
            // every summary row starts with.
            WriteLiteral("\r\n    </h3>\r\n\r\n    <table class=\"table\">\r\n        <thead>\r\n            <tr>\r\n                <th></th>\r\n");
            EndContext();
#line 15 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                 // Header cells follow the order of Model.BundleHeader. The body loop uses the
                 // same list, so the header and body columns line up. An empty list leaves only
                 // the icon column.
                 foreach (var bundleItem in Model.BundleHeader)
                {

#line default
#line hidden
            BeginContext(652, 50, true);
            WriteLiteral("                    <th>\r\n                        ");
            EndContext();
            BeginContext(704, 279, false);
#line 18 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                   // The input name joins the tab name and the column key with an underscore. For
                   // example, tab "Req" and column "Status" give "Req_Status". The visible header
                   // text is the localized value of the key, passed through Html.DisplayName.
                   Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model.Data, new ViewDataDictionary(ViewData) { { "input_params", ViewData["tabs_params"] }, { "input_name", Model.Informations.Name + "_" + bundleItem }, { "input_value", Html.DisplayName(Localizer[bundleItem].Value) } }));

#line default
#line hidden
            EndContext();
            BeginContext(984, 26, true);
            WriteLiteral("\r\n                        ");
            EndContext();
            BeginContext(1012, 243, false);
#line 19 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                   // The search partial uses the same input_name as the sorting partial, so a
                   // column's sort and search share one key. Every column is searched as "string".
                   Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model.Data, new ViewDataDictionary(ViewData) { { "input_params", ViewData["tabs_params"] }, { "input_name", Model.Informations.Name + "_" + bundleItem }, { "input_type", "string" } }));

#line default
#line hidden
            EndContext();
            BeginContext(1256, 29, true);
            WriteLiteral("\r\n                    </th>\r\n");
            EndContext();
#line 21 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                }

#line default
#line hidden
            BeginContext(1304, 54, true);
            WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody>\r\n");
            EndContext();
#line 24 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
             // Each element of Model.Data is read by string key. It writes a summary row and then
             // a detail row, so the table body holds two rows per element.
             foreach (var itemRow in Model.Data)
            {

#line default
#line hidden
            BeginContext(1420, 131, true);
            // The data-target selector is "#" followed by the same id that the detail div receives
            // in its id attribute further down. The icon's toggle finds the detail only while the
            // two expressions stay identical.
            WriteLiteral("                <tr class=\"summaryRow\">\r\n                    <td>\r\n                        <i data-toggle=\"collapse\" data-target=\"#");
            EndContext();
            BeginContext(1553, 88, false);
#line 27 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                                                                                            // Each character of the tab name becomes its code in
                                                                                                            // uppercase hex with at least two digits. For
                                                                                                            // example, "Ab" gives 'A' = 65 → "41" and 'b' = 98 →
                                                                                                            // "62", so the result is "4162". A character above
                                                                                                            // 0xFF gives more digits; for example, U+20AC gives
                                                                                                            // "20AC".
                                                                                                            Write(String.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            EndContext();
            BeginContext(1642, 1, true);
            WriteLiteral("_");
            EndContext();
            BeginContext(1645, 77, false);
#line 27 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                                                                                                                        // The row part of the id hex-encodes the row's
                                                                                                                                        // "Name" value in the same way. The target stays
                                                                                                                                        // unique only while Name values are distinct within
                                                                                                                                        // Model.Data, because rows with the same Name
                                                                                                                                        // produce the same id.
                                                                                                                                        Write(String.Join("", itemRow["Name"].ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            EndContext();
            BeginContext(1723, 79, true);
            WriteLiteral("\" class=\"accordion-toggle fad fa-plus-circle\"></i>\r\n                    </td>\r\n");
            EndContext();
#line 29 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                     // Body cells use the same BundleHeader order as the header, so each value
                     // lands under its own column heading.
                     foreach (var bundleItem in Model.BundleHeader)
                    {

#line default
#line hidden
            BeginContext(1897, 58, true);
            WriteLiteral("                        <td>\r\n                            ");
            EndContext();
            BeginContext(1957, 45, false);
#line 32 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                       // A missing or null value is written as an empty string. Write HTML-encodes
                       // the text.
                       Write((itemRow[bundleItem] ?? "").ToString());

#line default
#line hidden
            EndContext();
            BeginContext(2003, 33, true);
            WriteLiteral("\r\n                        </td>\r\n");
            EndContext();
#line 34 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                    }

#line default
#line hidden
            BeginContext(2059, 150, true);
            // The detail row opens a single cell here. Its inner div gets the id attribute
            // assembled just below.
            WriteLiteral("                </tr>\r\n                <tr class=\"detailRow\">\r\n                    <td colspan=\"100%\" class=\"hiddenRow\">\r\n                        <div");
            EndContext();
            // The attribute is built from three values: the hex-encoded tab name, "_" and the
            // hex-encoded row Name. This gives the same string the icon's data-target points to;
            // for example, "4162_" followed by the hex of the Name.
            BeginWriteAttribute("id", " id=\"", 2209, "\"", 2386, 3);
            WriteAttributeValue("", 2214, String.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))), 2214, 91, false);
            WriteAttributeValue("", 2305, "_", 2305, 1, true);
#line 37 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
WriteAttributeValue("", 2306, String.Join("", itemRow["Name"].ToString().Select(c => ((int)c).ToString("X2"))), 2306, 80, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2387, 139, true);
            // The "collapse" class, together with data-toggle on the summary row's icon, lets this
            // div open and close for its row.
            WriteLiteral(" class=\"accordian-body collapse\">\r\n                            <div class=\"cshtmlFormContainer\">\r\n                                <table>\r\n");
            EndContext();
#line 40 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                     // RepoPropertyBundle is a sequence of groups. Each group
                                     // becomes one row of the detail table, and each item in a
                                     // group supplies a Name and a Width.
                                     foreach (var columnRow in Model.RepoPropertyBundle)
                                    {

#line default
#line hidden
            BeginContext(2655, 46, true);
            WriteLiteral("                                        <tr>\r\n");
            EndContext();
#line 42 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                             // Each item becomes one labelled cell, so a group of
                                             // three items gives three cells in that row.
                                             foreach (var columnItem in columnRow)
                                            {

#line default
#line hidden
            BeginContext(2832, 51, true);
            WriteLiteral("                                                <td");
            EndContext();
            BeginWriteAttribute("colspan", " colspan=\"", 2883, "\"", 2912, 1);
#line 43 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
// Width is written as the cell's colspan. For example, Width 2 makes the field span two columns of
// the detail table.
WriteAttributeValue("", 2893, columnItem.Width, 2893, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2913, 244, true);
            WriteLiteral(">\r\n                                                    <div class=\"form-group\">\r\n                                                        <div class=\"detailTableHeader minLaneHeight\">\r\n                                                            ");
            EndContext();
            BeginContext(3159, 111, false);
#line 46 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                                       // The label text is the localized value of the field
                                                       // name. If the localizer has no entry, the name
                                                       // itself is shown.
                                                       Write(Html.Label(columnItem.Name, Localizer[columnItem.Name].Value, new { @class = "control-label" }));

#line default
#line hidden
            EndContext();
            BeginContext(3271, 211, true);
            WriteLiteral("\r\n                                                        </div>\r\n                                                        <div class=\"minLaneHeight\">\r\n                                                            ");
            EndContext();
            BeginContext(3483, 50, false);
#line 49 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                                       // The field value is looked up in the current row
                                                       // under the same Name the label used. A null value
                                                       // renders as an empty string.
                                                       Write((itemRow[columnItem.Name] ?? "").ToString());

#line default
#line hidden
            EndContext();
            BeginContext(3533, 181, true);
            WriteLiteral("\r\n                                                        </div>\r\n                                                    </div>\r\n                                                </td>\r\n");
            EndContext();
#line 52 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                            }

#line default
#line hidden
            BeginContext(3761, 47, true);
            WriteLiteral("                                        </tr>\r\n");
            EndContext();
#line 54 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
                                    }

#line default
#line hidden
            BeginContext(3847, 160, true);
            // This closes the detail row for the current element before the loop moves to the next
            // one.
            WriteLiteral("                                </table>\r\n                            </div>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n");
            EndContext();
#line 60 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
            }

#line default
#line hidden
            BeginContext(4022, 38, true);
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
            EndContext();
            BeginContext(4062, 210, false);
#line 63 "W:\2022_Information Portal - arbeitskopie\2022_InformationPortal - Official\EaInfoportT3\Views\Shared\tabs\Tab_Requirement.cshtml"
// The paging partial gets Model.Data, the current route's "Action" value as link_action and the
// shared tab parameters under paging_params. Its links therefore point back to the same action
// with the same parameter set.
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.Data, new ViewDataDictionary(ViewData) { { "link_action", ViewContext.RouteData.Values["Action"] }, { "paging_params", ViewData["tabs_params"] } }));

#line default
#line hidden
            EndContext();
            BeginContext(4273, 8, true);
            WriteLiteral("\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties marked with RazorInject are filled from dependency injection when the
        /// page is activated, before ExecuteAsync runs. Their private setters keep them from being
        /// reassigned outside the class.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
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
        /// <summary>
        /// This view-scoped localizer translates the column keys in the header and the field names
        /// in the detail labels.
        /// </summary>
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
        /// <summary>
        /// The HTML helper is typed to TabDetailViewModels. The page uses it for PartialAsync,
        /// Label and DisplayName.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<Calvovia.AspNetCore.TabsViewModels.TabDetailViewModels> Html { get; private set; }
    }
}
#pragma warning restore 1591
