/*
 * Renders a repository's group permission panel as an HTML fragment with no layout page. The panel
 * is shown only to users in the AdminPortal or AdminRepository role; everyone else sees a
 * localized no-permission notice. For admins it emits filter controls, the group filter and group
 * list partials, and an inline script. The script marks groups that already have access, then lets
 * a click on a group row toggle its access through an AJAX call carrying the model's guid and
 * default-access values. Of the injected properties, ExecuteAsync reads only userManager,
 * SharedLocalizer and Html; the dynamic Model is read as Item1 to Item4.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Permission_Group), @"mvc.1.0.view", @"/Views/Repository/Detail_Permission_Group.cshtml")]

namespace AspNetCore
{
    #line hidden
    using global::System.Collections.Generic;
    using global::Microsoft.AspNetCore.Mvc.Rendering;

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c2cf88879876c137a19931497be10b87938880ad", @"/Views/Repository/Detail_Permission_Group.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Permission_Group : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom, so the output order is the markup order. The markup,
        /// including the script, is emitted only after both partials have finished rendering.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(91, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(206, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "/Views/Repository/Detail_Permission_Group.cshtml"
  
    // A null Layout renders this page on its own, without a surrounding layout page.
    Layout = null;

#line default
#line hidden
            BeginContext(235, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            // This single key ties the filter icon, the filter cleaner, both partials and the
            // script's search input together. Every place that needs it writes this variable, so
            // changing the value here keeps them matched.
            string dataFilter = "ShowPermissionGroups";
            BeginContext(292, 42, true);
            WriteLiteral("    <div class=\"managesystem-container\">\r\n");
            EndContext();
            // Each role check resolves the current user and blocks on the result. Passing either
            // check selects the admin branch; failing both selects the notice in the else branch.
            if (userManager.IsInRoleAsync(userManager.GetUserAsync(User).Result, "AdminPortal").Result || userManager.IsInRoleAsync(userManager.GetUserAsync(User).Result, "AdminRepository").Result)
            {
                BeginContext(587, 112, true);
                WriteLiteral("            <div class=\"button-line\">\r\n                <span class=\"system-filter-icon hover-event\" data-title=\"");
                EndContext();
                BeginContext(701, 25, false);
                Write(SharedLocalizer["Filter"]);
                EndContext();
                BeginContext(727, 15, true);
                WriteLiteral("\" data-filter=\"");
                EndContext();
                BeginContext(744, 10, false);
                // The filter icon and the cleaner icon below carry the same key, in data-filter
                // and data-filter-cleaner respectively.
                Write(dataFilter);
                EndContext();
                BeginContext(755, 154, true);
                WriteLiteral("\">\r\n                    <i class=\"fa fa-filter\"></i>\r\n                </span>\r\n\r\n                <span class=\"system-filter-icon hover-event\" data-title=\"");
                EndContext();
                BeginContext(911, 32, false);
                Write(SharedLocalizer["Remove filter"]);
                EndContext();
                BeginContext(944, 23, true);
                WriteLiteral("\" data-filter-cleaner=\"");
                EndContext();
                BeginContext(969, 10, false);
                Write(dataFilter);
                EndContext();
                BeginContext(980, 99, true);
                WriteLiteral("\">\r\n                    <i class=\"fa fa-eraser\"></i>\r\n                </span>\r\n            </div>\r\n");
                EndContext();
                // The dictionary is passed to the partial as its model. It holds only the filter
                // key.
                var parameters = new Dictionary<string, object>();
                parameters.Add("DataFilter", dataFilter);
                BeginContext(1236, 84, false);
                // Renders the group filter controls right after the icon bar and before the group
                // list container.
                Write(await Html.PartialAsync("/Views/ManageSystem/Shared/GroupFilter.cshtml", parameters));
                EndContext();
                BeginContext(1324, 118, true);
                // Every selector in the inline script below starts from this id, as does the
                // loading overlay.
                WriteLiteral("            <div id=\"managesystem-showgroup-permission\" data-controller=\"ManageSystem\" data-action=\"ShowGroupsAjax\">\r\n");
                EndContext();
                // A fresh dictionary is created so the group list partial gets exactly two
                // entries: the groups from Model.Item2 and the filter key.
                parameters = new Dictionary<string, object>();
                parameters.Add("Groups", Model.Item2);
                parameters.Add("DataFilter", dataFilter);
                BeginContext(1674, 83, false);
                Write(await Html.PartialAsync("/Views/ManageSystem/Shared/ShowGroups.cshtml", parameters));
                EndContext();
                BeginContext(1778, 20, true);
                WriteLiteral("            </div>\r\n");
                EndContext();
                BeginContext(1800, 276, true);
                // When the document is ready, the script starts a loading line on the container.
                // It then strips the ui-click-event class from the divs in the container before
                // attaching this page's own click handler further down.
                WriteLiteral("            <script>\r\n                $(document).ready(function () {\r\n                    Loading.Start(\"#managesystem-showgroup-permission\", { line: true });\r\n\r\n                    $(\"#managesystem-showgroup-permission div.ui-click-event\").removeClass(\"ui-click-event\");\r\n\r\n");
                EndContext();
                // A null Item1 skips this block, so no group starts out checked; an empty
                // collection has the same result.
                if (Model.Item1 != null)
                {
                    // Each access entry emits two jQuery statements keyed by its group's Id. For
                    // example, an entry for group 7 adds checked-background to the container div
                    // whose data-parameter-groupId is 7 and sets that group's Permission element
                    // text to true.
                    foreach (EaInfoportT3.Models.Infoport.PackageAccess_Group access in Model.Item1)
                    {
                        BeginContext(2232, 28, true);
                        WriteLiteral("                            ");
                        EndContext();
                        BeginContext(2262, 139, true);
                        WriteLiteral(" $(\"#managesystem-showgroup-permission div[data-parameter-type=\\\"Group\\\"][data-parameter-attribute=\\\"Container\\\"][data-parameter-groupId=\\\"");
                        EndContext();
                        BeginContext(2403, 14, false);
                        Write(access.Group.Id);
                        EndContext();
                        BeginContext(2418, 67, true);
                        WriteLiteral("\\\"]\").addClass(\"checked-background\");\r\n                            ");
                        EndContext();
                        BeginContext(2487, 102, true);
                        // This selector is not limited to the container, so any matching
                        // Permission element on the page is updated.
                        WriteLiteral(" $(\"[data-parameter-type=\\\"Group\\\"][data-parameter-attribute=\\\"Permission\\\"][data-parameter-groupId=\\\"");
                        EndContext();
                        BeginContext(2591, 14, false);
                        Write(access.Group.Id);
                        EndContext();
                        BeginContext(2606, 21, true);
                        WriteLiteral("\\\"]\").html(\"true\");\r\n");
                        EndContext();
                    }
                }
                BeginContext(2677, 946, true);
                // Stops the loading line once the preselection is done. The click handler computes
                // the new status as the opposite of the row's current checked-background state. It
                // then sets data-controller and data-action on the clicked row, which is passed to
                // the AJAX helper as both _this and selector; the loading target is the enclosing
                // container.
                WriteLiteral("\r\n                    Loading.Stop(\"#managesystem-showgroup-permission\");\r\n\r\n                    $(\"div[data-parameter-type=\\\"Group\\\"][data-parameter-attribute=\\\"Container\\\"]\").click(function () {\r\n                        var _this = $(this);\r\n                        var _groupId = $(_this).attr(\"data-attribute-groupId\");\r\n                        var _status = !$(_this).hasClass(\"checked-background\");\r\n\r\n                        $(_this).attr(\"data-controller\", \"Repository\");\r\n                        $(_this).attr(\"data-action\", \"Detail_Permission_Group_Set\");\r\n\r\n                        var information = {\r\n                            _this: $(_this),\r\n                            selector: $(_this),\r\n                            loading: $(_this).closest(\"#managesystem-showgroup-permission\"),\r\n                            line: true\r\n                        };\r\n\r\n                        var data = {\r\n                            guid: \"");
                EndContext();
                BeginContext(3625, 11, false);
                // Item3 is written between quotes, so the server receives guid as a string.
                Write(Model.Item3);
                EndContext();
                BeginContext(3637, 96, true);
                WriteLiteral("\",\r\n                            groupId: _groupId,\r\n                            defaultAccess: \"");
                EndContext();
                BeginContext(3735, 41, false);
                // Item4 is negated before it is written. A true model value is sent as False,
                // false is sent as True, and null writes nothing, leaving an empty string between
                // the quotes.
                Write(Model.Item4 == null ? null : !Model.Item4);
                EndContext();
                BeginContext(3777, 924, true);
                // The after callback mirrors the saved status onto the row. It sets the Permission
                // text to true or false and adds or removes checked-background, so the next click
                // toggles the value back.
                WriteLiteral("\",\r\n                            status: _status\r\n                        };\r\n\r\n                        var callBack = {\r\n                            stopLoading: false,\r\n                            before: function () {},\r\n                            after: function () {\r\n                                if (_status) {\r\n                                    $(_this).find(\"[data-parameter-type=\\\"Group\\\"][data-parameter-attribute=\\\"Permission\\\"]\").html(\"true\");\r\n\r\n                                    $(_this).addClass(\"checked-background\");\r\n                                } else {\r\n                                    $(_this).find(\"[data-parameter-type=\\\"Group\\\"][data-parameter-attribute=\\\"Permission\\\"]\").html(\"false\");\r\n\r\n                                    $(_this).removeClass(\"checked-background\");\r\n                                }\r\n\r\n                                DP_Functions.UseFilter($(\"input[data-search=\\\"");
                EndContext();
                BeginContext(4703, 10, false);
                // Re-runs the list filter through the search input tagged with the same key, so
                // the updated row is matched against the current filter.
                Write(dataFilter);
                EndContext();
                BeginContext(4714, 53, true);
                WriteLiteral("\\\"]\"));\r\n\r\n                                $.notify(\"");
                EndContext();
                BeginContext(4769, 37, false);
                // The success message is localized on the server and placed inside the script as a
                // string literal.
                Write(SharedLocalizer["Successfully saved"]);
                EndContext();
                BeginContext(4807, 252, true);
                // The information, data and callBack objects are handed to the AJAX helper in that
                // order. Its stopLoading flag is false.
                WriteLiteral("\", { position:\"top center\", className: \"success\" });\r\n                            }\r\n                        };\r\n\r\n                        Ajax.Loading(information, data, callBack);\r\n                    });\r\n                });\r\n            </script>\r\n");
                EndContext();
            }
            else
            {
                BeginContext(5095, 99, true);
                // Non-admin users get only this warning, with a localized message between two
                // warning icons.
                WriteLiteral("            <div class=\"information\">\r\n                <i class=\"fas fa-exclamation-triangle\"></i> ");
                EndContext();
                BeginContext(5196, 64, false);
                Write(SharedLocalizer["You dont have permission to access this page."]);
                EndContext();
                BeginContext(5261, 66, true);
                WriteLiteral(" <i class=\"fas fa-exclamation-triangle\"></i>\r\n            </div>\r\n");
                EndContext();
            }
            BeginContext(5338, 12, true);
            // This closing tag ends the outer container in both branches.
            WriteLiteral("    </div>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Lowercase userManager is the manager used for the role checks. It is a separate property
        /// from UserManager further down, which ExecuteAsync never reads.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager<Calvovia.AspNetCore.Identity.ApplicationUser, Calvovia.AspNetCore.Identity.ApplicationGroup, Calvovia.AspNetCore.Identity.Repository> userManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// SharedLocalizer supplies all visible text on this page: tooltips, the success message
        /// and the no-permission notice.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html provides PartialAsync, which renders both partials with the dictionaries passed as
        /// their models.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
