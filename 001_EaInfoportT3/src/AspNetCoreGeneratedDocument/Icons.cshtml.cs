/*
 * Renders the action menu for a repository or publication detail page, plus the jQuery script that
 * wires up its icons. ExecuteAsync reads the request query and the dynamic Model dictionary to
 * derive a few flags, then writes list items only for the actions those flags allow, and the
 * script binds to whichever ids exist. Most copy actions fetch a value from a server action
 * through Ajax.Loading, put it in the shared #copy-input field and open the single
 * #dialog-confirm-path dialog. When the page is a dialog, or is in key mode for a non-diagram
 * node, nothing is written.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Repository_Shared_Icons), @"mvc.1.0.view", @"/Views/Repository/Shared/Icons.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Diagnostics;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Localization;
    using Microsoft.AspNetCore.Mvc.ApplicationParts;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Routing;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Routing;
    using Microsoft.AspNetCore.Session;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Hosting;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Logging;
    using System;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    
    
    using Microsoft.AspNetCore;
    
    using Microsoft.AspNetCore.Mvc;
    
    using System.Text.Json;
    
    #line hidden
    using System.ComponentModel.DataAnnotations;
    
    #nullable restore
    // Pairs the view path with Sha256 hashes of its source and of the shared imports file, so the
    // Razor hosting layer can match this class to those files.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"15fd34deeba82fde4719e9d536f897296c47b21a10a24cb2caeb6cbca9520e57", @"/Views/Repository/Shared/Icons.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Repository/Shared/Icons.cshtml")]
    #nullable disable
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed partial class Views_Repository_Shared_Icons : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<
#nullable restore
dynamic
#nullable disable
    >
    {
        /// <summary>
        /// Writes the whole fragment in one pass: flags first, then markup, then the script.
        /// Localized texts and model values are spliced between fixed chunks. WriteLiteral emits
        /// fixed text unchanged, while Write HTML-encodes plain values such as the node Guid, and
        /// writes localized strings as HTML content.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");

    WriteLiteral("\r\n");

#nullable restore
#line (2,1)-(2,37) 4 "Views/Repository/Shared/Icons.cshtml"


    // isCloudMapp marks key mode, meaning the query string carries a key parameter. For example,
    // ?guid=x&key=y gives true and ?guid=x gives false. It starts false, so if both lookups below
    // throw, the page renders in normal mode.
    bool isCloudMapp = false;
    try
    {
        // The first attempt checks the key set of the query. Any exception drops into the catch,
        // which retries the same test through ContainsKey.
        isCloudMapp = Url.ActionContext.HttpContext.Request.Query.Keys.Contains("key");

    }
    catch (Exception)
    {

        // Second attempt. An exception here is swallowed and the flag keeps its starting value,
        // false.
        try
        {
            isCloudMapp = Url.ActionContext.HttpContext.Request.Query.ContainsKey("key");
        }
        catch (Exception)
        {
                
        }
    }

#line default
#line hidden
#nullable disable

#nullable restore
#line (26,1)-(28,42) 4 "Views/Repository/Shared/Icons.cshtml"
// The controller name held in the model decides which menus apply. For any other controller both
// flags are false, which hides every Repository or Publication entry but still writes the dialog,
// the empty menu frame and the script.
bool isPublication = Model["Controller"] == "Publication";
bool isRepository = Model["Controller"] == "Repository";
// plusFeatures gates everything below. Because && binds tighter than ||, it reads: no dialog
// parameter, and either not key mode or the node is a diagram. Examples: ?key=k on a
// RepoTreeNodeDiagram gives true, ?key=k on a RepoTreeNodeElement gives false, and ?dialog=1 gives
// false for any node. The node type is tested by its runtime class name, so renaming that class
// changes the outcome.
var plusFeatures = !Url.ActionContext.HttpContext.Request.Query.ContainsKey("dialog") && (Model["Node"].GetType().Name == "RepoTreeNodeDiagram" && isCloudMapp || !isCloudMapp);

#line default
#line hidden
#nullable disable

            // When plusFeatures is false, none of the markup or script below is written and this
            // part of the page stays empty.
            if (
#nullable restore
#line 29 "Views/Repository/Shared/Icons.cshtml"
        plusFeatures

#line default
#line hidden
#nullable disable
            )
            {
                // Hidden dialog shared by every copy action. Each handler fills #copy-input and
                // opens the dialog through Modal.Open, and the Copy button reads that same input.
                // There is only one such dialog, so each handler closes any open instance before
                // reopening it with its own title.
                WriteLiteral(@"        <div id=""dialog-confirm-path"" class=""display-none"">
            <div class=""mb-3 ip-field"">
                <input id=""copy-input"" class=""form-control"" type=""text"">
            </div>

            <div class=""mb-3 ip-field"">
                <button class=""ui-button float-end ui-close-dialog"">
                    <i class=""fas fa-window-close""></i> ");
#nullable restore
#line 38 "Views/Repository/Shared/Icons.cshtml"
                                                  // Shared strings come from SharedLocalizer and
                                                  // view-specific ones from Localizer. The lookup key
                                                  // is the English text, which is shown as is when no
                                                  // translation exists.
                                                  Write(SharedLocalizer["Cancel"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </button>

                <button id=""dialog-confirm-path-copy"" class=""ui-button float-end"">
                    <i class=""fas fa-copy""></i> ");
#nullable restore
#line 42 "Views/Repository/Shared/Icons.cshtml"
                                              Write(SharedLocalizer["Copy"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                </button>
            </div>
        </div>
");
                // Empty span carrying the tooltip classes; the script in this fragment never
                // writes to it.
                WriteLiteral("        <span id=\"repository-icon-tooltip\" class=\"ui-tooltip ui-corner-all ui-widget-shadow ui-widget ui-widget-content\"></span>\r\n");
                // Root of the menu: clicking #repository-icon-hide-unhide slides every
                // ul.file_menu open or closed. A click on an inner item first sets iconNotClick to
                // false, and the click then bubbles to the outer item, which skips its toggle and
                // resets the flag to true. Without that ordering, every item click would also
                // collapse the menu.
                WriteLiteral(@"        <div>
            <ul>
                <li id=""repository-icon-hide-unhide"">
                    <i class=""fas fa-level-down-alt""></i>
                    <ul class=""file_menu"">
");
#nullable restore
#line 53 "Views/Repository/Shared/Icons.cshtml"
                        // Full screen is offered only on Repository or Publication pages outside
                        // key mode.
                        if ((isPublication || isRepository) && !isCloudMapp)
                        {
                            

#line default
#line hidden
#nullable disable
                // The data-title attribute holds the label, and ids such as
                // repository-icon-fullscreen are what the script binds to. Changing an id here
                // means changing the matching selector in the script.
                WriteLiteral("                            <li>\r\n                                <i data-title=\"");
#nullable restore
#line 55 "Views/Repository/Shared/Icons.cshtml"
                                          Write(Localizer["Full screen"]);

#line default
#line hidden
#nullable disable
                // The click toggles on Variable.Repository.FullScreen. When the flag is false, the
                // handler shows the tree, dragbar, nav and footer, restores the detail width from
                // the stored dragbar percentage and sets the flag true. Otherwise it hides them,
                // stretches the detail to full height and 100% width, and sets the flag false.
                // Each branch also saves tree visibility through Preference.Set.
                WriteLiteral("\" id=\"repository-icon-fullscreen\" class=\"fas fa-desktop\"></i>\r\n                            </li>\r\n");
#nullable restore
#line 57 "Views/Repository/Shared/Icons.cshtml"
                        }

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 59 "Views/Repository/Shared/Icons.cshtml"
                        
                            // Repository block with address copying and access links, written only
                            // for Repository pages outside key mode.
                            if (isRepository && !isCloudMapp)
                            {
                                // Find in repository browser appears only when ViewId is 0. For
                                // any other view the item is absent, so its click handler has
                                // nothing to bind to.
                                if (Model["ViewId"] == 0)
                                {
                                

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <li>\r\n                                    <i data-title=\"");
#nullable restore
#line 65 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["Find in repository browser"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-repository\" class=\"fas fa-tree\"></i>\r\n                                </li>\r\n");
#nullable restore
#line 67 "Views/Repository/Shared/Icons.cshtml"
                                }

#line default
#line hidden
#nullable disable
                // Get URL address: its handler builds the link from the current page address in
                // the browser, with no server call.
                WriteLiteral("                            <li>\r\n                                <i data-title=\"");
#nullable restore
#line 69 "Views/Repository/Shared/Icons.cshtml"
                                          Write(Localizer["Get URL address"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-url\" class=\"fas fa-paste\"></i>\r\n                            </li>\r\n                            <li>\r\n                                <i data-title=\"");
#nullable restore
#line 72 "Views/Repository/Shared/Icons.cshtml"
                                          Write(Localizer["Get EA address"]);

#line default
#line hidden
#nullable disable
                // The EA address item names Repository and GetEaPath in its data attributes. Its
                // handler sends the node Guid and shows the trimmed answer unchanged.
                WriteLiteral("\" id=\"repository-icon-ea-url\" class=\"fas fa-sitemap\" data-controller=\"Repository\" data-action=\"GetEaPath\"></i>\r\n                            </li>\r\n");
#nullable restore
#line 76 "Views/Repository/Shared/Icons.cshtml"
                                
                                // The free access link needs both the model's PublicKeys flag and
                                // the licence's Features LinkWithKey value, read with false as the
                                // fallback. Any PublicKeys value other than true hides the item.
                                if (Model["PublicKeys"] == true && Licence.GetSection("Features").GetValue("LinkWithKey", false))
                                {
                                

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <li>\r\n                                    <i data-title=\"");
#nullable restore
#line 79 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["URL free access"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-free-access\" class=\"fas fa-fill\" data-controller=\"Repository\" data-action=\"GetUserAuthorizeKey\"></i>\r\n                                </li>\r\n");
#nullable restore
#line 81 "Views/Repository/Shared/Icons.cshtml"
                                }

#line default
#line hidden
#nullable disable

#nullable restore
#line 82 "Views/Repository/Shared/Icons.cshtml"
                                
                                // The two diagram access items share one test: PublicKeys is true
                                // and the node's runtime class is RepoTreeNodeDiagram. This item
                                // yields a direct image address.
                                if (Model["PublicKeys"] == true && Model["Node"].GetType().Name == "RepoTreeNodeDiagram")
                                {
                                    

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <li>\r\n                                    <i data-title=\"");
#nullable restore
#line 87 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["URL diagram access"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-diagram-access\" class=\"fas fa-image\" data-controller=\"Diagram\" data-action=\"GetDiagram\"></i>\r\n                                </li>\r\n");
#nullable restore
#line 89 "Views/Repository/Shared/Icons.cshtml"
                                }

#line default
#line hidden
#nullable disable

#nullable restore
#line 91 "Views/Repository/Shared/Icons.cshtml"
                                
                                // The same test again. This item yields an anchor tag that wraps
                                // the diagram image and links to the free access page.
                                if (Model["PublicKeys"] == true && Model["Node"].GetType().Name == "RepoTreeNodeDiagram")
                                {
                                    

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <li>\r\n                                    <i data-title=\"");
#nullable restore
#line 95 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["URL diagram free access"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-diagram-access-href\" class=\"fas fa-globe\" data-controller=\"Diagram\" data-action=\"GetDiagram\"></i>\r\n                                </li>\r\n");
#nullable restore
#line 97 "Views/Repository/Shared/Icons.cshtml"
                                }
                            }
                        

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 101 "Views/Repository/Shared/Icons.cshtml"
                        
                        // Diagram tools for Repository or Publication pages. Key mode is included
                        // here, since plusFeatures admits key mode only for diagram nodes.
                        if ((isPublication || isRepository))
                        {
                        

#line default
#line hidden
#nullable disable

#nullable restore
#line 103 "Views/Repository/Shared/Icons.cshtml"
                         // Only diagram nodes get these tools; other node types go straight to the
                         // element diagrams check below.
                         if (Model["Node"].GetType().Name == "RepoTreeNodeDiagram")
                        {
                            // Force reload is written for Repository pages outside key mode.
                            if (isRepository && !isCloudMapp)
                            {
                            

#line default
#line hidden
#nullable disable
                WriteLiteral("                                    <li>\r\n                                        <i data-title=\"");
#nullable restore
#line 106 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["Force reload"]);

#line default
#line hidden
#nullable disable
                // The data-attribute-* values written here are what the force reload handler
                // collects into its request: guid, force and view.
                WriteLiteral("\" id=\"repository-icon-forcereload\" class=\"fas fa-sync-alt\" data-controller=\"Repository\" data-action=\"Detail\" data-id=\"");
#nullable restore
#line 106 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                                                  // The Guid is written twice, as data-id and as
                                                                                                                                                                                                                                  // data-attribute-guid. The handler's attribute loop
                                                                                                                                                                                                                                  // reads only the latter.
                                                                                                                                                                                                                                  Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 106 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                                                                                            Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-force=\"true\" data-attribute-view=\"");
#nullable restore
#line 106 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                                                                                                                                             // ViewId goes out as the view value of the reload
                                                                                                                                                                                                                                                                                                                             // request.
                                                                                                                                                                                                                                                                                                                             Write(Model["ViewId"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\"></i>\r\n                                    </li>\r\n");
#nullable restore
#line 108 "Views/Repository/Shared/Icons.cshtml"
                            }

#line default
#line hidden
#nullable disable

#nullable restore
#line 110 "Views/Repository/Shared/Icons.cshtml"
                            
                            // Within the outer test this always holds, so the zoom submenu appears
                            // on every diagram node of a Repository or Publication page, key mode
                            // included.
                            if (isRepository || isPublication)
                            {
                                

#line default
#line hidden
#nullable disable
                WriteLiteral(@"                                    <li>
                                        <i data-title=""");
#nullable restore
#line 113 "Views/Repository/Shared/Icons.cshtml"
                                                  Write(Localizer["Zoom"]);

#line default
#line hidden
#nullable disable
                // The .sub list sits inside a file_menu item. Clicking one of its items sets
                // iconNotClick2 to false, so the enclosing item skips its own slide toggle for
                // that one click and then resets the flag.
                WriteLiteral(@""" class=""fas fa-search""></i>
                                        <ul class=""sub"">
                                            <li>
                                                ");
#nullable restore
#line 116 "Views/Repository/Shared/Icons.cshtml"
                                           // Plain text entry with no id, so no click handler
                                           // attaches to it.
                                           Write(Localizer["Zoom by mouse wheel"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"
                                            </li>
                                            <li>
                                                <i data-title=""");
#nullable restore
#line 118 "Views/Repository/Shared/Icons.cshtml"
                                                          Write(Localizer["Zoom (+)"]);

#line default
#line hidden
#nullable disable
                // Zoom plus, minus and reset call Repository.ChangeSize with 0.1, -0.1 and 0.
                // Reset position sets #repository-diagram back to top 0 and left 0.
                WriteLiteral("\" id=\"repository-icon-zoom-plus\" class=\"fas fa-search-plus\"></i>\r\n                                            </li>\r\n                                            <li>\r\n                                                <i data-title=\"");
#nullable restore
#line 121 "Views/Repository/Shared/Icons.cshtml"
                                                          Write(Localizer["Zoom (-)"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-zoom-minus\" class=\"fas fa-search-minus\"></i>\r\n                                            </li>\r\n                                            <li>\r\n                                                <i data-title=\"");
#nullable restore
#line 124 "Views/Repository/Shared/Icons.cshtml"
                                                          Write(Localizer["Reset zoom"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-zoom-reset\" class=\"fas fa-broom\"></i>\r\n                                            </li>\r\n                                            <li>\r\n                                                <i data-title=\"");
#nullable restore
#line 127 "Views/Repository/Shared/Icons.cshtml"
                                                          Write(Localizer["Reset position"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" id=\"repository-icon-position-reset\" class=\"fas fa-crosshairs\"></i>\r\n                                            </li>\r\n                                        </ul>\r\n                                    </li>\r\n");
#nullable restore
#line 130 "Views/Repository/Shared/Icons.cshtml"
                            }

#line default
#line hidden
#nullable disable

#nullable restore
#line 131 "Views/Repository/Shared/Icons.cshtml"
                             // Element and connector lists for Repository pages outside key mode,
                             // each item carrying the node Guid.
                             if (isRepository && !isCloudMapp)
                            {
                            

#line default
#line hidden
#nullable disable
                WriteLiteral("                                    <li>\r\n                                        <i data-title=\"");
#nullable restore
#line 133 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["Diagram elements"]);

#line default
#line hidden
#nullable disable
                // ui-click-event items name their action in data-controller and data-action and
                // carry the Guid as data-id and data-attribute-guid. The script in this fragment
                // binds no handler to them.
                WriteLiteral("\" class=\"fab fa-elementor ui-click-event\" data-controller=\"Repository\" data-action=\"DiagramElements\" data-id=\"");
#nullable restore
#line 133 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                  Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 133 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\"></i>\r\n                                    </li>\r\n");
                WriteLiteral("                                    <li>\r\n                                        <i data-title=\"");
#nullable restore
#line 136 "Views/Repository/Shared/Icons.cshtml"
                                                  Write(Localizer["Diagram connectors"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" class=\"fas fa-external-link-square-alt ui-click-event\" data-controller=\"Repository\" data-action=\"DiagramConnectors\" data-id=\"");
#nullable restore
#line 136 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                              Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 136 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                            Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\">\r\n\r\n                                        </i>\r\n                                    </li>\r\n");
#nullable restore
#line 139 "Views/Repository/Shared/Icons.cshtml"
                            }

#line default
#line hidden
#nullable disable

#nullable restore
#line 146 "Views/Repository/Shared/Icons.cshtml"
                            
                            // Written when the diagram's parent is a RepoTreeNodeElement, outside
                            // key mode. The ?. operator turns a missing parent into null, and null
                            // never equals the string, so diagrams without a parent skip the item
                            // instead of throwing.
                            if (Model["Node"].Parent?.GetType().Name == "RepoTreeNodeElement" && !isCloudMapp)
                            {
                                

#line default
#line hidden
#nullable disable
                WriteLiteral("                                    <li>\r\n                                        <i data-title=\"");
#nullable restore
#line 148 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["Diagram parent element"]);

#line default
#line hidden
#nullable disable
                // Both ids take the parent's Guid rather than the node's, so the detail opened
                // belongs to the parent element. data-attribute-dialog is set to true for that
                // request.
                WriteLiteral("\" class=\"fas fa-receipt ui-click-event\" data-controller=\"Repository\" data-action=\"Detail\" data-id=\"");
#nullable restore
#line 148 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                  Write(Model["Node"].Parent.Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 148 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                      Write(Model["Node"].Parent.Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-dialog=\"true\"></i>\r\n                                    </li>\r\n");
#nullable restore
#line 150 "Views/Repository/Shared/Icons.cshtml"
                            }
                        }
                        }

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n");
#nullable restore
#line 154 "Views/Repository/Shared/Icons.cshtml"
                    
                    if (isRepository && !isCloudMapp)
                    {
                        // Element Diagrams is offered for element and package nodes on Repository
                        // pages outside key mode; diagram nodes never match this test.
                        if (Model["Node"].GetType().Name == "RepoTreeNodeElement" || Model["Node"].GetType().Name == "RepoTreeNodePackage")
                        {
                        

#line default
#line hidden
#nullable disable
                WriteLiteral("                                <li>\r\n                                    <i data-title=\"");
#nullable restore
#line 190 "Views/Repository/Shared/Icons.cshtml"
                                              Write(Localizer["Element Diagrams"]);

#line default
#line hidden
#nullable disable
                // The ElementDiagrams item carries the current node Guid in both id attributes.
                WriteLiteral("\" class=\"fab fa-elementor ui-click-event\" data-controller=\"Repository\" data-action=\"ElementDiagrams\" data-id=\"");
#nullable restore
#line 190 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                         Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 190 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                       Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral("\"></i>\r\n                                </li>\r\n");
#nullable restore
#line 192 "Views/Repository/Shared/Icons.cshtml"
                        }
                    }

#line default
#line hidden
#nullable disable
                WriteLiteral(@"                    </ul>
                </li>
            </ul>
        </div>
");
                // Shared script state: mouseDownForZoom and mouseDownForMove are armed by
                // mousedown on their icons and cleared by any mouseup, which also resets the
                // stored pointer position. While zoom is armed, a positive wheel value calls
                // ChangeSize(0.1) and anything else, zero included, calls ChangeSize(-0.1). While
                // move is armed, the first mousemove only records pageX and pageY, and later moves
                // add the difference to #repository-diagram's left and top. For example, left 10
                // with pageX going from 100 to 105 gives left 15.
                WriteLiteral(@"        <script>
            $(document).ready(function () {
                var iconNotClick = true;
                var iconNotClick2 = true;

                var mouseDownForZoom = false;
                var mouseDownForMove = false;

                var mouseDownForMoveCheck = true;

                var eventPageY = 0;
                var eventPageX = 0;

                $(""#repository-icon-move"").off().mousedown(function () {
                    mouseDownForMove = true;
                });

                $(""#repository-icon-zoom-mouse-whell"").off().mousedown(function () {
                    mouseDownForZoom = true;
                });

                $(document).mouseup(function () {
                    mouseDownForZoom = false;
                    mouseDownForMove = false;

                    mouseDownForMoveCheck = true;

                    eventPageY = 0;
                    eventPageX = 0;
                });

                $(document).on(""mousewheel DOMMouseScroll"", function (event) {
                    if (mouseDownForZoom === true) {
                        event.preventDefault();
                        event.stopPropagation();

                        if (event.type === ""mousewheel"") {
                            scrollTo = event.originalEvent.wheelDelta;
                        } else if (event.type === ""DOMMouseScroll"") {
                            scrollTo = event.originalEvent.detail;
                        }

                        if (scrollTo > 0) {
                            Repository.ChangeSize(0.1);
                        } else {
                            Repository.ChangeSize(-0.1);
                        }
                    }
                });

                $(document).on(""mousemove"", function (event) {
                    if (mouseDownForMove) {
                        event.preventDefault();
                        event.stopPropagation();

                        if (mouseDownForMoveCheck) {
                            eventPageY = event.pageY;
                            eventPageX = event.pageX;

                            mouseDownForMoveCheck = false
                        } else {
                            $(""#repository-diagram"").css(""left"", parseInt($(""#repository-diagram"").css(""left"")) + (event.pageX - eventPageX));
                            $(""#repository-diagram"").css(""top"", parseInt($(""#repository-diagram"").css(""top"")) + (event.pageY - eventPageY));

                            eventPageY = event.pageY;
                            eventPageX = event.pageX;
                        }
                    }
                });

                $(""#repository-icon-hide-unhide"").off(""click"", function () { });
                $(""#repository-icon-hide-unhide"").on(""click"", function () {
                    if (iconNotClick) {
                        if ($(this).children(""ul"").css(""display"") == ""none"") {
                            $(""ul.file_menu"").slideDown(""fast"");
                        } else {
                            $(""ul.file_menu"").slideUp(""fast"");
                        }
                    }

                    iconNotClick = true;
                });

                $(""#repository-icon-hide-unhide>ul.file_menu:not(.sub)>li"").off(""click"", function () { });
                $(""#repository-icon-hide-unhide>ul.file_menu:not(.sub)>li"").on(""click"", function () {
                    iconNotClick = false;

                    if (iconNotClick2) {
                        if ($(this).children(""ul"").css(""display"") == ""none"") {
                            $(this).children(""ul"").slideDown(""fast"");
                        } else {
                            $(this).children(""ul"").slideUp(""fast"");
                        }
                    }

                    iconNotClick2 = true;
                });

                $("".sub>li"").off(""click"", function () { });
                $("".sub>li"").on(""click"", function () {
                    iconNotClick2 = false;
                });

                $(""#repository-icon-zoom-plus"").off(""click"", function () { });
                $(""#repository-icon-zoom-plus"").on(""click"", function () {
                    Repository.ChangeSize(0.1);
                });

                $(""#repository-icon-zoom-minus"").off(""click"", function () { });
                $(""#repository-icon-zoom-minus"").on(""click"", function () {
                    Repository.ChangeSize(-0.1);
                });

                $(""#repository-icon-zoom-reset"").off(""click"", function () { });
                $(""#repository-icon-zoom-reset"").on(""click"", function () {
                    Repository.ChangeSize(0);
                });

                $(""#repository-icon-position-reset"").off(""click"", function () { });
                $(""#repository-icon-position-reset"").on(""click"", function () {
                    $(""#repository-diagram"").css({
                        ""top"": 0,
                        ""left"": 0
                    });
                });

                $(""#repository-icon-fullscreen"").off(""click"", function () { });
                $(""#repository-icon-fullscreen"").on(""click"", function () {
                    if (Variable.Repository.FullScreen === false) {
                        $(""#repository-tree-container"").show();
                        $(""#repository-hide-unhide"").addClass(""fa-angle-double-left"").removeClass(""fa-angle-double-right"");


                        $(""#enable-repository-enable-wrapper"").show();
                        $(""#repository-dragbar"").show();

                        $(""nav"").fadeIn();
                        $(""footer"").fadeIn();

                        $("".publication-fullscreen"").fadeIn();

                        $(""#detailPageContainer"").css({
                            ""height"": """",
                            ""top"": """"
                        });

                        Variable.Repository.FullScreen = true;
                        Preference.Set(""Variable.Repository.Tree.Visible"", true);

                        $('#repository-detail-container').css(""width"", localStorage.getItem(""eainfoportt3.dragbar.repository-detail-container"") + ""%"");
                    } else {
                        $(""#repository-tree-container"").fadeOut();
                        $(""#repository-hide-unhide"").addClass(""fa-angle-double-right"").removeClass(""fa-angle-double-left"");

                        $(""#enable-repository-enable-wrapper"").hide();
                        $(""#repository-dragbar"").hide();

                        $(""nav"").fadeOut();
                        $(""footer"").fadeOut();

                        $("".publication-fullscreen"").fadeOut();

                        $(""#detailPageContainer"").css({
                            ""height"": ""100%"",
                            ""top"": 0
                        });

                        Variable.Repository.FullScreen = false;
                        Preference.Set(""Variable.Repository.Tree.Visible"", false);

                        $('#repository-detail-container').css(""width"", ""100%"");
                    }
                });

                $(""#repository-icon-forcereload"").off(""click"", function () { });
                $(""#repository-icon-forcereload"").on(""click"", function () {
                    var _this = $(this);

                    var information = {
                        _this: $(this),
                        selector: $(this).closest(""#repository-detail""),
                        loading: $(this).closest(""#repository-detail"")
                    };

                    var data = {};
                    $.each($(this).data(), function (key, value) {
                        if (key.startsWith(""attribute"")) {
                            data[key.substring(9).toLowerCase()] = $(_this).attr(""data-attribute-"" + key.substring(9).toLowerCase());
                        }
                    });

                    var callBack = {
                        before: function () { },
                        after: function () {
                            Notify.success(""");
#nullable restore
#line 370 "Views/Repository/Shared/Icons.cshtml"
                       // Success message of the force reload. The element carries Repository and
                       // Detail as its controller and action. Its data-attribute-* values are
                       // gathered by name: jQuery reports data-attribute-force as key
                       // attributeForce, substring(9) gives Force, and lowercasing gives force.
                       // The attribute's text, "true", then becomes data.force.
                       Write(Localizer["Diagram was correctly regenerate"]);

#line default
#line hidden
#nullable disable
                // Ajax.Loading receives the clicked element, the closest #repository-detail as
                // both selector and loading target, the collected data and the callbacks.
                WriteLiteral(@""");
                        }
                    };

                    Ajax.Loading(information, data, callBack);
                });

                $(""#repository-icon-repository"").off(""click"", function () { });

                $(""#repository-icon-repository"").on(""click"", function () {
                    Notify.sticky(""");
#nullable restore
#line 376 "Views/Repository/Shared/Icons.cshtml"
                              // Find in repository browser: a sticky notice stays up while
                              // generateRepositoryTree walks the tree, one level per request, from
                              // the root down to the node. Notify.hideAll clears the notice once
                              // the node is reached.
                              Write(Localizer["Find artefact in repository browser"]);

#line default
#line hidden
#nullable disable
                // The walker is recursive. Each call issues one ListData request and may start the
                // next call from its load_node and open_node callbacks.
                WriteLiteral(@""", ""info"");

                    var generateRepositoryTree = function (node_guid, parent) {
                        $.ajax({
                            url: """);
#nullable restore
#line 379 "Views/Repository/Shared/Icons.cshtml"
                             // The ListData action address is resolved on the server and inlined
                             // into the script.
                             Write(Url.Action("ListData", "Repository"));

#line default
#line hidden
#nullable disable
                // Each request sends the current parent, the target guid, the tree depth and the
                // view id. On status 200 an empty parent maps to #, the jstree root. If the
                // parent's child count differs from data.tree and data.guid is not yet in the
                // tree, the parent's children are deleted. When data.guid is the target, it is
                // activated and scrolled into view after 2000 ms. Otherwise that node is loaded
                // and opened, and the walk recurses with it as parent only if the child count now
                // matches and the node exists.
                WriteLiteral("\",\r\n                            data: {\r\n                                root: parent,\r\n                                guid: node_guid,\r\n                                deep: Variable.Repository.Deep,\r\n                                view: $(\"#IsViewRepository\").attr(\"data-id\")\r\n                            }\r\n                        }).done(function (data, textStatus, jqXHR) {\r\n                            if (jqXHR.status === 200) {\r\n                                if (parent === \"\") {\r\n                                    parent = \"#\";\r\n                                }\r\n\r\n                                if ($(\"#repository-tree\").jstree(true).get_node(parent).children.length != data.tree.length && !$(\"#repository-tree\").jstree(true).get_node(data.guid)) {\r\n                                    $(\"#repository-tree\").jstree(true).delete_node($(\"#repository-tree\").jstree(true).get_node(parent).children);\r\n                                }\r\n\r\n                                if (data.guid === node_guid) {\r\n                                    $(\"#repository-tree\").jstree(true).activate_node(data.guid);\r\n\r\n                                    Notify.hideAll();\r\n                                    setTimeout(\r\n                                        function () {\r\n                                            var elmnt = document.getElementById(data.guid);\r\n                                            elmnt.scrollIntoView();\r\n                                        }, 2000);\r\n\r\n                                    Notify.success(\"");
#nullable restore
#line 407 "Views/Repository/Shared/Icons.cshtml"
                               // The success notice follows hideAll, so the sticky search notice
                               // is gone by the time it shows.
                               Write(Localizer["Artefact successfully find"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\");\r\n                                } else {\r\n                                    $(\"#repository-tree\").jstree(true).load_node(data.guid, function () {\r\n                                        $(\"#repository-tree\").jstree(true).open_node(data.guid, function () {\r\n                                            if ($(\"#repository-tree\").jstree(true).get_node(parent).children.length == data.tree.length) {\r\n                                                if ($(\"#repository-tree\").jstree(true).get_node(data.guid)) {\r\n                                                    generateRepositoryTree(node_guid, data.guid);\r\n                                                }\r\n                                            }\r\n                                        });\r\n                                    });\r\n                                }\r\n                            } else {\r\n                                Notify.warning(\"");
#nullable restore
#line 420 "Views/Repository/Shared/Icons.cshtml"
                                          // Any successful response with a status other than 200
                                          // shows the shared system error as a warning. A failed
                                          // request shows it as an error.
                                          Write(SharedLocalizer["System error"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\");\r\n                            }\r\n                        }).fail(function (data, textStatus) {\r\n                            Notify.error(\"");
#nullable restore
#line 423 "Views/Repository/Shared/Icons.cshtml"
                                     Write(SharedLocalizer["System error"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\");\r\n                        });\r\n                    }\r\n\r\n                    generateRepositoryTree(\"");
#nullable restore
#line 427 "Views/Repository/Shared/Icons.cshtml"
                                       // The walk starts from the page's node Guid with an empty
                                       // parent, which the server receives as an empty root.
                                       Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                // Get URL address closes any open copy dialog, then takes the current address and
                // encodes only the first { and the first } as %7B and %7D, because a string
                // pattern in replace matches once. It then appends repositoryId. Example:
                // .../Repository?guid={A} becomes .../Repository?guid=%7BA%7D&repositoryId=5.
                WriteLiteral("\", \"\");\r\n                });\r\n\r\n                $(\"#repository-icon-url\").off(\"click\", function () { });\r\n\r\n                $(\"#repository-icon-url\").on(\"click\", function () {\r\n                    if (Modal.Instance(\"#dialog-confirm-path\") !== undefined) {\r\n                        Modal.Close(\"#dialog-confirm-path\");\r\n                    }\r\n                    //if ($(\"#IsViewRepository\").attr(\"data-id\") === \"0\") {\r\n                    $(\"#copy-input\").val(String(window.location.href).trim().replace(\"{\", \"%7B\").replace(\"}\", \"%7D\") + \"&repositoryId=\" + ");
#nullable restore
#line 437 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                                                                             // RepositoryId is written without quotes, so it
                                                                                                                                                                                                                                             // enters the script as a bare value joined onto the
                                                                                                                                                                                                                                             // string.
                                                                                                                                                                                                                                             Write(Model["RepositoryId"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(");\r\n");
                WriteLiteral("\r\n                        Modal.Open(\"#dialog-confirm-path\", {\r\n                            width: 400,\r\n                            title: \"");
#nullable restore
#line 443 "Views/Repository/Shared/Icons.cshtml"
                               // Dialog title. The width of 400 is shared by every copy dialog.
                               Write(Localizer["Copy URL"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"""
                        });
                });

                $(""#repository-icon-free-access"").off(""click"", function () { });
                $(""#repository-icon-free-access"").on(""click"", function () {
                    var _this = $(this);

                    var information = {
                        _this: $(this),
                        selector: $(""#repository-detail""),
                        loading: $(_this).closest(""#repository-detail""),
                        line: true
                    };

                    var data = {
                        guid: """);
#nullable restore
#line 456 "Views/Repository/Shared/Icons.cshtml"
                          // Free access sends the node Guid to Repository and GetUserAuthorizeKey,
                          // as named on the element. The returned key arrives in the before
                          // callback, which builds the link and opens the dialog; the after
                          // callback is empty.
                          Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"""
                    };

                    var callBack = {
                        stopLoading: true,
                        before: function (data) {
                            if (Modal.Instance(""#dialog-confirm-path"") !== undefined) {
                                Modal.Close(""#dialog-confirm-path"");
                            }

                            $(""#copy-input"").val(document.location.origin + ""/Repository?guid=");
#nullable restore
#line 466 "Views/Repository/Shared/Icons.cshtml"
                                                                                                             Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                // The link has the form origin/Repository?guid=...&key=...&repositoryId=..., with
                // the trimmed server answer used as the key.
                WriteLiteral("&key=\" + String(data).trim() + \"&repositoryId=\" + ");
#nullable restore
#line 466 "Views/Repository/Shared/Icons.cshtml"
                                                                                                                                                                                Write(Model["RepositoryId"]);

#line default
#line hidden
#nullable disable
                // Each replace runs twice, which encodes the first two { and } characters and so
                // covers the braces of both guid and key. Example: guid={G}&key={K} becomes
                // guid=%7BG%7D&key=%7BK%7D; a third pair of braces would stay unencoded.
                WriteLiteral(@");
                            //debugger;
                            $(""#copy-input"").val($(""#copy-input"").val().replace(""{"", ""%7B"").replace(""}"", ""%7D"").replace(""{"", ""%7B"").replace(""}"", ""%7D""));
                            Modal.Open(""#dialog-confirm-path"", {
                                width: 400,
                                title: """);
#nullable restore
#line 470 "Views/Repository/Shared/Icons.cshtml"
                                      Write(Localizer["Copy URL for free access"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"""
                            });
                        },
                        after: function () { }
                    };



                    Ajax.Loading(information, data, callBack);
                });

                $(""#repository-icon-diagram-access"").off(""click"", function () { });
                $(""#repository-icon-diagram-access"").on(""click"", function () {
                    var _this = $(this);

                    var information = {
                        _this: $(this),
                        selector: $(""#repository-detail""),
                        loading: $(_this).closest(""#repository-detail""),
                        line: true
                    };

                    var data = {
                        guid: """);
#nullable restore
#line 489 "Views/Repository/Shared/Icons.cshtml"
                          Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                // Diagram access: the Diagram and GetDiagram answer is a path with backslashes.
                // replaceAll turns them into slashes and the origin is prefixed, so \img\d.png
                // becomes origin/img/d.png. Braces are then encoded as in the free access link.
                WriteLiteral(@"""
                    };

                    var callBack = {
                        stopLoading: true,
                        before: function (data) {
                            if (Modal.Instance(""#dialog-confirm-path"") !== undefined) {
                                Modal.Close(""#dialog-confirm-path"");
                            }

                            //debugger;
                            $(""#copy-input"").val(document.location.origin + String(data).trim().replaceAll(""\\"",""/""));
                            $(""#copy-input"").val($(""#copy-input"").val().replace(""{"", ""%7B"").replace(""}"", ""%7D"").replace(""{"", ""%7B"").replace(""}"", ""%7D""));
                            Modal.Open(""#dialog-confirm-path"", {
                                width: 400,
                                title: """);
#nullable restore
#line 505 "Views/Repository/Shared/Icons.cshtml"
                                      // Title of the diagram access dialog; the input holds the
                                      // image address built above.
                                      Write(Localizer["Copy URL for diagram access"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"""
                            });
                        },
                        after: function () { }
                    };
                    Ajax.Loading(information, data, callBack);

                });



            $(""#repository-icon-diagram-access-href"").off(""click"");
            $(""#repository-icon-diagram-access-href"").on(""click"", function () {

                var _this = $(this);

                var information = {
                    _this: $(this),
                    selector: $(""#repository-detail""),
                    loading: $(_this).closest(""#repository-detail""),
                    line: true
                };

                var data = {
                    guid: """);
#nullable restore
#line 528 "Views/Repository/Shared/Icons.cshtml"
                      // The same data object, holding only the node Guid, is sent with both
                      // chained requests below.
                      Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                // The anchor tag action chains two requests on one element. It first sets
                // data-controller and data-action to Repository and GetUserAuthorizeKey, then
                // switches them to Diagram and GetDiagram inside that request's after callback.
                // The attributes are left on the Diagram values afterwards, so each click sets
                // them again before the first request. Unlike the other copy handlers, this one
                // reads its results in after callbacks.
                WriteLiteral(@"""
                };

                //
                // ------------------------------------------------------------
                // 1) PRVNÍ AJAX – Repository / GetUserAuthorizeKey
                // ------------------------------------------------------------
                //
                _this.attr(""data-controller"", ""Repository"");
                _this.attr(""data-action"", ""GetUserAuthorizeKey"");

                Ajax.Loading(information, data, {
                    stopLoading: true,

                    before: function () {},

                    after: function (freeKeyRaw) {

                        // freeKeyRaw = ""{GUID}""
                        var freeKey = String(freeKeyRaw).trim().replace(""{"", """").replace(""}"", """");

                        var freeUrl =
                            document.location.origin +
                            ""/Repository?guid="" + encodeURIComponent(""");
#nullable restore
#line 552 "Views/Repository/Shared/Icons.cshtml"
                                   // The key's braces are stripped and put back inside
                                   // encodeURIComponent, so the key always ends up as %7B...%7D
                                   // whether or not the server sent braces. Both {1234} and 1234
                                   // give %7B1234%7D. The node Guid is encoded the same way.
                                   Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                WriteLiteral(@""") +
                            ""&key="" + encodeURIComponent(""{"" + freeKey + ""}"") +
                            ""&repositoryId=");
#nullable restore
#line 554 "Views/Repository/Shared/Icons.cshtml"
                                       // Here repositoryId sits inside the string literal, unlike
                                       // the unquoted use in the Get URL handler.
                                       Write(Model["RepositoryId"]);

#line default
#line hidden
#nullable disable
                // The second request's path is converted the same way as in the diagram access
                // handler, with backslashes turned into slashes and the origin prefixed.
                WriteLiteral(@""";

                        //
                        // ------------------------------------------------------------
                        // 2) DRUHÝ AJAX – Diagram / GetDiagram
                        // ------------------------------------------------------------
                        //
                        _this.attr(""data-controller"", ""Diagram"");
                        _this.attr(""data-action"", ""GetDiagram"");

                        Ajax.Loading(information, data, {
                            stopLoading: true,

                            before: function () {},

                            after: function (diagramPathRaw) {

                                // diagramPathRaw = ""\\access\\4\\xxx.png""
                                var diagramPath = String(diagramPathRaw).trim().replaceAll(""\\"", ""/"");
                                var diagramUrl = document.location.origin + diagramPath;

                                //
                                // ------------------------------------------------------------
                                // 3) SLUČENÍ – vytvoření klikacího obrázku
              ");
                // The input receives an anchor that opens the free access link in a new tab,
                // wrapped around an img of the diagram limited to the container width. The Copy
                // button then copies that markup.
                WriteLiteral("                  // ------------------------------------------------------------\r\n                                //\r\n                                var finalHtml =\r\n                                    \'<a href=\"\' + freeUrl + \'\" target=\"_blank\">\' +\r\n                                    \'<img src=\"\' + diagramUrl + \'\" style=\"max-width:100%;\" />\' +\r\n                                    \'</a>\';\r\n\r\n                                //\r\n                                // ------------------------------------------------------------\r\n                                // 4) ZOBRAZENÍ V DIALOGU\r\n                                // ------------------------------------------------------------\r\n                                //\r\n                                if (Modal.Instance(\"#dialog-confirm-path\") !== undefined) {\r\n                                    Modal.Close(\"#dialog-confirm-path\");\r\n                                }\r\n\r\n                                $(\"#copy-input\").val(finalHtml);\r\n\r\n                                Modal.Open(\"#dialog-confirm-path\", {\r\n              ");
                // Only this dialog passes a close callback, which calls Modal.Close on the same
                // selector.
                WriteLiteral("                      width: 400,\r\n                                    close: function () {\r\n                                        Modal.Close(\"#dialog-confirm-path\");\r\n                                    },\r\n                                    title: \"");
#nullable restore
#line 628 "Views/Repository/Shared/Icons.cshtml"
                                       Write(Localizer["Copy a href tag"]);

#line default
#line hidden
#nullable disable
                WriteLiteral(@"""
                                });
                            }
                        });
                    }
                });
            });



                $(""#repository-icon-ea-url"").off(""click"", function () { });
                $(""#repository-icon-ea-url"").on(""click"", function () {
                    var _this = this;

                    var information = {
                        _this: $(_this),
                        selector: $(""#repository-detail""),
                        loading: $(_this).closest(""#repository-detail""),
                        line: true
                    };

                    var data = {
                        guid: """);
#nullable restore
#line 650 "Views/Repository/Shared/Icons.cshtml"
                          Write(Model["Node"].Guid);

#line default
#line hidden
#nullable disable
                // EA path sends the node Guid and puts the trimmed answer from the after callback
                // into the input unchanged, without any brace encoding.
                WriteLiteral(@"""
                    };

                    var callBack = {
                        stopLoading: true,
                        before: function () { },
                        after: function (data_final) {
                            if (Modal.Instance(""#dialog-confirm-path"") !== undefined) {
                                Modal.Close(""#dialog-confirm-path"");
                            }
                            debugger;
                            $(""#copy-input"").val(String(data_final).trim());

                            Modal.Open(""#dialog-confirm-path"", {
                                width: 400,
                                title: """);
#nullable restore
#line 664 "Views/Repository/Shared/Icons.cshtml"
                                      Write(Localizer["Copy EA path"]);

#line default
#line hidden
#nullable disable
                // Copy button: DP_Functions.copyToClipboard receives the input's id rather than a
                // selector. The success notice follows without checking any result.
                WriteLiteral(@"""
                            });
                        }
                    };

                    Ajax.Loading(information, data, callBack)
                });

                $(""#dialog-confirm-path-copy"").off(""click"", function () { });
                $(""#dialog-confirm-path-copy"").on(""click"", function () {
                    DP_Functions.copyToClipboard(""copy-input"");

                    Notify.success(""");
#nullable restore
#line 676 "Views/Repository/Shared/Icons.cshtml"
                               // Localized success notice shown after every Copy click.
                               Write(Localizer["Successfully copied"]);

#line default
#line hidden
#nullable disable
                // Closes the copy handler, the ready callback and the script block; the
                // plusFeatures branch ends right after.
                WriteLiteral("\");\r\n                });\r\n            });\r\n        </script>\r\n");
            }
        }
        /// <summary>
        /// Url is supplied by the view engine. It serves both for reading the request query through
        /// its ActionContext and for resolving the ListData address.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        /// <summary>
        /// Localizer resolves this view's own resource strings, such as the menu labels and dialog
        /// titles.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
        /// <summary>
        /// SharedLocalizer reads the shared resource, used here for Cancel, Copy and System error.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::EaInfoportT3.SharedResource> SharedLocalizer { get; private set; } = default!;
        /// <summary>
        /// Licence supplies the Features section whose LinkWithKey value gates the free access
        /// item.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence Licence { get; private set; } = default!;
    }
}
#pragma warning restore 1591
