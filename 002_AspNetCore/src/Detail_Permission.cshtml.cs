/*
 * Renders the permission panel for one item. It has three radio buttons for the default package
 * access (none, allowed, denied), a message that explains the current choice, and two jQuery UI
 * tabs that load the user and group lists on demand. The dynamic model gives the item's guid as
 * Item1 and the current access record as Item2, where null means the item has no setting of its
 * own. Two server-side branches on Item2 choose which radio starts checked, which message shows
 * and whether the tabs are visible. The page script then handles clicks: it updates the message
 * and the tabs, passes the guid and the new value to Ajax.Loading, and reloads the active tab once
 * the call completes.
 */
#pragma checksum "/Views/Repository/Detail_Permission.cshtml" "{95136c92-b9c0-489d-ba6d-45e6b3b1016b}" "47b5ae65e229f741a44af1d6d16c4c2d9983b8d0"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Permission), @"mvc.1.0.view", @"/Views/Repository/Detail_Permission.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.AspNetCore.Identity;
    using X.PagedList;
    #line hidden
    using Calvovia.AspNetCore.Enumeration;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Services;
    using Microsoft.AspNetCore.Mvc.Localization;

    /// <summary>
    /// The page's model is dynamic, so Model.Item1 and Model.Item2 are bound at run time. A model
    /// that lacks either member fails only when ExecuteAsync reaches the first use, not when the
    /// view is chosen.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"47b5ae65e229f741a44af1d6d16c4c2d9983b8d0", @"/Views/Repository/Detail_Permission.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Permission : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole panel in one pass, in document order, and awaits nothing. Markup,
        /// localized text and script come out interleaved, so the order of the writes below is the
        /// order of the output.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // With Layout cleared, only this panel is written to the response and no shared layout
            // wraps it.
            Layout = null;
            BeginContext(27, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(33, 101, true);
            // Every label and message text comes from Localizer. A key with no translation is
            // written as the key itself, so the English phrases double as fallback text.
            WriteLiteral("    <div class=\"repository-dialog-container\">\r\n        <div>\r\n            <label for=\"radio-pp-none\">");
            EndContext();
            BeginContext(136, 16, false);
#line 5 "/Views/Repository/Detail_Permission.cshtml"
                                   Write(Localizer["All"]);

#line default
#line hidden
            EndContext();
            BeginContext(153, 211, true);
            // The empty value is the none option. Its radio carries the Detail_Permission_Reset
            // action, while the true and false radios carry Detail_Permission_Set, so the element
            // itself tells a reset from a set.
            WriteLiteral("</label>\r\n            <input type=\"radio\" name=\"PackageAccess_Default\" id=\"radio-pp-none\" value=\"\" data-controller=\"Repository\" data-action=\"Detail_Permission_Reset\" />\r\n\r\n            <label for=\"radio-pp-true\">");
            EndContext();
            BeginContext(366, 35, false);
#line 8 "/Views/Repository/Detail_Permission.cshtml"
                                    Write(Localizer["Default access allowed"]);

#line default
#line hidden
            EndContext();
            BeginContext(402, 214, true);
            WriteLiteral("</label>\r\n            <input type=\"radio\" name=\"PackageAccess_Default\" id=\"radio-pp-true\" value=\"true\" data-controller=\"Repository\" data-action=\"Detail_Permission_Set\" />\r\n\r\n            <label for=\"radio-pp-false\">");
            EndContext();
            BeginContext(618, 34, false);
#line 11 "/Views/Repository/Detail_Permission.cshtml"
                                     Write(Localizer["Default access denied"]);

#line default
#line hidden
            EndContext();
            BeginContext(653, 362, true);
            // Three message spans follow, keyed by data-default-access set to "", "true" and
            // "false", matching the radio values. The script shows one span by putting the
            // selected value into an attribute selector, so any new option needs a span with the
            // same value.
            WriteLiteral("</label>\r\n            <input type=\"radio\" name=\"PackageAccess_Default\" id=\"radio-pp-false\" value=\"false\" data-controller=\"Repository\" data-action=\"Detail_Permission_Set\" />\r\n\r\n            <div id=\"permission-message\" class=\"padding\">\r\n                <i class=\"fa fa-exclamation-triangle\"></i>\r\n                <span data-default-access=\"\">\r\n                    ");
            EndContext();
            BeginContext(1017, 63, false);
#line 16 "/Views/Repository/Detail_Permission.cshtml"
               Write(Localizer["Permissions are inherited from the parent artifact"]);

#line default
#line hidden
            EndContext();
            BeginContext(1081, 98, true);
            WriteLiteral("\r\n                </span>\r\n                <span data-default-access=\"true\">\r\n                    ");
            EndContext();
            BeginContext(1181, 87, false);
#line 19 "/Views/Repository/Detail_Permission.cshtml"
               Write(Localizer["Access is enabled by default. Selected users / groups have access disabled"]);

#line default
#line hidden
            EndContext();
            BeginContext(1269, 99, true);
            WriteLiteral("\r\n                </span>\r\n                <span data-default-access=\"false\">\r\n                    ");
            EndContext();
            BeginContext(1370, 87, false);
#line 22 "/Views/Repository/Detail_Permission.cshtml"
               Write(Localizer["Access is disabled by default. Selected users / groups have access enabled"]);

#line default
#line hidden
            EndContext();
            BeginContext(1458, 163, true);
            WriteLiteral("\r\n                </span>\r\n            </div>\r\n        </div>\r\n\r\n        <div id=\"permission-tabs\">\r\n            <ul>\r\n                <li>\r\n                    <a");
            EndContext();
            // The href is assembled from a fixed path plus the guid. Because it is not a fragment
            // link, jQuery UI tabs loads the response remotely into a panel when the tab is
            // activated.
            BeginWriteAttribute("href", " href=\"", 1621, "\"", 1683, 2);
            WriteAttributeValue("", 1628, "./Repository/Detail_Permission_User?guid=", 1628, 41, true);
#line 29 "/Views/Repository/Detail_Permission.cshtml"
// The same Model.Item1 guid feeds both tab links and the request data further down, so all three
// refer to one item.
WriteAttributeValue("", 1669, Model.Item1, 1669, 14, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1684, 27, true);
            WriteLiteral(">\r\n                        ");
            EndContext();
            BeginContext(1713, 18, false);
#line 30 "/Views/Repository/Detail_Permission.cshtml"
                   Write(Localizer["Users"]);

#line default
#line hidden
            EndContext();
            BeginContext(1732, 95, true);
            WriteLiteral("\r\n                    </a>\r\n                </li>\r\n                <li>\r\n                    <a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 1827, "\"", 1890, 2);
            WriteAttributeValue("", 1834, "./Repository/Detail_Permission_Group?guid=", 1834, 42, true);
#line 33 "/Views/Repository/Detail_Permission.cshtml"
WriteAttributeValue("", 1876, Model.Item1, 1876, 14, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1891, 27, true);
            WriteLiteral(">\r\n                        ");
            EndContext();
            BeginContext(1920, 19, false);
#line 34 "/Views/Repository/Detail_Permission.cshtml"
                   Write(Localizer["Groups"]);

#line default
#line hidden
            EndContext();
            BeginContext(1940, 149, true);
            // The tabs-1 div is an empty panel. beforeLoad empties every direct child div of
            // permission-tabs before each load, so old list content never stays under a new one.
            WriteLiteral("\r\n                    </a>\r\n                </li>\r\n            </ul>\r\n            <div id=\"tabs-1\">\r\n            </div>\r\n        </div>\r\n    </div>\r\n");
            EndContext();
            BeginContext(2091, 55, true);
            WriteLiteral("    <script>\r\n        $(document).ready(function () {\r\n");
            EndContext();
#line 44 "/Views/Repository/Detail_Permission.cshtml"
             // This chain and the one further down test Model.Item2 the same way and must stay in
             // step. Null checks the none radio, a true Access checks the allowed radio, and
             // anything else checks the denied radio.
             if (Model.Item2 == null)
            {

#line default
#line hidden
                BeginContext(2186, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(2204, 50, true);
                // The starting radio is checked by script rather than by a checked attribute in
                // the markup, so it takes effect only when the document-ready handler runs.
                WriteLiteral(" $(\"#radio-pp-none\").attr(\"checked\", \"checked\");\r\n");
                EndContext();
#line 46 "/Views/Repository/Detail_Permission.cshtml"
            }
            else if (Model.Item2?.Access)
            {

#line default
#line hidden
                BeginContext(2301, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(2319, 50, true);
                WriteLiteral(" $(\"#radio-pp-true\").attr(\"checked\", \"checked\");\r\n");
                EndContext();
#line 48 "/Views/Repository/Detail_Permission.cshtml"
            }
            else
            {

#line default
#line hidden
                BeginContext(2391, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(2409, 51, true);
                WriteLiteral(" $(\"#radio-pp-false\").attr(\"checked\", \"checked\");\r\n");
                EndContext();
#line 50 "/Views/Repository/Detail_Permission.cshtml"
            }

#line default
#line hidden
            BeginContext(2475, 491, true);
            // checkedPackageDefault reads whichever radio the branch above checked, so it must
            // come after that branch. The click handler compares against it to ignore clicks on
            // the option already selected.
            WriteLiteral("\r\n            var checkedPackageDefault = $(\"input[name=\\\"PackageAccess_Default\\\"]:checked\").val();\r\n\r\n            DP_Functions.SetCheckbox();\r\n\r\n            $(\"#permission-tabs\").tabs({\r\n                collapsible: true,\r\n                beforeLoad: function (event, ui) {\r\n                    $(\"#permission-tabs > div\").empty();\r\n                    Loading.Start(\"#permission-tabs\", { line: true });\r\n\r\n                    ui.jqXHR.fail(function () {\r\n                        $.notify(\"");
            EndContext();
            BeginContext(2968, 31, false);
#line 65 "/Views/Repository/Detail_Permission.cshtml"
                            // The shared localizer supplies the generic error text. It is shown
                            // whenever the tab's content request fails.
                            Write(SharedLocalizer["System error"]);

#line default
#line hidden
            EndContext();
            BeginContext(3000, 454, true);
            // always() stops the indicator on both success and failure, and load stops it again
            // after content is inserted. Every message span is then hidden, so the branch below
            // can reveal exactly one.
            WriteLiteral("\", { position:\"top center\", className: \"error\" });\r\n                    });\r\n\r\n                    ui.jqXHR.always(function () {\r\n                        Loading.Stop(\"#permission-tabs\");\r\n                    });\r\n                },\r\n                load: function () {\r\n                    Loading.Stop(\"#permission-tabs\");\r\n                }\r\n            });\r\n\r\n            $(\"#permission-message span[data-default-access]\").css(\"display\", \"none\");\r\n\r\n");
            EndContext();
#line 78 "/Views/Repository/Detail_Permission.cshtml"
             // With no own setting the tabs are hidden and only the inheritance message shows.
             // With Access set, the tabs stay visible next to the matching message.
             if (Model.Item2 == null)
            {

#line default
#line hidden
                BeginContext(3494, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(3512, 64, true);
                WriteLiteral(" $(\"#permission-tabs\").css(\"display\", \"none\");\r\n                ");
                EndContext();
                BeginContext(3578, 84, true);
                WriteLiteral(" $(\"#permission-message span[data-default-access=\\\"\\\"]\").css(\"display\", \"inline\");\r\n");
                EndContext();
#line 81 "/Views/Repository/Detail_Permission.cshtml"
            }
            else if (Model.Item2?.Access)
            {

#line default
#line hidden
                BeginContext(3709, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(3727, 88, true);
                WriteLiteral(" $(\"#permission-message span[data-default-access=\\\"true\\\"]\").css(\"display\", \"inline\");\r\n");
                EndContext();
#line 83 "/Views/Repository/Detail_Permission.cshtml"
            }
            else
            {

#line default
#line hidden
                BeginContext(3837, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(3855, 89, true);
                WriteLiteral(" $(\"#permission-message span[data-default-access=\\\"false\\\"]\").css(\"display\", \"inline\");\r\n");
                EndContext();
#line 85 "/Views/Repository/Detail_Permission.cshtml"
            }

#line default
#line hidden
            BeginContext(3959, 1381, true);
            // unbind() removes handlers already bound to inputs of this name, so each click runs
            // this handler once even if the script runs again. Example: with "true" checked,
            // clicking "false" stores "false", hides all spans, shows the tabs and the "false"
            // span, re-checks that radio and refreshes the widgets; clicking "false" again returns
            // at once without a request.
            WriteLiteral(@"
            $(""input[name=\""PackageAccess_Default\""]"").unbind().click(function () {
                var _value = $(this).val();

                if (_value === checkedPackageDefault)
                    return;

                checkedPackageDefault = _value;

                $(""#permission-message span[data-default-access]"").css(""display"", ""none"");

                if (_value === """") {
                    $(""#permission-tabs"").css(""display"", ""none"");
                    $(""#permission-tabs > div"").empty();

                    $(""permission-message span[data-default-access=\""\""]"").css(""display"", ""block"");
                } else {
                    $(""#permission-tabs"").css(""display"", ""block"");
                }

                $(""#permission-message span[data-default-access=\"""" + _value + ""\""]"").css(""display"", ""inline"");

                $(""input[name=\""PackageAccess_Default\""][value=\"""" + _value + ""\""]"").prop(""checked"", true);
                $(""input[name=\""PackageAccess_Default\");
            // The clicked radio, which holds the data-controller and data-action attributes, is
            // passed as both _this and selector. Its closest #tabs ancestor is passed as the
            // loading target.
            WriteLiteral(@"""]"").checkboxradio(""refresh"")

                var _this = $(this);

                var information = {
                    _this: $(_this),
                    selector: $(_this),
                    loading: $(_this).closest(""#tabs""),
                    line: true
                };

                var data = {
                    guid: """);
            EndContext();
            BeginContext(5342, 11, false);
#line 119 "/Views/Repository/Detail_Permission.cshtml"
                      // The guid is written into a string literal, so the request data carries it
                      // as text.
                      Write(Model.Item1);

#line default
#line hidden
            EndContext();
            BeginContext(5354, 437, true);
            // The after callback reads the active tab's index and reloads that tab, so the user or
            // group list matches the new default. It then shows the localized success notice.
            WriteLiteral(@""",
                    defaultAccess: _value
                };

                var callBack = {
                    stopLoading: false,
                    before: function () { },
                    after: function () {
                        var current_index = $(""#permission-tabs"").tabs(""option"", ""active"");
                        $(""#permission-tabs"").tabs(""load"", current_index);

                        $.notify(""");
            EndContext();
            BeginContext(5793, 37, false);
#line 131 "/Views/Repository/Detail_Permission.cshtml"
                            Write(SharedLocalizer["Successfully saved"]);

#line default
#line hidden
            EndContext();
            BeginContext(5831, 257, true);
            // The radio, message and tab visibility change before Ajax.Loading is called. Only the
            // tab reload and the success notice wait for the after callback.
            WriteLiteral("\", { position:\"top center\", className: \"success\" });\r\n                    }\r\n                };\r\n\r\n                console.log(checkedPackageDefault);\r\n                Ajax.Loading(information, data, callBack);\r\n            });\r\n        });\r\n    </script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are filled from dependency injection before
        /// ExecuteAsync runs. Of these, the body above reads Localizer and SharedLocalizer.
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
        public SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Localizer looks keys up in this view's own resources, while SharedLocalizer reads
        /// SharedResource for the error and saved notices.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url, Component, Json and Html are the standard view helpers. They are set from the
        /// request's services in the same way.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
