/*
 * Renders the paging bar shown under a paged table: a "Showing X to Y of Z entries" summary, a
 * note with a second total when it differs, a page-size selector and a numbered pager. The model
 * is an IPagedList whose PageNumber, PageSize and TotalItemCount drive all the arithmetic.
 * ExecuteAsync reads several values the calling code must provide: ViewBag.tableSetup (optionally
 * keyed by ViewData["TableSetupName"]) for the setup object holding Paging.TotalCount,
 * ViewData["paging_params"] for extra query values, and ViewData["link_action"] for the action the
 * pager links point to. The extra values go both into hidden fields of the size form and into
 * every pager link, so changing page or size keeps them. The form, pager and script are written
 * only when the list has items.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Shared_cshtml_table_paging), @"mvc.1.0.view", @"/Views/Shared/cshtml/table_paging.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using X.PagedList.Mvc.Core;
#nullable restore
#line 1 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3;

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Controllers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Data;

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Resources;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Services;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Calvovia.AspNetCore.Enumeration;

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Calvovia.AspNetCore.Identity;

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\_ViewImports.cshtml"
using EaInfoportT3.Controllers;

#line default
#line hidden
#nullable disable
    
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f526ed8aa20c802d5942ad73dc8fa8939e52f81c", @"/Views/Shared/cshtml/table_paging.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_cshtml_table_paging : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<X.PagedList.IPagedList>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment top to bottom into the response. Nothing inside is awaited, so
        /// it finishes synchronously before the returned task completes.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#nullable restore
#line 2 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
  
    // Assigned only inside the pager branch, just before its single use in the pager link builder,
    // so it is never read unassigned.
    string additionalUrl;

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line 8 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
  
    // Declared dynamic, so member access such as name.Paging.TotalCount is bound at run time. A
    // missing member or a null setup throws during rendering rather than at build time.
    dynamic name;
    // With no TableSetupName, ViewBag.tableSetup is itself the setup. Otherwise it is indexed by
    // that name, so a single ViewBag entry can hold several setups, each picked by a different
    // key.
    if (ViewData["TableSetupName"] == null)
    {
        name = ViewBag.tableSetup;
    }
    else
    {
        // The cast requires ViewData["TableSetupName"] to be a string, and any other type throws
        // InvalidCastException.
        name = ViewBag.tableSetup[(string)ViewData["TableSetupName"]];
    }

#line default
#line hidden
#nullable disable

            // Opens the wrapper that is closed by the final WriteLiteral. clear: both pushes the
            // bar below any floated content above it.
            WriteLiteral("\r\n<div style=\"clear: both; margin-top: 20px;\">\r\n");

#line 19 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
    
        // Offers only the fixed sizes 10, 20 and 50, each marked Selected when it equals
        // Model.PageSize. If the current size is something else, for example 25, no option is
        // flagged and the browser shows the first one, 10.
        var items = new List<SelectListItem>();
        items.Add(new SelectListItem { Text = "10", Value = "10", Selected = 10 == Model.PageSize });
        items.Add(new SelectListItem { Text = "20", Value = "20", Selected = 20 == Model.PageSize });
        items.Add(new SelectListItem { Text = "50", Value = "50", Selected = 50 == Model.PageSize });
    

#line default
#line hidden
#nullable disable

            WriteLiteral("\r\n    <div class=\"float-left fontBoldSize\">\r\n        ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
   Write(Localizer["Showing"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                  // Number of the first row on this page: (PageNumber − 1) × PageSize + 1. For
                  // example, page 3 with size 20 gives 2 × 20 + 1 = 41. When there are no items
                  // the +1 becomes +0, so page 1 of an empty list shows 0.
                  Write((((Model.PageNumber - 1) * Model.PageSize) + (Model.TotalItemCount > 0 ? 1 : 0)));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                                                                         Write(Localizer["to"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                                                                                                  // Number of the last row: PageNumber × PageSize,
                                                                                                                                  // capped at TotalItemCount. Page 3, size 20 with 45
                                                                                                                                  // items gives 60, capped to 45, so the summary reads
                                                                                                                                  // "Showing 41 to 45 of 45 entries".
                                                                                                                                  Write((Model.PageNumber * Model.PageSize) > Model.TotalItemCount ? Model.TotalItemCount : (Model.PageNumber * Model.PageSize));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                                                                                                                                                                                                                   Write(Localizer["of"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                                                                                                                                                                                                                                            Write(Model.TotalItemCount);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 24 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                                                                                                                                                                                                                                                              Write(Localizer["entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");

#line 26 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
        // Compares the paged list's count with the setup's Paging.TotalCount. When they differ,
        // for example 12 matches out of 300, it adds "(Total 300 entries)" in a span with class
        // filtered. The comparison is dynamic, so both values must be comparable at run time.
        if (Model.TotalItemCount != name.Paging.TotalCount)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <span class=\"filtered\">\r\n                (");

#line 30 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
               Write(Localizer["Total"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 30 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                         Write(name.Paging.TotalCount);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");

#line 30 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
                                                   Write(Localizer["entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(")\r\n            </span>\r\n");

#line 32 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("    </div>\r\n\r\n");

#line 35 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
    // The size selector, pager and script are written only when there is at least one item. An
    // empty table gets just the summary line.
    if (Model.TotalItemCount > 0)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div class=\"float-right fontBoldSize\">\r\n");

#line 37 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
            // A GET form built without an action submits to the current action. Because a GET
            // submission replaces the query string with the form fields, only the hidden
            // paging_params and paging_pageSize are sent, and the current page number is not.
            using (Html.BeginForm(FormMethod.Get))
            {
                // The entry must be a Dictionary<string, object>; any other type stored under this
                // key throws InvalidCastException on the cast.
                if (ViewData["paging_params"] != null)
                {
                    foreach (var param in (Dictionary<string, object>)ViewData["paging_params"])
                    {
                        // Each entry becomes a hidden input, so the resubmitted query string
                        // carries it alongside paging_pageSize.
                        Write(Html.Hidden(param.Key, param.Value));
                    }
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div class=\"inlineBlock\">\r\n                    ");
#nullable restore
#line 48 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
               Write(Localizer["Show"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n");
            WriteLiteral("                <div class=\"inlineBlock\">\r\n                    ");
#nullable restore
#line 52 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
               // Submitted under the query name paging_pageSize, while the pager links below use
               // pageSize. If ViewData or ModelState holds a value under paging_pageSize, the
               // helper uses it to choose the selected option instead of the Selected flags set
               // above.
               Write(Html.DropDownList("paging_pageSize", items, new { @class = "select" }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n");
            WriteLiteral("                <div class=\"inlineBlock\">\r\n                    ");
#nullable restore
#line 56 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
               Write(Localizer["entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </div>\r\n");
#nullable restore
#line 58 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("        </div>\r\n");
#nullable restore
#line 60 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
        // The pager appears only when the items do not fit on one page. With size 20, a total of
        // 20 shows no pager and 21 shows one.
        if (Model.TotalItemCount > Model.PageSize)
        {
            // Reset before the loop, then each parameter is appended as &key=value. For example,
            // {q: "abc", sort: "name"} gives "&q=abc&sort=name". Values are written via their
            // string form.
            additionalUrl = "";
            if (ViewData["paging_params"] != null)
            {
                foreach (var param in (Dictionary<string, object>)ViewData["paging_params"])
                {
                    additionalUrl += ("&" + param.Key + "=" + param.Value);
                }
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("            <center>\r\n                ");
#nullable restore
#line 73 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
           // For each page number, Url.Action builds a link to link_action with page and pageSize
           // as route values; if link_action is null, the current action is used. additionalUrl is
           // then appended. The leading & relies on page and pageSize ending up in a query string,
           // giving for example ...?page=3&pageSize=20&q=abc.
           Write(Html.PagedListPager(Model, (page) => Url.Action((string)ViewData["link_action"], new { page = page, pageSize = Model.PageSize }) + additionalUrl));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </center>\r\n");
#nullable restore
#line 75 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Needs jQuery on the page. Changing the size select submits its enclosing form, so
            // the list reloads at once without a button. Because the selector matches by id, every
            // paging_pageSize select on the page is bound, and each one submits its own closest
            // form.
            WriteLiteral(@"        <script>
            $(""select#paging_pageSize"").change(function () {
                $(this).closest(""form"").submit();
            });
        </script>
");
#nullable restore
#line 81 "C:\CalvoVia\Bitbucket-Repos\EA-2277\www-root\dotnet\Views\Shared\cshtml\table_paging.cshtml"
    }

#line default
#line hidden
#nullable disable
            // Closes the wrapper div opened before the summary. It is written whether or not the
            // form and pager appeared.
            WriteLiteral("</div>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by dependency injection before rendering. Of them, this
        /// page's body reads only Localizer, Url and Html.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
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
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Supplies the texts "Showing", "to", "of", "entries", "Total" and "Show", looked up in
        /// resources tied to this view's path.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the per-page pager links from link_action.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to IPagedList so PagedListPager receives the model directly. It also provides
        /// BeginForm, Hidden and DropDownList for the size form.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<X.PagedList.IPagedList> Html { get; private set; }
    }
}
#pragma warning restore 1591
