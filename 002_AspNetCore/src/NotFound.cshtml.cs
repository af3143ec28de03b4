/*
 * Renders a "not found" message whose layout and markup depend on the dynamic model's Item2 and
 * whose wording depends on Item3. Item2 equal to InfoportController.View.Page keeps the page
 * layout and wraps the text in an "information" div with spider icons. Item2 equal to
 * View.Information drops the layout and uses bug icons instead. Any other Item2 also drops the
 * layout and writes the bare text with no wrapper. In every branch a null Item3 gives a generic
 * localized sentence; otherwise Item3 is looked up through Model.Item1._localizer and followed by
 * ": " and a second localized phrase.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.AspNetCore.Mvc.Localization;
    using EaInfoportT3;
    using EaInfoportT3.Services;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Helpers.Controllers.InfoportController;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.Enumeration;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Html;
    using System.Runtime.CompilerServices;
    #line 1 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
    using System.Web;

    #line default
    #line hidden
    /// <summary>
    /// SHA1 checksums of the view source and of _ViewImports; the Razor runtime compares them to
    /// detect when either file has changed.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c7c5b2362a205c494695fe777784435363589c35", @"/Views/Shared/NotFound.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_NotFound : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Writes straight into the page's output buffer without awaiting anything, so it finishes
        /// synchronously. Model is dynamic, so each Item1, Item2, Item3 and _localizer access is
        /// bound at runtime and throws a binder exception if the model lacks that member.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 3 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
  
    // Set before any output; ViewData is shared with the layout and partials rendering in the same
    // request, so they can read this title.
    ViewData["Title"] = "404";

#line default
#line hidden
            // BeginContext takes a start offset and length within the view source plus a flag
            // saying whether the span is literal markup; EndContext closes that span.
            BeginContext(39, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 8 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
    // Page mode leaves Layout untouched, so this markup is placed inside the normal page layout.
    if (Model.Item2 == InfoportController.View.Page)
    {

#line default
#line hidden
            BeginContext(143, 90, true);
            WriteLiteral("        <div class=\"information\">\r\n            <i class=\"fad fa-spider-black-widow\"></i>\r\n");
            EndContext();
#line 12 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
              // A null Item3 means no item name is available, so a generic sentence is shown
              // instead of a named one.
              if (Model.Item3 == null)
            {

#line default
#line hidden
                BeginContext(304, 33, false);
#line 14 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                // If the view's resources have no entry for this key, the localizer returns the
                // key text itself, so the English sentence shows as a fallback.
                Write(Localizer["Page does not exists"]);

#line default
#line hidden
                EndContext();
#line 14 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                     
            }
            else
            {

#line default
#line hidden
                BeginContext(388, 16, true);
                // The sixteen spaces and the following single space only indent the HTML source;
                // the browser collapses them.
                WriteLiteral("                ");
                EndContext();
                BeginContext(406, 1, true);
                WriteLiteral(" ");
                EndContext();
                BeginContext(408, 35, false);
#line 17 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                // Item3 is used as a resource key on Item1's _localizer. An IHtmlContent result is
                // written as-is, any other value is HTML-encoded. For Item3 "Model" with no
                // translation, the whole line reads "Model: does not exists".
                Write(Model.Item1._localizer[Model.Item3]);

#line default
#line hidden
                EndContext();
                BeginContext(443, 2, true);
                WriteLiteral(": ");
                EndContext();
                BeginContext(446, 28, false);
#line 17 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                                                   // Only this second phrase comes from the view's own
                                                                   // localizer; the name before it comes from the
                                                                   // model's localizer.
                                                                   Write(Localizer["does not exists"]);

#line default
#line hidden
                EndContext();
                BeginContext(474, 2, true);
                WriteLiteral("\r\n");
                EndContext();
#line 18 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
            }

#line default
#line hidden
                BeginContext(491, 71, true);
                // The closing icon mirrors the opening one, so the message sits between two
                // identical icons.
                WriteLiteral("            <i class=\"fad fa-spider-black-widow\"></i>\r\n        </div>\r\n");
                EndContext();
#line 21 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
    }
    else
    {
        // Layout is read only after ExecuteAsync has finished, so clearing it here still makes
        // both non-Page branches return just this fragment without surrounding page chrome.
        Layout = null;
        // Information mode keeps the wrapper div but uses the bug icon instead of the spider icon.
        if (Model.Item2 == InfoportController.View.Information)
        {

#line default
#line hidden
            BeginContext(714, 83, true);
            WriteLiteral("            <div class=\"information\">\r\n                <i class=\"fad fa-bug\"></i>\r\n");
            EndContext();
#line 28 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                  // The null check works the same way as in Page mode: either the generic sentence
                  // or the named one.
                  if (Model.Item3 == null)
                {

#line default
#line hidden
                    BeginContext(880, 33, false);
#line 30 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                    Write(Localizer["Page does not exists"]);

#line default
#line hidden
                    EndContext();
#line 30 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                         
                }
                else
                {

#line default
#line hidden
                    BeginContext(976, 20, true);
                    // Twenty spaces of indentation here instead of sixteen, matching the deeper
                    // nesting in the view; browsers ignore the difference.
                    WriteLiteral("                    ");
                    EndContext();
                    BeginContext(998, 1, true);
                    WriteLiteral(" ");
                    EndContext();
                    BeginContext(1000, 35, false);
#line 33 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                    // Same lookup as in Page mode: Item3 is the key and Item1's _localizer
                    // supplies the text.
                    Write(Model.Item1._localizer[Model.Item3]);

#line default
#line hidden
                    EndContext();
                    BeginContext(1035, 2, true);
                    WriteLiteral(": ");
                    EndContext();
                    BeginContext(1038, 28, false);
#line 33 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                                                       Write(Localizer["does not exists"]);

#line default
#line hidden
                    EndContext();
                    BeginContext(1066, 2, true);
                    WriteLiteral("\r\n");
                    EndContext();
#line 34 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                }

#line default
#line hidden
                BeginContext(1087, 64, true);
                // Closes the div opened by the Information branch; the third branch never opens
                // one.
                WriteLiteral("                <i class=\"fad fa-bug\"></i>\r\n            </div>\r\n");
                EndContext();
#line 37 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
        }
        else
        {

#line default
#line hidden
#line 42 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                        // Reached for every Item2 that is neither Page nor
                                        // Information. Only the message text is written, with no
                                        // wrapper div and no icons.
                                        if (Model.Item3 == null)
                {

#line default
#line hidden
                BeginContext(1258, 33, false);
#line 44 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                // With a null Item3, the localized sentence alone is the whole response body,
                // because Layout was cleared above.
                Write(Localizer["Page does not exists"]);

#line default
#line hidden
                EndContext();
#line 44 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                     
            }
            else
            {

#line default
#line hidden
                BeginContext(1342, 16, true);
                WriteLiteral("                ");
                EndContext();
                BeginContext(1360, 1, true);
                WriteLiteral(" ");
                EndContext();
                BeginContext(1362, 35, false);
#line 47 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                // The named form again: the name from Item1's _localizer, then ": ", then "does
                // not exists", then a line break.
                Write(Model.Item1._localizer[Model.Item3]);

#line default
#line hidden
                EndContext();
                BeginContext(1397, 2, true);
                WriteLiteral(": ");
                EndContext();
                BeginContext(1400, 28, false);
#line 47 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
                                                                   Write(Localizer["does not exists"]);

#line default
#line hidden
                EndContext();
                BeginContext(1428, 2, true);
                WriteLiteral("\r\n");
                EndContext();
#line 48 "C:\DEV2018\eaip-t3\EaInfoportT3\Views\Shared\NotFound.cshtml"
            }
        }
    }

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Every RazorInject property is filled by the view activator from the request's service
        /// container before ExecuteAsync runs. The private setters keep the page itself from
        /// replacing them.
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
        /// <summary>
        /// Identity services for ApplicationUser; the sign-in manager and the user manager are
        /// resolved separately.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
        /// <summary>
        /// The view-scoped localizer that ExecuteAsync uses for "Page does not exists" and "does
        /// not exists". Its resource lookup is tied to this view's path.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Licence PortalLicence { get; private set; }
        /// <summary>
        /// Supplies model expressions for tag helpers bound to model properties.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed over dynamic to match the page's model type, RazorPage&lt;dynamic&gt;.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
