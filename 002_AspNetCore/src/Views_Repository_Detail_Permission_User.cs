/*
 * Renders the user-permission panel for one repository as a bare HTML fragment with an embedded
 * jQuery script. ExecuteAsync first checks whether the signed-in user holds either admin role. If
 * so, it writes the filter controls and two partial views, then emits script lines that highlight
 * users with direct permission (Model.Item1) and users who gain access through a group
 * (Model.Item5). It then wires a click handler that toggles a user's permission through an Ajax
 * call. Users in neither role get only a localized "no permission" notice. The page model is
 * dynamic and is read by tuple-style members Item1 to Item5.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Identity;
    using Calvovia.AspNetCore.Identity;
    using Microsoft.Extensions.Configuration;
    using Microsoft.AspNetCore.Mvc.Localization;
    using EaInfoportT3.Services;
    using EaInfoportT3;
    using EaInfoportT3.Models.HtmlHelpers;
    using EaInfoportT3.Models.Widgets;
    using EaInfoportT3.Controllers;
    using Calvovia.AspNetCore.Enumeration;

    /// <summary>
    /// These attributes tie the class to the two view paths listed, each with a SHA1 checksum of
    /// that file's content.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0c5842146f211d2e75a3ae29ecc9c47ebeab244b", @"/Views/Repository/Detail_Permission_User.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Permission_User : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order. Literal markup goes out through WriteLiteral, and
        /// evaluated values go out through Write, which HTML-encodes strings. The C# control flow
        /// interleaved with these calls decides which blocks reach the response. The role branch
        /// and the two loops are the only places where output varies.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write and records its source
            // position, its length and whether it is literal text. The pairs must stay balanced
            // around every Write or WriteLiteral call.
            BeginContext(195, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(312, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 9 "/Views/Repository/Detail_Permission_User.cshtml"
  
    // With no layout, the response holds only this panel's markup and script and is not wrapped in
    // a shared page frame.
    Layout = null;

#line default
#line hidden
            BeginContext(341, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 12 "/Views/Repository/Detail_Permission_User.cshtml"
  // One key ties this view's filter pieces together. It is written into the icons' data-filter and
  // data-filter-cleaner attributes and passed as "DataFilter" to both partials. It also builds the
  // input[data-search=...] selector that the click callback uses to reapply the filter. Because
  // every use reads this variable, renaming it here keeps all of them in step.
  string dataFilter = "ShowPermissionUser";

#line default
#line hidden
            BeginContext(396, 42, true);
            WriteLiteral("    <div class=\"managesystem-container\">\r\n");
            EndContext();
#line 14 "/Views/Repository/Detail_Permission_User.cshtml"
        // Either role alone grants the admin view. Each IsInRoleAsync call resolves the current
        // user from the request's User principal and blocks on the result. If neither check
        // passes, control goes to the else branch, which shows only the notice.
        if (userManager.IsInRoleAsync(userManager.GetUserAsync(User).Result, "AdminPortal").Result || userManager.IsInRoleAsync(userManager.GetUserAsync(User).Result, "AdminRepository").Result)
        {

#line default
#line hidden
            BeginContext(693, 97, true);
            // The legend icon explains the group-inheritance colour that the script below applies
            // with the checked-background-second class.
            WriteLiteral("            <p>\r\n                <i class=\"fa fa-exclamation-triangle checked-color-second\"></i> ");
            EndContext();
            BeginContext(792, 66, false);
#line 18 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                     Write(Localizer["This color means that setting user inherit from group"]);

#line default
#line hidden
            EndContext();
            BeginContext(859, 20, true);
            WriteLiteral("\r\n            </p>\r\n");
            EndContext();
            BeginContext(881, 112, true);
            // The filter icon and the remove-filter icon both carry the same dataFilter value, one
            // in data-filter and one in data-filter-cleaner. This lets client script pair them
            // with one filter.
            WriteLiteral("            <div class=\"button-line\">\r\n                <span class=\"system-filter-icon hover-event\" data-title=\"");
            EndContext();
            BeginContext(995, 25, false);
#line 22 "/Views/Repository/Detail_Permission_User.cshtml"
                                                               Write(SharedLocalizer["Filter"]);

#line default
#line hidden
            EndContext();
            BeginContext(1021, 15, true);
            WriteLiteral("\" data-filter=\"");
            EndContext();
            BeginContext(1038, 10, false);
#line 22 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                 Write(dataFilter);

#line default
#line hidden
            EndContext();
            BeginContext(1049, 154, true);
            WriteLiteral("\">\r\n                    <i class=\"fa fa-filter\"></i>\r\n                </span>\r\n\r\n                <span class=\"system-filter-icon hover-event\" data-title=\"");
            EndContext();
            BeginContext(1205, 32, false);
#line 26 "/Views/Repository/Detail_Permission_User.cshtml"
                                                               Write(SharedLocalizer["Remove filter"]);

#line default
#line hidden
            EndContext();
            BeginContext(1238, 23, true);
            WriteLiteral("\" data-filter-cleaner=\"");
            EndContext();
            BeginContext(1263, 10, false);
#line 26 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                                              Write(dataFilter);

#line default
#line hidden
            EndContext();
            BeginContext(1274, 99, true);
            WriteLiteral("\">\r\n                    <i class=\"fa fa-eraser\"></i>\r\n                </span>\r\n            </div>\r\n");
            EndContext();
#line 29 "/Views/Repository/Detail_Permission_User.cshtml"
            
                // The UserFilter partial receives only the filter key, under the dictionary key
                // "DataFilter". The partial reads it by that exact name.
                var userFilterModel = new Dictionary<string, object>
                {
                    { "DataFilter", dataFilter }
                };

#line default
#line hidden
            BeginContext(1530, 83, false);
#line 34 "/Views/Repository/Detail_Permission_User.cshtml"
                // The partial is awaited and its HTML is written inline at this point, ahead of
                // the user list container.
                Write(await Html.PartialAsync("/Views/ManageSystem/Shared/UserFilter.cshtml", userFilterModel));

#line default
#line hidden
            EndContext();
            BeginContext(1617, 116, true);
            // The id managesystem-showuser-permission is the anchor for every selector in the
            // script below and for Loading.Start/Stop. Changing it means changing those strings
            // too.
            WriteLiteral("            <div id=\"managesystem-showuser-permission\" data-controller=\"ManageSystem\" data-action=\"ShowUsersAjax\">\r\n");
            EndContext();
#line 36 "/Views/Repository/Detail_Permission_User.cshtml"
                
                // Model.Item2 supplies the user list that ShowUsers renders. That list must
                // produce elements carrying data-parameter-type="User" and data-parameter-userId
                // attributes, because the script's selectors match on them.
                var model = new Dictionary<string, object>
                {
                    { "Users", Model.Item2 },
                    { "DataFilter", dataFilter }
                };

#line default
#line hidden
            BeginContext(1964, 82, false);
#line 42 "/Views/Repository/Detail_Permission_User.cshtml"
                Write(await Html.PartialAsync("/Views/ManageSystem/Shared/ShowUsers.cshtml", model));

#line default
#line hidden
            EndContext();
            BeginContext(2067, 20, true);
            WriteLiteral("            </div>\r\n");
            EndContext();
            BeginContext(2089, 274, true);
            // The script shows a loading indicator on the container while it marks rows. It strips
            // the ui-click-event class from the container's divs before this page attaches its own
            // click handler further down.
            WriteLiteral("            <script>\r\n                $(document).ready(function () {\r\n                    Loading.Start(\"#managesystem-showuser-permission\", { line: true });\r\n\r\n                    $(\"#managesystem-showuser-permission div.ui-click-event\").removeClass(\"ui-click-event\");\r\n\r\n");
            EndContext();
#line 62 "/Views/Repository/Detail_Permission_User.cshtml"
                     // When Model.Item1 is null, no direct-permission marks are emitted and every
                     // row starts unchecked.
                     if (Model.Item1 != null) 
                    { 

#line default
#line hidden
#line 64 "/Views/Repository/Detail_Permission_User.cshtml"
                         // For each entry, two jQuery statements are emitted, both keyed by
                         // item.User.Id. The first adds checked-background to that user's
                         // Container div. The second sets the user's Permission element text to
                         // "true". For example, if Id is 42, the selector ends in
                         // [data-parameter-userId=\"42\"].
                         foreach (var item in Model.Item1)
                        {

#line default
#line hidden
            BeginContext(2517, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(2547, 136, true);
            // The C# literal \\\" produces the characters \" in the page. Inside the double-quoted
            // JavaScript string these become a plain ", so the attribute selector value reads
            // userId="42" in the browser.
            WriteLiteral(" $(\"#managesystem-showuser-permission div[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Container\\\"][data-parameter-userId=\\\"");
            EndContext();
            BeginContext(2685, 12, false);
#line 65 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                                                                                            Write(item.User.Id);

#line default
#line hidden
            EndContext();
            BeginContext(2698, 67, true);
            WriteLiteral("\\\"]\").addClass(\"checked-background\");\r\n                            ");
            EndContext();
            BeginContext(2767, 100, true);
            WriteLiteral(" $(\"[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Permission\\\"][data-parameter-userId=\\\"");
            EndContext();
            BeginContext(2869, 12, false);
#line 66 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                                                                               Write(item.User.Id);

#line default
#line hidden
            EndContext();
            BeginContext(2882, 21, true);
            WriteLiteral("\\\"]\").html(\"true\");\r\n");
            EndContext();
#line 67 "/Views/Repository/Detail_Permission_User.cshtml"
                        }
                    }

#line default
#line hidden
            BeginContext(2953, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 70 "/Views/Repository/Detail_Permission_User.cshtml"
                     // Group inheritance is marked separately, with the class
                     // checked-background-second. A user who also has a direct entry ends up with
                     // both classes. A user who belongs to several listed groups gets one emitted
                     // statement per group, and repeated addClass calls leave the same result.
                     if (Model.Item5 != null) 
                    { 
                        foreach (var group in Model.Item5)
                        {
                            // The group's members are fetched once per group and waited on
                            // synchronously before the loop over them starts.
                            foreach (var user in applicationGroupManager.GetUsersAsync(group.Group).Result)
                            {

#line default
#line hidden
            BeginContext(3236, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(3270, 136, true);
            WriteLiteral(" $(\"#managesystem-showuser-permission div[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Container\\\"][data-parameter-userId=\\\"");
            EndContext();
            BeginContext(3408, 7, false);
#line 75 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                                                                                            Write(user.Id);

#line default
#line hidden
            EndContext();
            BeginContext(3416, 46, true);
            WriteLiteral("\\\"]\").addClass(\"checked-background-second\");\r\n");
            EndContext();
#line 76 "/Views/Repository/Detail_Permission_User.cshtml"
                            }
                        }
                    }

#line default
#line hidden
            BeginContext(3543, 940, true);
            // After marking, the loading indicator stops and a click handler is bound to every
            // User Container div. The requested status is the opposite of the row's current
            // checked-background state, so a checked row requests false and an unchecked row
            // requests true. The user id is read from data-attribute-userId. The handler rewrites
            // the element's data-controller and data-action to Repository and
            // Detail_Permission_User_Set before handing the element to Ajax.Loading.
            WriteLiteral("\r\n                    Loading.Stop(\"#managesystem-showuser-permission\");\r\n\r\n                    $(\"div[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Container\\\"]\").click(function () {\r\n                        var _this = $(this);\r\n                        var _userId = $(_this).attr(\"data-attribute-userId\");\r\n                        var _status = !$(_this).hasClass(\"checked-background\");\r\n\r\n                        $(_this).attr(\"data-controller\", \"Repository\");\r\n                        $(_this).attr(\"data-action\", \"Detail_Permission_User_Set\");\r\n\r\n                        var information = {\r\n                            _this: $(_this),\r\n                            selector: $(_this),\r\n                            loading: $(_this).closest(\"#managesystem-showuser-permission\"),\r\n                            line: true\r\n                        };\r\n\r\n                        var data = {\r\n                            guid: \"");
            EndContext();
            BeginContext(4485, 11, false);
#line 99 "/Views/Repository/Detail_Permission_User.cshtml"
                              // Model.Item3 is written inside a quoted JavaScript string as the
                              // request's guid. It is HTML-encoded, not JavaScript-escaped.
                              Write(Model.Item3);

#line default
#line hidden
            EndContext();
            BeginContext(4497, 94, true);
            WriteLiteral("\",\r\n                            userId: _userId,\r\n                            defaultAccess: \"");
            EndContext();
            BeginContext(4593, 41, false);
#line 101 "/Views/Repository/Detail_Permission_User.cshtml"
                                       // defaultAccess carries the inverse of Model.Item4. A null
                                       // Item4 writes nothing, giving "". A true Item4 writes
                                       // False, and a false Item4 writes True, using .NET's
                                       // capitalised bool text.
                                       Write(Model.Item4 == null ? null : !Model.Item4);

#line default
#line hidden
            EndContext();
            BeginContext(4635, 922, true);
            // The after callback changes the row only once the call completes. It sets the
            // Permission text to "true" or "false" and adds or removes checked-background to match
            // the requested _status. It then reruns the list filter on the input whose data-search
            // equals dataFilter, so a filtered view stays consistent with the changed row.
            WriteLiteral("\",\r\n                            status: _status\r\n                        };\r\n\r\n                        var callBack = {\r\n                            stopLoading: false,\r\n                            before: function () {},\r\n                            after: function () {\r\n                                if (_status) {\r\n                                    $(_this).find(\"[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Permission\\\"]\").html(\"true\");\r\n\r\n                                    $(_this).addClass(\"checked-background\");\r\n                                } else {\r\n                                    $(_this).find(\"[data-parameter-type=\\\"User\\\"][data-parameter-attribute=\\\"Permission\\\"]\").html(\"false\");\r\n\r\n                                    $(_this).removeClass(\"checked-background\");\r\n                                }\r\n\r\n                                DP_Functions.UseFilter($(\"input[data-search=\\\"");
            EndContext();
            BeginContext(5559, 10, false);
#line 117 "/Views/Repository/Detail_Permission_User.cshtml"
                                                                                                Write(dataFilter);

#line default
#line hidden
            EndContext();
            BeginContext(5570, 53, true);
            WriteLiteral("\\\"]\"));\r\n\r\n                                $.notify(\"");
            EndContext();
            BeginContext(5625, 37, false);
#line 119 "/Views/Repository/Detail_Permission_User.cshtml"
                                    // The success text is localized on the server and placed
                                    // inside a JavaScript string literal for the notification.
                                    Write(SharedLocalizer["Successfully saved"]);

#line default
#line hidden
            EndContext();
            BeginContext(5663, 252, true);
            // Ajax.Loading receives the element info, the request data and the callbacks. The same
            // quoted selectors above must match what the ShowUsers partial renders.
            WriteLiteral("\", { position:\"top center\", className: \"success\" });\r\n                            }\r\n                        };\r\n\r\n                        Ajax.Loading(information, data, callBack);\r\n                    });\r\n                });\r\n            </script>\r\n");
            EndContext();
#line 127 "/Views/Repository/Detail_Permission_User.cshtml"
        }
        else
        {

#line default
#line hidden
            BeginContext(5951, 99, true);
            // Users outside both admin roles reach this branch. They get only this localized
            // notice, with no user list, filter controls or script.
            WriteLiteral("            <div class=\"information\">\r\n                <i class=\"fas fa-exclamation-triangle\"></i> ");
            EndContext();
            BeginContext(6052, 64, false);
#line 130 "/Views/Repository/Detail_Permission_User.cshtml"
                                                         Write(SharedLocalizer["You dont have permission to access this page."]);

#line default
#line hidden
            EndContext();
            BeginContext(6117, 66, true);
            WriteLiteral(" <i class=\"fas fa-exclamation-triangle\"></i>\r\n            </div>\r\n");
            EndContext();
#line 132 "/Views/Repository/Detail_Permission_User.cshtml"
        }

#line default
#line hidden
            BeginContext(6194, 12, true);
            // This closing tag matches the container div opened before the role check, so it is
            // written in both branches.
            WriteLiteral("    </div>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// This instance performs the role checks above. Despite the similar name, it is a separate
        /// property from the UserManager declared further down.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser,global::Calvovia.AspNetCore.Identity.ApplicationGroup,global::Calvovia.AspNetCore.Identity.Repository> userManager { get; private set; }
        /// <summary>
        /// This instance supplies the member list for each group in Model.Item5 when the script
        /// marks inherited access.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationGroupManager<global::Calvovia.AspNetCore.Identity.ApplicationGroup,global::Calvovia.AspNetCore.Identity.ApplicationUser,global::Calvovia.AspNetCore.Identity.Repository> applicationGroupManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// This localizer provides the filter tooltips, the success notification and the
        /// no-permission notice.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        /// <summary>
        /// This manager is a separate instance from the lowercase userManager used for the role
        /// checks. Switching those checks to this one would change which manager type answers them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// This localizer is the view-specific one and supplies the legend text about group
        /// inheritance.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The PartialAsync calls that render UserFilter and ShowUsers go through this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
