/*
 * Renders one tab of a detail page as an HTML table of records from a TabDetailViewModels model,
 * writing straight to the page output in document order. The heading and each column header are
 * filled by shared partial views for filtering, sorting and searching. Each of them gets
 * ViewData["tabs_params"] and names built from Model.Informations.Name. Model.BundleHeader picks
 * the summary columns, while Model.RepoPropertyBundle lays out a collapsible detail row under each
 * record, and both rows share an id built from the hex-encoded tab name and record ID. A paging
 * partial closes the table, and Model.Data must be an IPagedList of string-keyed dictionaries for
 * the record loop to run.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Shared_tabs_Tab_Attribute), @"mvc.1.0.view", @"/Views/Shared/tabs/Tab_Attribute.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using Calvovia.AspNetCore.Enumeration;
    using Microsoft.AspNetCore.Identity;
    using Calvovia.AspNetCore.Identity;
    using System.Text.Encodings.Web;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System.Xml.Linq;
    using X.PagedList;
    using X.PagedList.Mvc.Core;
    using EaInfoportT3.Services;

    #line default
    #line hidden
    #line 20 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.ObjectViewModels;

    #line default
    #line hidden
    #line 9 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.TabsViewModels;

    #line default
    #line hidden
    #line 19 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 8 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Extensions;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2602fb18960ded4fc212ce1c9e22bcb3902c2be1", @"/Views/Shared/tabs/Tab_Attribute.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_tabs_Tab_Attribute : Microsoft.AspNetCore.Mvc.Razor.RazorPage<TabDetailViewModels>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Emits the whole page in one pass. WriteLiteral writes markup raw, while Write
        /// HTML-encodes plain strings such as record values and passes partial-view results through
        /// as HTML content. Each partial call is awaited before the next write, so the output order
        /// matches the order of the calls below.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // BeginContext and EndContext bracket each write with its offset and length in
            // Tab_Attribute.cshtml and whether it is literal markup. They add nothing to the
            // response itself.
            BeginContext(28, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(76, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "/Views/Shared/tabs/Tab_Attribute.cshtml"
  
    // Stores the container class in the page's ViewData. Because the ViewDataDictionary copies
    // built below start from this ViewData, the partials rendered afterwards also see the
    // HtmlClass entry.
    ViewData["HtmlClass"] = "cshtmlFormContainer";

#line default
#line hidden
            BeginContext(137, 41, true);
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
            EndContext();
            BeginContext(180, 56, false);
#line 7 "/Views/Shared/tabs/Tab_Attribute.cshtml"
// Called with only a view name, so the message partial renders with this page's model and this
// page's ViewData rather than a copy.
Write(await Html.PartialAsync("../Shared/cshtml/text_message"));

#line default
#line hidden
            EndContext();
            BeginContext(237, 22, true);
            WriteLiteral("\r\n\r\n    <h3>\r\n        ");
            EndContext();
            BeginContext(261, 199, false);
#line 10 "/Views/Shared/tabs/Tab_Attribute.cshtml"
    // The filtering partial gets Model.Data as its model and a copy of this page's ViewData with
    // two more keys, so changes made inside the partial leave the page's ViewData untouched. If
    // ViewData has no tabs_params entry, input_params is null, because the ViewDataDictionary
    // indexer returns null for a missing key.
    Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.Data, new ViewDataDictionary(ViewData) {
            { "input_params", ViewData["tabs_params"] },
            { "tab_name", Model.Informations.Name }
        }));

#line default
#line hidden
            EndContext();
            BeginContext(461, 104, true);
            WriteLiteral("\r\n    </h3>\r\n\r\n    <table class=\"table\">\r\n        <thead>\r\n            <tr>\r\n                <th></th>\r\n");
            EndContext();
#line 20 "/Views/Shared/tabs/Tab_Attribute.cshtml"
             // Writes one header cell per BundleHeader entry after an empty first header cell that
             // sits above the toggle icon column. The body loop further down reads the same list,
             // which keeps header and body columns in the same order.
             foreach (string bundleItem in Model.BundleHeader)
            {

#line default
#line hidden
            BeginContext(652, 50, true);
            WriteLiteral("                    <th>\r\n                        ");
            EndContext();
            BeginContext(704, 279, false);
#line 22 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                    // The sort control's input name joins the tab name and column with an
                    // underscore, so a tab named Attributes and a column Status give
                    // Attributes_Status. The visible header text is the localized column name.
                    Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model.Data, new ViewDataDictionary(ViewData) {
                            { "input_params", ViewData["tabs_params"] },
                            { "input_name", Model.Informations.Name + "_" + bundleItem },
                            { "input_value", Html.DisplayName(Localizer[bundleItem].Value) }
                        }));

#line default
#line hidden
            EndContext();
            BeginContext(984, 26, true);
            WriteLiteral("\r\n                        ");
            EndContext();
            BeginContext(1012, 243, false);
#line 28 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                    // The search control shares the input name of the sort control in the same
                    // header cell and marks the input type as string for every column.
                    Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model.Data, new ViewDataDictionary(ViewData) {
                            { "input_params", ViewData["tabs_params"] },
                            { "input_name", Model.Informations.Name + "_" + bundleItem },
                            { "input_type", "string" }
                        }));

#line default
#line hidden
            EndContext();
            BeginContext(1256, 29, true);
            WriteLiteral("\r\n                    </th>\r\n");
            EndContext();
#line 33 "/Views/Shared/tabs/Tab_Attribute.cshtml"
            }

#line default
#line hidden
            BeginContext(1304, 54, true);
            WriteLiteral("            </tr>\r\n        </thead>\r\n        <tbody>\r\n");
            EndContext();
#line 36 "/Views/Shared/tabs/Tab_Attribute.cshtml"
             // The as cast yields null when Model.Data is not an IPagedList of string-keyed
             // dictionaries, and foreach over null throws a NullReferenceException, so the model
             // must carry exactly that type. An empty page renders the header with no body rows.
             foreach (IDictionary<string, object> item in Model.Data as IPagedList<IDictionary<string, object>>)
            {

#line default
#line hidden
            BeginContext(1420, 131, true);
            // The icon's data-target points at the detail div written further down for the same
            // record, so both places must build the id from the same two values in the same way.
            WriteLiteral("                <tr class=\"summaryRow\">\r\n                    <td>\r\n                        <i data-toggle=\"collapse\" data-target=\"#");
            EndContext();
            BeginContext(1553, 88, false);
#line 39 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                                  // Writes each character of the tab name as its char
                                                                  // code in uppercase hex, at least two digits wide: a
                                                                  // name Ab gives 4162, since 'A' is 65 (0x41) and 'b'
                                                                  // is 98 (0x62). The result holds only 0-9 and A-F,
                                                                  // so a name with spaces or punctuation still forms a
                                                                  // usable selector after the #.
                                                                  Write(string.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            EndContext();
            BeginContext(1642, 1, true);
            WriteLiteral("_");
            EndContext();
            BeginContext(1645, 75, false);
#line 39 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                                                                                                     // Encodes the record's ID the same way after
                                                                                                                                     // ToString, so an ID of 7 becomes 37 and the full
                                                                                                                                     // target reads #4162_37. The record must hold an ID
                                                                                                                                     // entry with a non-null value, or the lookup or the
                                                                                                                                     // ToString call fails.
                                                                                                                                     Write(string.Join("", item["ID"].ToString().Select(c => ((int)c).ToString("X2"))));

#line default
#line hidden
            EndContext();
            BeginContext(1721, 79, true);
            WriteLiteral("\" class=\"accordion-toggle fad fa-plus-circle\"></i>\r\n                    </td>\r\n");
            EndContext();
#line 41 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                    // Reads one value per summary column from the record, in BundleHeader order,
                    // so each column name must exist as a key in every record.
                    foreach (string row in Model.BundleHeader)
                    {

#line default
#line hidden
            BeginContext(1895, 30, true);
            WriteLiteral("                        <td>\r\n");
            EndContext();
#line 43 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                            if (row == "Default")
                            { 

#line default
#line hidden
            BeginContext(2049, 35, false);
#line 44 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                          // The null-coalescing turns a null value into an empty cell, and Write
                          // HTML-encodes the text before it reaches the page.
                          Write((item[row] ?? "").ToString());

#line default
#line hidden
            EndContext();
#line 44 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                               
                            }
                            else
                            { 

#line default
#line hidden
            BeginContext(2217, 45, false);
#line 47 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                          // Values of columns other than Default take the same path: null becomes
                          // an empty string and the text is HTML-encoded.
                          Write((item[row] ?? "").ToString());

#line default
#line hidden
            EndContext();
#line 47 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                         
                            }

#line default
#line hidden
            BeginContext(2296, 31, true);
            WriteLiteral("                        </td>\r\n");
            EndContext();
#line 50 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                    }

#line default
#line hidden
            BeginContext(2350, 150, true);
            // colspan="100%" lets the detail cell stretch across all summary columns whatever
            // their count. The hiddenRow cell holds the collapsible div that the row's icon
            // targets.
            WriteLiteral("                </tr>\r\n                <tr class=\"detailRow\">\r\n                    <td colspan=\"100%\" class=\"hiddenRow\">\r\n                        <div");
            EndContext();
            // The id attribute is assembled from three values: the encoded tab name, an underscore
            // and the encoded record ID. This gives the icon's data-target string without the
            // leading #.
            BeginWriteAttribute("id", " id=\"", 2500, "\"", 2675, 3);
#line 52 "/Views/Shared/tabs/Tab_Attribute.cshtml"
WriteAttributeValue("", 2505, string.Join("", Model.Informations.Name.ToString().Select(c => ((int)c).ToString("X2"))), 2505, 91, false);

#line default
#line hidden
            WriteAttributeValue("", 2596, "_", 2596, 1, true);
#line 52 "/Views/Shared/tabs/Tab_Attribute.cshtml"
WriteAttributeValue("", 2597, string.Join("", item["ID"].ToString().Select(c => ((int)c).ToString("X2"))), 2597, 78, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2676, 139, true);
            WriteLiteral(" class=\"accordian-body collapse\">\r\n                            <div class=\"cshtmlFormContainer\">\r\n                                <table>\r\n");
            EndContext();
#line 55 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                     // RepoPropertyBundle is a list of rows, each a list of
                                     // BundleDetail cells. The same layout is repeated for every
                                     // record on the page, and only the values change.
                                     foreach (List<BundleDetail> doubleRow in Model.RepoPropertyBundle)
                                    {

#line default
#line hidden
            BeginContext(2944, 46, true);
            WriteLiteral("                                        <tr>\r\n");
            EndContext();
#line 57 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                             foreach (BundleDetail cell in doubleRow)
                                            {

#line default
#line hidden
            BeginContext(3121, 51, true);
            WriteLiteral("                                                <td");
            EndContext();
            BeginWriteAttribute("colspan", " colspan=\"", 3172, "\"", 3201, 1);
#line 58 "/Views/Shared/tabs/Tab_Attribute.cshtml"
// cell.Width becomes the cell's colspan, so one detail row can mix wide and narrow fields.
WriteAttributeValue("", 3182, cell.Width, 3182, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3202, 244, true);
            WriteLiteral(">\r\n                                                    <div class=\"form-group\">\r\n                                                        <div class=\"detailTableHeader minLaneHeight\">\r\n                                                            ");
            EndContext();
            BeginContext(3448, 111, false);
#line 61 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                       // Html.Label takes cell.Name as the expression and
                                                       // its localized text as the label content, and adds
                                                       // the control-label class through the anonymous
                                                       // attributes object.
                                                       Write(Html.Label(cell.Name, Localizer[cell.Name].Value, new { @class = "control-label" }));

#line default
#line hidden
            EndContext();
            BeginContext(3560, 151, true);
            WriteLiteral("\r\n                                                        </div>\r\n                                                        <div class=\"minLaneHeight\">\r\n");
            EndContext();
#line 64 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                             if (cell.Name == "Default")
                                                            { 

#line default
#line hidden
            BeginContext(3936, 40, false);
#line 65 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                          // Looks the value up by the detail field name rather
                                                          // than by a BundleHeader column. Every name in
                                                          // RepoPropertyBundle must therefore exist as a key
                                                          // in each record, and null values print as empty
                                                          // text.
                                                          Write((item[cell.Name] ?? "").ToString());

#line default
#line hidden
            EndContext();
#line 65 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                                                 
                                                            }
                                                            else
                                                            { 

#line default
#line hidden
            BeginContext(4236, 50, false);
#line 68 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                          Write((item[cell.Name] ?? "").ToString());

#line default
#line hidden
            EndContext();
#line 68 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                                                                               
                                                            }

#line default
#line hidden
            BeginContext(4351, 179, true);
            WriteLiteral("                                                        </div>\r\n                                                    </div>\r\n                                                </td>\r\n");
            EndContext();
#line 71 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                            }

#line default
#line hidden
            BeginContext(4577, 47, true);
            WriteLiteral("                                        </tr>\r\n");
            EndContext();
#line 73 "/Views/Shared/tabs/Tab_Attribute.cshtml"
                                    }

#line default
#line hidden
            BeginContext(4663, 160, true);
            WriteLiteral("                                </table>\r\n                            </div>\r\n                        </div>\r\n                    </td>\r\n                </tr>\r\n");
            EndContext();
#line 80 "/Views/Shared/tabs/Tab_Attribute.cshtml"
            }

#line default
#line hidden
            BeginContext(4838, 38, true);
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
            EndContext();
            BeginContext(4878, 210, false);
#line 83 "/Views/Shared/tabs/Tab_Attribute.cshtml"
// The paging partial receives the current action name from route data as link_action.
// RouteValueDictionary matches keys case-insensitively, so "Action" finds the action entry. The
// tab parameters go in here under paging_params instead of input_params.
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.Data, new ViewDataDictionary(ViewData) {
            { "link_action", ViewContext.RouteData.Values["Action"] },
            { "paging_params", ViewData["tabs_params"] }
        }));

#line default
#line hidden
            EndContext();
            BeginContext(5089, 8, true);
            WriteLiteral("\r\n</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Every property marked RazorInject is set from the request's services when the page is
        /// activated, before ExecuteAsync runs, and the private setters keep page code from
        /// replacing them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// The view-scoped localizer that supplies the column headers and detail labels above,
        /// looked up by column or field name.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the page's model and is set up for this view at activation.
        /// PartialAsync, Label and DisplayName in ExecuteAsync depend on that setup.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<TabDetailViewModels> Html { get; private set; }
    }
}
#pragma warning restore 1591
