/*
 * Renders the repository page: an XML import dialog, a jsTree browser and a detail pane. Inline
 * script loads the tree data, builds the context menus, and posts reorders and drags to Repository
 * and Model actions. ExecuteAsync reads the query before anything else. key gives a bare HTML
 * document without the tree or its menu script. view gives the repository view id, which many URLs
 * and requests carry. guid names the artefact to open once the tree loads. Licence and model flags
 * reach the script as True or False text and choose the menu entries. A shared hand flag stops the
 * script's own moves from being posted back.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Repository_Index), @"mvc.1.0.view", @"/Views/Repository/Index.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Calvovia.AspNetCore.Identity;
    using Microsoft.AspNetCore.Identity;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Model;
    using Calvovia.AspNetCore.ModelViewModels;
    #line 10 "/Views/Repository/Index.cshtml"
    using Microsoft.Extensions.Localization;

    #line default
    #line hidden
#nullable restore
    #line 11 "/Views/Repository/Index.cshtml"
    using EaInfoportT3;

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line 12 "/Views/Repository/Index.cshtml"
    using EaInfoportT3.Services;

    #line default
    #line hidden
#nullable disable
#nullable restore
    #line 13 "/Views/Repository/Index.cshtml"
    using EaInfoportT3.Controllers;

    #line default
    #line hidden
#nullable disable
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"0668cd3e16b0159a473798530688e792a8d54c2542908412c48bacb3030626be", @"/Views/Repository/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute(@"Identifier", @"/Views/Repository/Index.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Repository_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.ModelViewModels.RepositoryIndexModel>
    #nullable disable
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Holds the execution context of the import form while it renders. The scope manager's
        /// Begin sets it when the form starts, and End's return value replaces it once the form's
        /// output has been written.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the tag helpers added to the current context, here FormTagHelper and then
        /// RenderAtEndOfFormTagHelper. One runner is created per page instance and used for the
        /// single form element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 0169
        /// <summary>
        /// Backing field for the scope manager. It stays null until the property below is first
        /// read, which happens when the import form begins.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Creates the scope manager on first read and passes it StartTagHelperWritingScope and
        /// EndTagHelperWritingScope. While the form's body lambda runs, writes then go into a
        /// buffer that becomes the form's content instead of going straight to the page output.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    // Once created, the same manager serves every Begin and End pair on this page
                    // instance, so nested scopes would stack on it in call order.
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        #pragma warning restore 0169
        /// <summary>
        /// Created for the import form on each render through CreateTagHelper, which lets the
        /// framework activate it before it runs.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Writes, just before the closing form tag, any content that other helpers queued for the
        /// end of the form, such as hidden fields that go with checkboxes.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        /// <summary>
        /// The page script looks the form up by this id to attach its submit handler. If the id
        /// changed here, jQuery would simply find no element and the loading overlay on submit
        /// would stop appearing, without any error.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("form-ImportXML"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The value post is passed both to the FormTagHelper's Method property and to the
        /// attribute list, so the rendered form posts its fields in the request body.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// multipart/form-data is what lets the browser send the chosen file's bytes from the file
        /// input. A url-encoded form would carry only the file name.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("enctype", new global::Microsoft.AspNetCore.Html.HtmlString("multipart/form-data"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order: each WriteLiteral and Write appends to the response
        /// buffer, so moving a block moves it in the HTML or script. C# values are inserted into
        /// the script as text at render time and stay fixed in the browser until the next page
        /// load.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // Only the presence of key is tested, so a bare ?key with no value also selects the
            // standalone mode. The value itself is read again further down and handed to the
            // script.
            bool key = Url.ActionContext.HttpContext.Request.Query.ContainsKey("key");
            // viewId is 0 when view is absent; for example ?view=12 gives 12. A value int.Parse
            // cannot read, such as view=abc, throws FormatException and the page fails to render.
            // So does a repeated view=1&view=2, which the string cast joins into "1,2".
            int viewId = Url.ActionContext.HttpContext.Request.Query.ContainsKey("view") ? int.Parse((string)Url.ActionContext.HttpContext.Request.Query["view"]) : 0;
            // The localized title is also written into the History.pushState calls of the tree's
            // click handler, so each selected node's history entry carries the same title.
            ViewData["Title"] = Localizer["Repository"];
            bool hasViewLicence = PortalLicence.IsLicenceForView();
            // The edit licence gates the creatable, editable and deletable flags in the menu
            // script. The XMI exchange licence gates XML import and export of packages, and the
            // publication licence gates the diagram publication entry. Each check runs once per
            // render, so a licence change shows only after the page is loaded again.
            bool hasEditLicence = PortalLicence.IsLicenceForEdit();
            bool hasXMIExchangeLicence = PortalLicence.IsLicenceForXMIExchange();
            bool hasPublicationLicence = PortalLicence.IsLicenceForPublication();
#nullable restore
#line 43 "/Views/Repository/Index.cshtml"
 // In key mode the page writes its own doctype, html, head and body, and opens detailPageContainer
 // here. The key block near the end closes them; both blocks test the same flag, so they always
 // render together.
 if (key)
{
    // Clearing Layout stops the shared layout from wrapping the output. Without it, the doctype
    // and html written below would end up inside the layout's own body.
    Layout = null;

#line default
#line hidden
#nullable disable
            WriteLiteral("    ");
            // The doctype and the opening html and head tags come before the head partial, since
            // nothing may precede the doctype in the standalone document.
            WriteLiteral("<!DOCTYPE html>\r\n    <html>\r\n    <head>\r\n");
#nullable restore
#line 46 "/Views/Repository/Index.cshtml"
// PartialAsync renders _Head and returns HTML content, which Write appends as it is, without
// encoding it a second time.
Write(await Html.PartialAsync("_Head"));

#line default
#line hidden
#nullable disable
            // The container opened here wraps everything the standalone document shows; its
            // closing tag is written in the matching key block at the end of the page.
            WriteLiteral("    </head>\r\n    <body>\r\n         <div id=\"detailPageContainer\">\r\n");
#nullable restore
#line 49 "/Views/Repository/Index.cshtml"
}

#line default
#line hidden
#nullable disable
            // The import dialog is written hidden in both modes. The ImportXML menu action sets
            // its target guid and opens it with Modal.Open, and that action exists only outside
            // key mode.
            WriteLiteral("                <div id=\"dialog-xml-import\" class=\"display-none\">\r\n                    ");
            // Begin pushes a new context for the form and stores the lambda that writes its body.
            // The body is written later, when SetOutputContentAsync or a helper asks for the
            // content, not at this point. The long string argument is the element's unique id for
            // the runtime.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0668cd3e16b0159a473798530688e792a8d54c2542908412c48bacb3030626be11056", async() => {
                // The hidden guid input names the package the import targets; the ImportXML action
                // sets it before the dialog opens. The file input is required, so the browser
                // refuses to submit until a file is chosen. importXmlBaselineDisabled is a hidden
                // input whose value is always true, so that is what the form posts under that
                // name.
                WriteLiteral("\r\n                        <input id=\"importXmlGuid\" name=\"guid\" type=\"text\" style=\"display: none;\" />\r\n\r\n                        <div class=\"mb-3 ip-field\" style=\"display: none;\">\r\n                            <input style=\"cursor: pointer;\" class=\"hiddenCheckbox\r\n                            <input id=\"importXmlBaselineDisabled\" name=\"importXmlBaselineDisabled\" type=\"hidden\" value=\"true\"><label for=\"importXmlBaselineDisabled\"></label>\r\n                        </div>\r\n\r\n                        <div class=\"mb-3 ip-field\">\r\n                            <input id=\"importXmlFile\" name=\"file\" type=\"file\" required=\"required\">\r\n                        </div>\r\n\r\n                        <div class=\"mb-3 ip-field\">\r\n                            <button type=\"button\" class=\"ui-button float-end ui-close-dialog\">\r\n                                <i class=\"fas fa-window-close\"></i> ");
#nullable restore
#line 69 "/Views/Repository/Index.cshtml"
                                                                // The Cancel button has type=button, so clicking it
                                                                // never submits the form.
                                                                Write(SharedLocalizer["Cancel"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                            </button>\r\n\r\n                            <button id=\"dialog-xml-import-save\" class=\"ui-button float-end\" type=\"submit\">\r\n                                <i class=\"fad fa-save\"></i> ");
#nullable restore
#line 73 "/Views/Repository/Index.cshtml"
                                                         // The submit button raises the form's submit event,
                                                         // which the page script catches outside key mode to
                                                         // show the loading overlay as the form posts.
                                                         Write(SharedLocalizer["XML Import"]);

#line default
#line hidden
#nullable disable
                WriteLiteral("\r\n                            </button>\r\n                        </div>\r\n                         ");
#nullable restore
#line 76 "/Views/Repository/Index.cshtml"
                    // The antiforgery field is written into the body explicitly. Because the form
                    // has a literal action attribute, FormTagHelper treats the element as a plain
                    // form and adds no antiforgery field of its own by default.
                    Write(Html.AntiForgeryToken());

#line default
#line hidden
#nullable disable
                // The body ends here; everything from the hidden guid input to the token becomes
                // the form's content once the lambda runs.
                WriteLiteral("\r\n                    ");
            }
            );
            // Both helpers are created and added to the context before any attribute is set, so
            // the runner finds both when it runs.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // id and enctype go in as plain HTML attributes and pass through to the rendered form
            // unchanged.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Method is set on the helper and also recorded as a bound attribute. The helper reads
            // the property while it runs, and the attribute entry keeps method="post" in the
            // output.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            // The action attribute is built from a single value between
            // BeginAddHtmlAttributeValues and EndAddHtmlAttributeValues, so the URL below becomes
            // the whole attribute.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#nullable restore
#line 63 "/Views/Repository/Index.cshtml"
// Url.Action resolves the ImportPackageFromXML action of the Repository controller through the
// app's routes. A route change therefore moves the form's target without any edit to this page.
AddHtmlAttributeValue("", 1247, Url.Action("ImportPackageFromXML", "Repository"), 1247, 102, false);

#line default
#line hidden
#nullable disable
            // Closing the attribute here, before RunAsync, means FormTagHelper already sees an
            // action attribute when it processes the element.
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // RunAsync initialises and then processes each helper added to the context on this
            // element.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, SetOutputContentAsync runs the body lambda now,
            // and its buffered output becomes the form's content. Without this step the form would
            // be written with an empty body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the start tag with its attributes, the content and the end tag. End has to
            // come after this, so the scope is popped only once the output is complete.
            Write(__tagHelperExecutionContext.Output);
            // End pops the form's context and returns the enclosing one. Here that is null,
            // because the form is not nested inside another tag helper element.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Closes the dialog div that wraps the form; the dialog and its form are the same in
            // both modes.
            WriteLiteral("\r\n                </div>\r\n");
            // repository-container holds the tree pane and the detail pane. The diagram drop code
            // lays its loading overlay over this element.
            WriteLiteral("                <div class=\"repository-container\">\r\n\r\n");
#nullable restore
#line 82 "/Views/Repository/Index.cshtml"
                     // Outside key mode, this block writes the tree pane, its editable switch, the
                     // dragbar and the large menu script. In key mode only the detail pane and the
                     // smaller script follow.
                     if (!key)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <i id=\"repository-hide-unhide\" class=\"fas fa-angle-double-left\"></i>\r\n");
            // The switch wrapper carries both localized titles in data attributes, while the label
            // itself is first written with the read-only text.
            WriteLiteral("                        <div id=\"enable-repository-enable-wrapper\" class=\"form-check form-switch\"\r\n                             data-title-editable=\"");
#nullable restore
#line 86 "/Views/Repository/Index.cshtml"
                                            Write(Localizer["Editable"]);

#line default
#line hidden
#nullable disable
            // The editable and read-only titles come from the view localizer, so their text
            // follows the request culture.
            WriteLiteral("\" data-title-readonly=\"");
#nullable restore
#line 86 "/Views/Repository/Index.cshtml"
                                                                                  Write(Localizer["Read-only"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\">\r\n                            <input id=\"enable-repository-enable\" class=\"form-check-input\" type=\"checkbox\" role=\"switch\">\r\n                            <label id=\"enable-repository-enable-label\" class=\"form-check-label\" for=\"enable-repository-enable\">");
#nullable restore
#line 88 "/Views/Repository/Index.cshtml"
                                                                                                                                                // The label starts as read-only whatever the stored
                                                                                                                                                // preference says. The script sets the tree's
                                                                                                                                                // editable state from the preference after the page
                                                                                                                                                // loads.
                                                                                                                                                Write(Localizer["Read-only"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\r\n                        </div>\r\n                        <i id=\"repository-dragbar\" class=\"fas fa-arrows-alt-h\"></i>\r\n");
            // The heading inside the tree container depends on viewId and on the model's view
            // name. Every branch gives it the id IsViewRepository with data-id and data-type-user
            // attributes.
            WriteLiteral("                        <div id=\"repository-tree-container\" class=\"overflow\">\r\n");
#nullable restore
#line 91 "/Views/Repository/Index.cshtml"
                             // viewId 0, from a missing or zero view parameter, gives the plain
                             // browser heading with data-id 0. Any other id shows the generic User
                             // View title with data-type-user true when the model has no view
                             // name. Otherwise it shows the view's name and note with
                             // data-type-user false.
                             if (viewId != 0)
                            {
                                if (Model.RepositoryViewName == null)
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <h2 id=\"IsViewRepository\" data-id=\"");
#nullable restore
#line 94 "/Views/Repository/Index.cshtml"
                                                                  // The view id is written as a plain integer into
                                                                  // data-id, so the markup records which view the page
                                                                  // was rendered for.
                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-type-user=\"true\">\r\n                                        ");
#nullable restore
#line 95 "/Views/Repository/Index.cshtml"
                                   // With no view name on the model, only the localized User View
                                   // label tells the user which kind of view is open.
                                   Write(Localizer["User View"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </h2>\r\n");
#nullable restore
#line 97 "/Views/Repository/Index.cshtml"
                                }
                                else
                                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                    <h2 id=\"IsViewRepository\" data-id=\"");
#nullable restore
#line 100 "/Views/Repository/Index.cshtml"
                                                                  // A named view repeats the same id on both the
                                                                  // heading and the note below it.
                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-type-user=\"false\">\r\n                                        ");
#nullable restore
#line 101 "/Views/Repository/Index.cshtml"
                                   // The view name and note come from the model and are
                                   // HTML-encoded by Write, so markup in them appears as text.
                                   Write(Model.RepositoryViewName);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </h2>\r\n                                    <div id=\"IsViewRepository\" data-id=\"");
#nullable restore
#line 103 "/Views/Repository/Index.cshtml"
                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-type-user=\"false\">\r\n                                        ");
#nullable restore
#line 104 "/Views/Repository/Index.cshtml"
                                   Write(Model.RepositoryViewNote);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                    </div>\r\n                                    <hr>\r\n");
#nullable restore
#line 106 "/Views/Repository/Index.cshtml"
                                }
                            }
                            else
                            {

#line default
#line hidden
#nullable disable
            // Without a view, the heading's data-id is the literal 0, the same value viewId has in
            // this branch.
            WriteLiteral("                                <h2 id=\"IsViewRepository\" data-id=\"0\" data-type-user=\"true\">\r\n                                    ");
#nullable restore
#line 111 "/Views/Repository/Index.cshtml"
                               Write(Localizer["Repository Browser"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </h2>\r\n");
#nullable restore
#line 113 "/Views/Repository/Index.cshtml"
                            }

#line default
#line hidden
#nullable disable
            // repository-tree starts empty. The jsTree set-up in the script fills it from
            // TreeData, and the menu actions and event handlers find the tree through this id.
            WriteLiteral("\r\n\r\n                            <div id=\"repository-tree\">\r\n                            </div>\r\n                        </div>\r\n");
            // The #dragbar element's height and top position give the ghost bar its size while the
            // panes are resized.
            WriteLiteral("                        <div id=\"dragbar\">\r\n                        </div>\r\n");
#nullable restore
#line 120 "/Views/Repository/Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The detail pane is written in both modes. Its data-controller and data-action
            // attributes name Repository and Detail on the element.
            WriteLiteral("\r\n\r\n                    <div id=\"repository-detail-container\" class=\"overflow\">\r\n\r\n                        <div id=\"repository-detail\" data-controller=\"Repository\" data-action=\"Detail\">\r\n                        </div>\r\n                    </div>\r\n\r\n");
#nullable restore
#line 128 "/Views/Repository/Index.cshtml"
                     // The tree script sits inside one document-ready handler. The menu object,
                     // the hand flag and the jsTree set-up therefore share one function scope.
                     if (!key)
                    {
                        

#line default
#line hidden
#nullable disable
            // On load, the pane widths are restored from two localStorage entries holding the last
            // tree and detail percentages. When nothing is stored, the dragbar is placed from the
            // detail pane's current CSS width alone. localStorage returns strings, which the calc
            // expressions use as they are.
            WriteLiteral("\r\n                            <script>\r\n                                $(document).ready(function () {\r\n                                    if (localStorage.getItem(\"eainfoportt3.dragbar.repository-detail-container\") !== 0 && localStorage.getItem(\"eainfoportt3.dragbar.repository-detail-container\") !== null) {\r\n                                        if (localStorage.getItem(\"eainfoportt3.dragbar.repository-tree-container\") < 10) {\r\n                                            $('#repository-dragbar').css(\"right\", \"calc(\" + \"10% + 20px)\");\r\n                                            $('#repository-tree-container').css(\"width\", 90 + \"%\");\r\n                                            $('#repository-detail-container').css(\"width\", 10 + \"%\");\r\n                                        } else {\r\n                                            $('#repository-dragbar').css(\"right\", \"calc(\" + localStorage.getItem(\"eainfoportt3.dragbar.repository-detail-container\") + \"% + 20px)\");\r\n                     ");
            // Pressing on the dragbar starts a drag. A ghost bar is appended to body with the
            // #dragbar element's height and top and the detail pane's left edge. A document
            // mousemove handler then keeps the ghost bar's left at the pointer's pageX plus 2
            // pixels. dragging tells the mouseup handler that a resize is in progress.
            WriteLiteral("                       $('#repository-tree-container').css(\"width\", localStorage.getItem(\"eainfoportt3.dragbar.repository-tree-container\") + \"%\");\r\n                                            $('#repository-detail-container').css(\"width\", localStorage.getItem(\"eainfoportt3.dragbar.repository-detail-container\") + \"%\");\r\n                                        }\r\n                                    } else {\r\n\r\n                                        $('#repository-dragbar').css(\"right\", \"calc(\" + $('#repository-detail-container').css(\"width\") + \" + 20px)\");\r\n                                    }\r\n\r\n                                    var i = 0;\r\n                                    var dragging = false;\r\n                                    $('#repository-dragbar').mousedown(function (e) {\r\n                                        e.preventDefault();\r\n\r\n                                        dragging = true;\r\n                                        var main = $('#repository-detail-container');\r\n                                        var tree = $('#dragbar');\r\n                                        var ghostbar = $('<div>',\r\n                                            {\r\n                                 ");
            // On mouseup during a drag, the tree width is the ghost bar's left edge as a
            // percentage of the window width, with a floor of 10 percent. With the bar at 300 px
            // in a 1200 px window, the tree gets 25% and the detail pane 75%. At 60 px the 5% is
            // raised to 10%, and the detail pane gets 90%.
            WriteLiteral("               id: 'ghostbar',\r\n                                                css: {\r\n                                                    height: tree.outerHeight(),\r\n                                                    top: tree.offset().top,\r\n                                                    left: main.offset().left\r\n                                                }\r\n                                            }).appendTo('body');\r\n\r\n                                        $(document).mousemove(function (e) {\r\n                                            ghostbar.css(\"left\", e.pageX + 2);\r\n                                        });\r\n                                    });\r\n\r\n                                    $(document).mouseup(function (e) {\r\n                                        if (dragging) {\r\n                                            var percentage = ($('#ghostbar').offset().left / window.innerWidth) * 100;\r\n\r\n                                            if (percentage < 10) {");
            // Both widths are stored so the next load can restore them. The dragbar is then placed
            // 20 px beyond the detail pane's edge with calc, for example calc(75% + 20px) for a
            // 75% pane.
            WriteLiteral("\r\n                                                percentage = 10;\r\n                                            }\r\n\r\n                                            var mainPercentage = 100 - percentage;\r\n\r\n                                            $('#repository-tree-container').css(\"width\", percentage + \"%\");\r\n                                            $('#repository-detail-container').css(\"width\", mainPercentage + \"%\");\r\n\r\n                                            dragging = false;\r\n\r\n                                            localStorage.setItem(\"eainfoportt3.dragbar.repository-tree-container\", percentage);\r\n                                            localStorage.setItem(\"eainfoportt3.dragbar.repository-detail-container\", mainPercentage);\r\n                                            $('#repository-dragbar').css(\"right\", \"calc(\" + mainPercentage + \"% + 20px)\");\r\n\r\n                                ");
            // After the resize the ghost bar is removed. off('mousemove') without a handler
            // argument drops every jQuery mousemove handler bound on document, not only the one
            // added on mousedown.
            WriteLiteral("            $('#ghostbar').remove();\r\n                                            $(document).off('mousemove');\r\n                                        }\r\n                                    });\r\n\r\n                                    if ((false && Preference.Get(\"Variable.Repository.Tree.Visible\") === \"false\") || \"");
#nullable restore
#line 185 "/Views/Repository/Index.cshtml"
                                                                                                               // The C# side writes True when the model style lacks
                                                                                                               // the Tree flag. For a style without Tree the script
                                                                                                               // then compares "True" == "True", and the tree pane
                                                                                                               // is hidden on load.
                                                                                                               Write(!Model.ModelStyle.HasFlag(ModelStyle.Tree));

#line default
#line hidden
#nullable disable
            // Hiding the tree fades out its pane, flips the arrow icon and hides the switch and
            // the dragbar. It also keeps the detail width in a data-width property and stretches
            // the detail pane to 100%. Otherwise the visible preference is stored as true. The
            // editable state is then taken from the stored preference, and only the exact text
            // true turns editing on.
            WriteLiteral("\" == \"True\") {\r\n                                        $(\"#repository-tree-container\").fadeOut();\r\n                                        $(\"#repository-hide-unhide\").addClass(\"fa-angle-double-right\").removeClass(\"fa-angle-double-left\");\r\n\r\n                                        $(\"#enable-repository-enable-wrapper\").hide();\r\n                                        $(\"#repository-dragbar\").hide();\r\n\r\n                                        $(\"#repository-detail-container\").prop(\"data-width\", $(\"#repository-detail-container\").css(\"width\"));\r\n                                        $(\"#repository-detail-container\").css(\"width\", \"100%\");\r\n                                    } else {\r\n                                        Preference.Set(\"Variable.Repository.Tree.Visible\", true);\r\n                                    }\r\n\r\n                                    Repository.SetTreeEditable(Preference.Get(\"Variable.Repository.Tree.Editable\") === \"true\");\r\n\r\n             ");
            // RepositoryContextMenu.Loading is the jsTree contextmenu items callback. For each
            // right-clicked node it first recomputes creatable, editable and deletable, then
            // builds an object of entries chosen by node.original.type. The other members are
            // factories that each return one menu entry, given the node and whether a separator
            // comes before it.
            WriteLiteral("                       var RepositoryContextMenu = {\r\n                                        Loading: function (node) {\r\n                                            //console.log(");
#nullable restore
#line 202 "/Views/Repository/Index.cshtml"
                                                    Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? false : true);\r\n                                            node.original.creatable = \"");
#nullable restore
#line 203 "/Views/Repository/Index.cshtml"
                                                  // creatable keeps the server's value only when the
                                                  // edit licence is held and the model is not a
                                                  // personal view; both C# booleans are written as
                                                  // True or False and compared as strings. With a
                                                  // licence and IsPersonalView false, the test reads
                                                  // "True" == "True" && "False" == "False", so the
                                                  // node's own flag stays. Otherwise it becomes false.
                                                  Write(hasEditLicence);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"True\" && \"");
#nullable restore
#line 203 "/Views/Repository/Index.cshtml"
                                                                          // IsPersonalView is a C# bool written through Write,
                                                                          // so the script sees the text True or False and
                                                                          // never a JavaScript boolean.
                                                                          Write(Model.IsPersonalView);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"False\" ? /*(");
#nullable restore
#line 203 "/Views/Repository/Index.cshtml"
                                                                                                                 Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? false :*/ node.original.creatable/*)*/ : false;\r\n                                            node.original.editable = \"");
#nullable restore
#line 204 "/Views/Repository/Index.cshtml"
                                                 // editable is overwritten by the same licence and
                                                 // personal-view test. Every later check of the flag
                                                 // in the menu, including the reordering entries,
                                                 // therefore already includes it.
                                                 Write(hasEditLicence);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"True\" && \"");
#nullable restore
#line 204 "/Views/Repository/Index.cshtml"
                                                                         Write(Model.IsPersonalView);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"False\" ? /*(");
#nullable restore
#line 204 "/Views/Repository/Index.cshtml"
                                                                                                                Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? false :*/ node.original.editable/*)*/ : false;\r\n                                            node.original.deletable = \"");
#nullable restore
#line 205 "/Views/Repository/Index.cshtml"
                                                  // deletable gets the same treatment, so without the
                                                  // edit licence no Delete entry is offered for any
                                                  // node type.
                                                  Write(hasEditLicence);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"True\" && \"");
#nullable restore
#line 205 "/Views/Repository/Index.cshtml"
                                                                          Write(Model.IsPersonalView);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"False\" ? /*(");
#nullable restore
#line 205 "/Views/Repository/Index.cshtml"
                                                                                                                 Write(viewId);

#line default
#line hidden
#nullable disable
            // A Package always gets Open new window and Refresh package, and a read-only tree
            // returns just those two. In an editable tree the other entries depend on the node's
            // creatable, editable and deletable flags. Several also depend on the parent guid and
            // parent id tests written next to them.
            WriteLiteral(" != 0 ? false :*/ node.original.deletable/*)*/ : false;\r\n                                            if (node.original.type === \"Package\") {\r\n                                                var itemsPackage = {\r\n                                                    newWindow: RepositoryContextMenu.OpenNewWindow(node)\r\n                                                }\r\n\r\n                                                itemsPackage.refresh = RepositoryContextMenu.ForceRefresh(node, true);\r\n\r\n                                                if (!Repository.IsTreeEditable()) {\r\n                                                    return itemsPackage;\r\n                                                }\r\n                                                if (node.original.creatable) {\r\n                                                    itemsPackage.addPackage = ");
            // Add element, Add diagram and Add element file are offered only for a creatable
            // package that passes the parent guid test. Edit needs editable and passes the same
            // test.
            WriteLiteral("/*view != 0 ? false : */RepositoryContextMenu.AddPackage(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.creatable && node.original.parentGuid !== \"00000000-0000-0000-0000-000000000000\") {\r\n                                                    itemsPackage.addElement = RepositoryContextMenu.AddElement(node, true);\r\n                                                    itemsPackage.addDiagram = RepositoryContextMenu.AddDiagram(node, false);\r\n                                                    itemsPackage.addElementFile = RepositoryContextMenu.AddElementFile(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.editable && node.original.parentGuid !== \"00000000-0000-0000-0000-000000000000\") {\r\n                                                    itemsPackage.editArtefact = RepositoryContextMenu.EditArtefact(node, true);\r\n                                                }\r\n              ");
            // The first and last flags decide the reordering entries. They are set when tree data
            // arrives and again after every reorder. First and Previous appear only when the node
            // is not first among its siblings of the same type, and Next and Last only when it is
            // not last.
            WriteLiteral("                                  if (node.original.deletable && node.original.parentGuid !== \"00000000-0000-0000-0000-000000000000\" && node.original.parentid !== 0) {\r\n                                                    itemsPackage.deleteArtefact = RepositoryContextMenu.DeleteArtefact(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.first) {\r\n                                                    itemsPackage.first = RepositoryContextMenu.First(node, true);\r\n                                                    itemsPackage.before = RepositoryContextMenu.Previous(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.last) {\r\n                                                    itemsPackage.next = RepositoryContextMenu.Next(node, true);\r\n                                                    itemsPacka");
            WriteLiteral("ge.last = RepositoryContextMenu.Last(node, false);\r\n                                                }\r\n                                                if (node.original.creatable) {\r\n");
            // Cloning a package also needs its parent node to be creatable. get_node returns false
            // for an id the tree does not hold, and the parentNode check then adds no entry.
            WriteLiteral("                                                    var parentNode = $(\"#repository-tree\").jstree(true).get_node(node.original.parentGuid);\r\n                                                    if (parentNode && parentNode.original && parentNode.original.creatable) {\r\n                                                        itemsPackage.cloneEA = RepositoryContextMenu.ClonePackage(node, true);\r\n                                                    }\r\n                                                }\r\n                                                if (\"");
#nullable restore
#line 245 "/Views/Repository/Index.cshtml"
                                                   // XML export and import need the XMI exchange
                                                   // licence and a creatable package. In a view the C#
                                                   // viewId makes the entry's expression false; viewId
                                                   // 4, for example, writes 4 != 0 ? false : ... .
                                                   // jsTree leaves a false entry out of the menu.
                                                   Write(hasXMIExchangeLicence);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" == \"True\") {\r\n                                                    if (node.original.creatable) {\r\n                                                        itemsPackage.XMLExport = ");
#nullable restore
#line 247 "/Views/Repository/Index.cshtml"
                                                                             // With viewId 0 the written expression is 0 != 0 ?
                                                                             // false : RepositoryContextMenu.ExportXML(...), so
                                                                             // the export entry is built.
                                                                             Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? false :RepositoryContextMenu.ExportXML(node, true);\r\n                                                        itemsPackage.XMLImport = ");
#nullable restore
#line 248 "/Views/Repository/Index.cshtml"
                                                                             Write(viewId);

#line default
#line hidden
#nullable disable
            // A Diagram always gets Open new window, and gets Add Diagram to publication when the
            // publication licence is held. Both stay in a read-only tree, because the read-only
            // return comes after them.
            WriteLiteral(" != 0 ? false :RepositoryContextMenu.ImportXML(node, false);\r\n                                                    }\r\n                                                }\r\n\r\n\r\n                                                return itemsPackage;\r\n                                            }\r\n\r\n                                            if (node.original.type === \"Diagram\") {\r\n                                                var itemsDiagram = {\r\n                                                    newWindow: RepositoryContextMenu.OpenNewWindow(node),\r\n                                                };\r\n\r\n                                                if (\"");
#nullable restore
#line 259 "/Views/Repository/Index.cshtml"
                                                   Write(hasPublicationLicence);

#line default
#line hidden
#nullable disable
            // In an editable tree a diagram can be edited, deleted and reordered within its type
            // group, but offers no entry to add anything under it.
            WriteLiteral("\" == \"True\") {\r\n                                                    itemsDiagram.publication = RepositoryContextMenu.PublicationArtifact(node, true);\r\n                                                }\r\n\r\n                                                if (!Repository.IsTreeEditable()) {\r\n                                                    return itemsDiagram;\r\n                                                }\r\n                                                if (node.original.editable) {\r\n                                                    itemsDiagram.editArtefact = RepositoryContextMenu.EditArtefact(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.deletable) {\r\n                                                    itemsDiagram.deleteArtefact = RepositoryContextMenu.DeleteArtefact(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.first) {\r\n             ");
            // An Element offers editing, deletion and reordering. When creatable it also offers
            // entries to add child elements, diagrams, attributes and operations, plus a Clone
            // entry.
            WriteLiteral("                                       itemsDiagram.first = RepositoryContextMenu.First(node, true);\r\n                                                    itemsDiagram.before = RepositoryContextMenu.Previous(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.last) {\r\n                                                    itemsDiagram.next = RepositoryContextMenu.Next(node, true);\r\n                                                    itemsDiagram.last = RepositoryContextMenu.Last(node, false);\r\n                                                }\r\n\r\n                                                return itemsDiagram;\r\n                                            }\r\n\r\n                                            if (node.original.type === \"Element\") {\r\n                                                var itemsElement = {\r\n                                                    newWindow: RepositoryContextMenu.OpenNewWindow(node)\r\n                                                }\r\n\r\n                   ");
            WriteLiteral("                             if (!Repository.IsTreeEditable()) {\r\n                                                    return itemsElement;\r\n                                                }\r\n\r\n                                                if (node.original.creatable) {\r\n                                                    itemsElement.addElement = RepositoryContextMenu.AddElement(node, true);\r\n                                                    itemsElement.addDiagram = RepositoryContextMenu.AddDiagram(node, false);\r\n                                                    itemsElement.addAttribute = RepositoryContextMenu.AddAttribute(node, true);\r\n                                                    itemsElement.addOperation = RepositoryContextMenu.AddOperation(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable) {\r\n                                                    itemsElement.editArtefact = RepositoryContextMenu.Ed");
            WriteLiteral("itArtefact(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.deletable) {\r\n                                                    itemsElement.deleteArtefact = RepositoryContextMenu.DeleteArtefact(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.first) {\r\n                                                    itemsElement.first = RepositoryContextMenu.First(node, true);\r\n                                                    itemsElement.before = RepositoryContextMenu.Previous(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.last) {\r\n                                                    itemsElement.next = RepositoryContextMenu.Next(node, true);\r\n                                                    item");
            // Operation and Attribute nodes have the same shape: Open new window, then in an
            // editable tree Edit, Delete and the reordering entries. They offer no add or clone
            // entries.
            WriteLiteral("sElement.last = RepositoryContextMenu.Last(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.creatable) {\r\n                                                    itemsElement.cloneEA = RepositoryContextMenu.CloneElement(node, true);\r\n                                                }\r\n\r\n                                                return itemsElement;\r\n                                            }\r\n\r\n                                            if (node.original.type === \"Operation\") {\r\n                                                var itemsElement = {\r\n                                                    newWindow: RepositoryContextMenu.OpenNewWindow(node)\r\n                                                }\r\n\r\n                                                if (!Repository.IsTreeEditable()) {\r\n                                                    return itemsElement;\r\n          ");
            WriteLiteral("                                      }\r\n\r\n                                                if (node.original.editable) {\r\n                                                    itemsElement.editArtefact = RepositoryContextMenu.EditArtefact(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.deletable) {\r\n                                                    itemsElement.deleteArtefact = RepositoryContextMenu.DeleteArtefact(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.first) {\r\n                                                    itemsElement.first = RepositoryContextMenu.First(node, true);\r\n                                                    itemsElement.before = RepositoryContextMenu.Previous(node, false);\r\n                                                }\r\n\r\n    ");
            WriteLiteral("                                            if (node.original.editable && !node.original.last) {\r\n                                                    itemsElement.next = RepositoryContextMenu.Next(node, true);\r\n                                                    itemsElement.last = RepositoryContextMenu.Last(node, false);\r\n                                                }\r\n\r\n                                                return itemsElement;\r\n                                            }\r\n\r\n                                            if (node.original.type === \"Attribute\") {\r\n                                                var itemsElement = {\r\n                                                    newWindow: RepositoryContextMenu.OpenNewWindow(node)\r\n                                                }\r\n\r\n                                                if (!Repository.IsTreeEditable()) {\r\n                                                    return itemsElement;\r\n                                                }\r\n\r\n        ");
            WriteLiteral("                                        if (node.original.editable) {\r\n                                                    itemsElement.editArtefact = RepositoryContextMenu.EditArtefact(node, true);\r\n                                                }\r\n\r\n                                                if (node.original.deletable) {\r\n                                                    itemsElement.deleteArtefact = RepositoryContextMenu.DeleteArtefact(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !node.original.first) {\r\n                                                    itemsElement.first = RepositoryContextMenu.First(node, true);\r\n                                                    itemsElement.before = RepositoryContextMenu.Previous(node, false);\r\n                                                }\r\n\r\n                                                if (node.original.editable && !n");
            // Each reordering factory returns an entry with an icon, a label and an action. The
            // action covers the tree with Loading.Start, clears hand, and asks Tree_ChangePosition
            // to move the node on the server before the tree itself changes.
            WriteLiteral("ode.original.last) {\r\n                                                    itemsElement.next = RepositoryContextMenu.Next(node, true);\r\n                                                    itemsElement.last = RepositoryContextMenu.Last(node, false);\r\n                                                }\r\n\r\n                                                return itemsElement;\r\n                                            }\r\n                                        },\r\n\r\n                                        First: function (node, separator) {\r\n                                            return {\r\n                                                icon: \"fad fa-chevron-double-up\",\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 353 "/Views/Repository/Index.cshtml"
                                                  // Menu labels are localized at render time and
                                                  // written inside double-quoted JavaScript strings.
                                                  Write(Localizer["First"]);

#line default
#line hidden
#nullable disable
            // hand is cleared before the request. The move_node call made after a successful reply
            // then does not also reach Tree_Move through the move_node.jstree handler. It is set back
            // when the reply is in, since a refused or failed request makes no move that would reset it.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#repository-tree\"), { line: false });\r\n\r\n                                                    hand = false;\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 360 "/Views/Repository/Index.cshtml"
                                                         // First, Previous, Next and Last all call the same
                                                         // Tree_ChangePosition action and differ only in the
                                                         // position literal they send. The tree is changed
                                                         // only after a reply with a true status.
                                                         Write(Url.Action("Tree_ChangePosition", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            guid: node.id,\r\n                                                            position: ");
#nullable restore
#line 364 "/Views/Repository/Index.cshtml"
                                                                  // First sends position 0. Previous sends 1, Next 2
                                                                  // and Last 3, each written as a bare number in the
                                                                  // request data.
                                                                  Write(0);

#line default
#line hidden
#nullable disable
            // The reply is read in a fixed order. A truthy error gives the system error, then a
            // truthy perm gives the permission warning, then a missing or false status gives the
            // cannot-move warning. Only a true status applies the move. A non-200 success reply
            // also gives the system error.
            WriteLiteral("\r\n                                            }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            if (!(data.error === undefined || !data.error)) {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                            } else if (!(data.perm === undefined || !data.perm)) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 371 "/Views/Repository/Index.cshtml"
                                                                           // The permission and cannot-move warnings are
                                                                           // localized on the server and inserted into the
                                                                           // script as fixed text.
                                                                           Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                            } else if (data.status === undefined || !data.status) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 373 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["Impossible to move"]);

#line default
#line hidden
#nullable disable
            // After success, the node is moved before the first sibling of its own type, found as
            // the first match among the parent's children. Then first and last are recomputed for
            // every sibling by comparing its type with its neighbours. For types Package, Package,
            // Element, Element the flags become first, last, first, last.
            WriteLiteral("\");\r\n                                                            } else if (data.status !== undefined && data.status) {\r\n                                                                Notify.success(lbl_successfullySaved);\r\n\r\n                                                                var nodeTo = null;\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    if (nodeTo === null && $(\"#repository-tree\").jstree(true).get_node(value).original.type === node.original.type) {\r\n                                                                        nodeTo = $(\"#repository-tree\").jstree(true).get_node(value);\r\n                                                                    }\r\n                                                                });\r\n\r\n                                                                $(\"#repository-tree\").jstree(\"move_node\"" +
                ", node, nodeTo, \"before\");\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.last = false;\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[i" +
                "ndex]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                    }\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true");
            WriteLiteral(").get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                    }\r\n                                                                });\r\n                                                            } else {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                 ");
            // hand is set back and the overlay removed on both the done and the fail paths, so a
            // failed request still leaves the tree usable. The fail path changes nothing in the
            // tree.
            WriteLiteral("           }\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                                        }\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.error(lbl_systemError);\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        Last: function (node, separator) {\r\n                                            return {\r\n       ");
            WriteLiteral("                                         icon: \"fad fa-chevron-double-down\",\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 415 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Last"]);

#line default
#line hidden
#nullable disable
            // Last works like First, with its own icon, label and position value.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#repository-tree\"), { line: false });\r\n\r\n                                                    hand = false;\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 422 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Tree_ChangePosition", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            guid: node.id,\r\n                                                            position: ");
#nullable restore
#line 426 "/Views/Repository/Index.cshtml"
                                                                  // Last sends position 3; the tree is updated only if
                                                                  // the server reports a true status.
                                                                  Write(3);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                            }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            if (!(data.error === undefined || !data.error)) {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                            } else if (!(data.perm === undefined || !data.perm)) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 433 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                            } else if (data.status === undefined || !data.status) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 435 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["Impossible to move"]);

#line default
#line hidden
#nullable disable
            // Here the search has no null check, so nodeTo ends as the last sibling of the node's
            // type, and the node is moved after it. The flag recompute that follows is the same as
            // for First.
            WriteLiteral("\");\r\n                                                            } else if (data.status !== undefined && data.status) {\r\n                                                                Notify.success(lbl_successfullySaved);\r\n\r\n                                                                var nodeTo = null;\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(value).original.type === node.original.type) {\r\n                                                                        nodeTo = $(\"#repository-tree\").jstree(true).get_node(value);\r\n                                                                    }\r\n                                                                });\r\n\r\n                                                                $(\"#repository-tree\").jstree(\"move_node\", node, nodeTo, \"after\");\r\n\r\n                                ");
            WriteLiteral("                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.last = false;\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                 ");
            WriteLiteral("                                           $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                    }\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n        ");
            WriteLiteral("                                                                   $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                    }\r\n                                                                });\r\n                                                            } else {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                            }\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                     ");
            WriteLiteral("                   }\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.error(lbl_systemError);\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        Previous: function (node, separator) {\r\n                                            return {\r\n                                                icon: \"fad fa-chevron-up\",\r\n                                                separator_before: separator,\r\n                             ");
            WriteLiteral("                   label: \"");
#nullable restore
#line 477 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Previous"]);

#line default
#line hidden
#nullable disable
            // Previous moves the node one place up. After success, nodeTo is the id just before
            // the node among its parent's children. The entry is offered only when the node is not
            // first of its type, so that index is at least 1 and the neighbour has the same type.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#repository-tree\"), { line: false });\r\n\r\n                                                    hand = false;\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 484 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Tree_ChangePosition", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            guid: node.id,\r\n                                                            position: ");
#nullable restore
#line 488 "/Views/Repository/Index.cshtml"
                                                                  // Previous sends position 1; its reply is read with
                                                                  // the same error, perm, status order as First.
                                                                  Write(1);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                            }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            if (!(data.error === undefined || !data.error)) {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                            } else if (!(data.perm === undefined || !data.perm)) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 495 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                            } else if (data.status === undefined || !data.status) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 497 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["Impossible to move"]);

#line default
#line hidden
#nullable disable
            // The node's last flag is cleared before the move, and the loop after the move sets
            // every sibling's first and last flags again from the new order.
            WriteLiteral("\");\r\n                                                            } else if (data.status !== undefined && data.status) {\r\n                                                                Notify.success(lbl_successfullySaved);\r\n\r\n                                                                var nodeTo = null;\r\n\r\n                                                                $(\"#repository-tree\").jstree(true).get_node(node.id).original.last = false;\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    if (value == node.id) {\r\n                                                                        nodeTo = $(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1];\r\n                                                                    }\r\n  ");
            WriteLiteral("                                                              });\r\n\r\n                                                                $(\"#repository-tree\").jstree(\"move_node\", node, nodeTo, \"before\");\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.last = false;\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[");
            WriteLiteral("index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                    }\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1] !== undefined) {\r\n                                                                        if ($(\"#repositor");
            WriteLiteral("y-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                    }\r\n                                                                });\r\n                                                            } else {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                   ");
            WriteLiteral("         }\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                                        }\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.error(lbl_systemError);\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        Next: function (node, separator) {\r\n                                            return {\r\n                             ");
            WriteLiteral("                   icon: \"fad fa-chevron-down\",\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 542 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Next"]);

#line default
#line hidden
#nullable disable
            // Next mirrors Previous. nodeTo is the id just after the node, and the node is placed
            // after that neighbour. The entry requires the node not to be last of its type, so
            // that neighbour is of the same type.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#repository-tree\"), { line: false });\r\n\r\n                                                    hand = false;\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 549 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Tree_ChangePosition", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            guid: node.id,\r\n                                                            position: ");
#nullable restore
#line 553 "/Views/Repository/Index.cshtml"
                                                                  // Next sends position 2.
                                                                  Write(2);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                            }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            if (!(data.error === undefined || !data.error)) {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                            } else if (!(data.perm === undefined || !data.perm)) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 560 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                            } else if (data.status === undefined || !data.status) {\r\n                                                                Notify.warning(\"");
#nullable restore
#line 562 "/Views/Repository/Index.cshtml"
                                                                           Write(Localizer["Impossible to move"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                            } else if (data.status !== undefined && data.status) {\r\n                                                                Notify.success(lbl_successfullySaved);\r\n\r\n                                                                var nodeTo = null;\r\n\r\n                                                                $(\"#repository-tree\").jstree(true).get_node(node.id).original.last = false;\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    if (value == node.id) {\r\n                                                                        nodeTo = $(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1];\r\n                                                                    }\r\n  ");
            WriteLiteral("                                                              });\r\n\r\n                                                                $(\"#repository-tree\").jstree(\"move_node\", node, nodeTo, \"after\");\r\n\r\n                                                                $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n                                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.last = false;\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1] !== undefined) {\r\n                                                                        if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[");
            WriteLiteral("index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                                    }\r\n\r\n                                                                    if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1] !== undefined) {\r\n                                                                        if ($(\"#repositor");
            WriteLiteral("y-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index]).original.type) {\r\n                                                                            $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                                    }\r\n                                                                });\r\n                                                            } else {\r\n                                                                Notify.warning(lbl_systemError);\r\n                                                   ");
            // PublicationArtifact opens the envelope creation page for the diagram in a new tab.
            // window.open returns null when the browser blocks the pop-up, and the user then gets
            // the localized AllowPopup alert.
            WriteLiteral("         }\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                                        }\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.error(lbl_systemError);\r\n\r\n                                                        hand = true;\r\n                                                        Loading.Stop($(\"#repository-tree\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        PublicationArtifact: function (node, separator) {\r\n                                            return {\r\n                             ");
            WriteLiteral("                   label: \"");
#nullable restore
#line 604 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add Diagram to publication"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                separator_before: separator,\r\n                                                action: function (obj, data) {\r\n                                                    var win = window.open('/Publication/EnvelopeCreate?guid=' + node.id, '_blank');\r\n                                                    if (win) {\r\n                                                        win.focus();\r\n                                                    } else {\r\n                                                        alert(\"");
#nullable restore
#line 610 "/Views/Repository/Index.cshtml"
                                                         // The pop-up warning is localized on the server and
                                                         // passed to alert as a fixed string.
                                                         Write(Localizer["AllowPopup"]);

#line default
#line hidden
#nullable disable
            // Refresh package sets Variable.Repository.Force before refresh_node, so the TreeData
            // requests made for this refresh carry force=true. The refresh_node.jstree handler
            // resets it to false once the refresh has finished.
            WriteLiteral("\");\r\n                                                    }\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        ForceRefresh: function (node, separator) {\r\n                                            return {\r\n                                                label: \"");
#nullable restore
#line 616 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Refresh package"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                separator_before: separator,\r\n                                                action: function (obj, data) {\r\n                                                    Variable.Repository.Force = true;\r\n\r\n                                                    $(\"#repository-tree\").jstree(true).refresh_node(node.id);\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        OpenNewWindow: function (node) {\r\n                                            return {\r\n                                                label: \"");
#nullable restore
#line 624 "/Views/Repository/Index.cshtml"
                                                  Write(SharedLocalizer["Open new window"]);

#line default
#line hidden
#nullable disable
            // Open new window opens Repository Index with only the node guid in the query and no
            // view id, whatever viewId is.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.open(\"");
#nullable restore
#line 626 "/Views/Repository/Index.cshtml"
                                                            Write(Url.Action("Index", "Repository"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?guid=\" + node.id);\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddPackage: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 632 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add package"]);

#line default
#line hidden
#nullable disable
            // The add entries navigate to Model Add with the node as Guid and a fixed Type. In a
            // view the URL also carries View: with viewId 3, a node with id ID goes to
            // Add?Guid=ID&Type=Package&View=3. With viewId 0 it goes to Add?Guid=ID&Type=Package.
            // The path before the query comes from Url.Action.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 634 "/Views/Repository/Index.cshtml"
                                                        // viewId is compared in the browser, but as a fixed
                                                        // number, so the ternary always takes the same
                                                        // branch for a given render.
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 \r\n                                                        ? \"");
#nullable restore
#line 635 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 635 "/Views/Repository/Index.cshtml"
                                                                                  // The parameter names are C# string literals passed
                                                                                  // through Write, which HTML-encodes them. Plain
                                                                                  // ASCII names like these come out unchanged.
                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                        + \"&");
#nullable restore
#line 636 "/Views/Repository/Index.cshtml"
                                                       Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 636 "/Views/Repository/Index.cshtml"
                                                                 Write("Package");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&");
#nullable restore
#line 636 "/Views/Repository/Index.cshtml"
                                                                                                 Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 636 "/Views/Repository/Index.cshtml"
                                                                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    : \"");
#nullable restore
#line 637 "/Views/Repository/Index.cshtml"
                                                     Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 637 "/Views/Repository/Index.cshtml"
                                                                              Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                    + \"&");
#nullable restore
#line 638 "/Views/Repository/Index.cshtml"
                                                   Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 638 "/Views/Repository/Index.cshtml"
                                                             Write("Package");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddElement: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 644 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add element"]);

#line default
#line hidden
#nullable disable
            // Add element builds the same URL shape with Type=Element. Packages and elements offer
            // it.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 646 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 \r\n                                                        ? \"");
#nullable restore
#line 647 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 647 "/Views/Repository/Index.cshtml"
                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                        + \"&");
#nullable restore
#line 648 "/Views/Repository/Index.cshtml"
                                                       Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 648 "/Views/Repository/Index.cshtml"
                                                                 Write("Element");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&");
#nullable restore
#line 648 "/Views/Repository/Index.cshtml"
                                                                                                 Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 648 "/Views/Repository/Index.cshtml"
                                                                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    : \"");
#nullable restore
#line 649 "/Views/Repository/Index.cshtml"
                                                     Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 649 "/Views/Repository/Index.cshtml"
                                                                              Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                    + \"&");
#nullable restore
#line 650 "/Views/Repository/Index.cshtml"
                                                   Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 650 "/Views/Repository/Index.cshtml"
                                                             Write("Element");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddDiagram: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 656 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add diagram"]);

#line default
#line hidden
#nullable disable
            // Add diagram uses Type=Diagram. Packages and elements offer it; diagrams themselves
            // do not.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 658 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 \r\n                                                        ? \"");
#nullable restore
#line 659 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 659 "/Views/Repository/Index.cshtml"
                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                        + \"&");
#nullable restore
#line 660 "/Views/Repository/Index.cshtml"
                                                       Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 660 "/Views/Repository/Index.cshtml"
                                                                 Write("Diagram");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&");
#nullable restore
#line 660 "/Views/Repository/Index.cshtml"
                                                                                                 Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 660 "/Views/Repository/Index.cshtml"
                                                                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    : \"");
#nullable restore
#line 661 "/Views/Repository/Index.cshtml"
                                                     Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 661 "/Views/Repository/Index.cshtml"
                                                                              Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                    + \"&");
#nullable restore
#line 662 "/Views/Repository/Index.cshtml"
                                                   Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 662 "/Views/Repository/Index.cshtml"
                                                             Write("Diagram");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddAttribute: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 668 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add attribute"]);

#line default
#line hidden
#nullable disable
            // Add attribute uses Type=Attribute and is offered only on Element nodes.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 670 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 \r\n                                                        ? \"");
#nullable restore
#line 671 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 671 "/Views/Repository/Index.cshtml"
                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                        + \"&");
#nullable restore
#line 672 "/Views/Repository/Index.cshtml"
                                                       Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 672 "/Views/Repository/Index.cshtml"
                                                                 Write("Attribute");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&");
#nullable restore
#line 672 "/Views/Repository/Index.cshtml"
                                                                                                  Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 672 "/Views/Repository/Index.cshtml"
                                                                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    : \"");
#nullable restore
#line 673 "/Views/Repository/Index.cshtml"
                                                     Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 673 "/Views/Repository/Index.cshtml"
                                                                              Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                    + \"&");
#nullable restore
#line 674 "/Views/Repository/Index.cshtml"
                                                   Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 674 "/Views/Repository/Index.cshtml"
                                                             Write("Attribute");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddOperation: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 680 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add operation"]);

#line default
#line hidden
#nullable disable
            // Add operation uses Type=Operation and, like Add attribute, appears only on Element
            // nodes.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 682 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 \r\n                                                        ? \"");
#nullable restore
#line 683 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 683 "/Views/Repository/Index.cshtml"
                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                        + \"&");
#nullable restore
#line 684 "/Views/Repository/Index.cshtml"
                                                       Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 684 "/Views/Repository/Index.cshtml"
                                                                 Write("Operation");

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&");
#nullable restore
#line 684 "/Views/Repository/Index.cshtml"
                                                                                                  Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 684 "/Views/Repository/Index.cshtml"
                                                                                                                  Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                                    : \"");
#nullable restore
#line 685 "/Views/Repository/Index.cshtml"
                                                     Write(Url.Action("Add", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 685 "/Views/Repository/Index.cshtml"
                                                                              Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id\r\n                                                    + \"&");
#nullable restore
#line 686 "/Views/Repository/Index.cshtml"
                                                   Write("Type");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 686 "/Views/Repository/Index.cshtml"
                                                             Write("Operation");

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        AddElementFile: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 692 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Add element file"]);

#line default
#line hidden
#nullable disable
            // Add element file goes to Model AddElementFile with the node as ParentGuid only.
            // Unlike the other add entries, it carries no View parameter whatever viewId is.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = \"");
#nullable restore
#line 694 "/Views/Repository/Index.cshtml"
                                                                        Write(Url.Action("AddElementFile", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 694 "/Views/Repository/Index.cshtml"
                                                                                                        Write("ParentGuid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id;\r\n                                                }\r\n                                            }\r\n                                        },\r\n                                        EditArtefact: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 700 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Edit"]);

#line default
#line hidden
#nullable disable
            // Edit goes to Model Edit with Guid and, in a view, View. With viewId 5 the URL is
            // Edit?Guid=ID&View=5.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? \"");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                              Write(Url.Action("Edit", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                                                               Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id + \"&");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                                                                                          Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                                                                                                                           Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" : \"");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                        Write(Url.Action("Edit", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 702 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                         Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id);\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        DeleteArtefact: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 708 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Delete"]);

#line default
#line hidden
#nullable disable
            // Delete navigates straight to Model Delete with the same Guid and View parameters as
            // Edit. The page asks nothing before it leaves.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    window.location.href = (");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                        Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? \"");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                Write(Url.Action("Delete", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                                                 Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id + \"&");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                                                                            Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                                                                                                             Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" : \"");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                          Write(Url.Action("Delete", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 710 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                           Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + node.id);\r\n                                                }\r\n                                            }\r\n                                        },\r\n                                        ClonePackage: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 716 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Clone"]);

#line default
#line hidden
#nullable disable
            // Package cloning requests CloneArtefact, as a GET since no type is given, with the
            // node as eaGuid and modelType Package, under an overlay on detailPageContainer. On a
            // 200 reply it navigates to Repository Index for the guid named in the reply, adding
            // View in a view.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#detailPageContainer\"), { line: false });\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 720 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("CloneArtefact", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            eaGuid: node.id,\r\n                                                            modelType: \"Package\"\r\n                                                        }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            window.location.href = (");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? \"");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                              Write(Url.Action("Index", "Repository"));

#line default
#line hidden
#nullable disable
            // The reply must carry guid. The new location is built from data.guid and not from the
            // node that was cloned.
            WriteLiteral("?modelType=Package&");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                                                                      Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + data.guid + \"&");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                                                                                                             Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                              Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" : \"");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                            Write(Url.Action("Index", "Repository"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?modelType=Package&");
#nullable restore
#line 727 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                                                                        Write("Guid");

#line default
#line hidden
#nullable disable
            // A success reply with a status other than 200 shows the system error and the page
            // stays where it is. The overlay is removed on every path.
            WriteLiteral("=\" + data.guid);\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                                        }\r\n\r\n                                                        Loading.Stop($(\"#detailPageContainer\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.error(lbl_systemError);\r\n\r\n                                                        Loading.Stop($(\"#detailPageContainer\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n                                        CloneElement: function (node, separator) {\r\n                      ");
            WriteLiteral("                      return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 748 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Clone"]);

#line default
#line hidden
#nullable disable
            // Element cloning works like package cloning with modelType Element. A failed request,
            // though, shows the clone permission warning instead of the system error.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#detailPageContainer\"), { line: false });\r\n\r\n                                                    $.ajax({\r\n                                                        url: \"");
#nullable restore
#line 752 "/Views/Repository/Index.cshtml"
                                                         Write(Url.Action("CloneArtefact", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                                        dataType: \"json\",\r\n                                                        data: {\r\n                                                            eaGuid: node.id,\r\n                                                            modelType: \"Element\"\r\n                                                        }\r\n                                                    }).done(function (data, textStatus, jqXHR) {\r\n                                                        if (jqXHR.status === 200) {\r\n                                                            window.location.href = (");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" != 0 ? \"");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                              Write(Url.Action("Index", "Repository"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?modelType=Element&");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                                                                    Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + data.guid + \"&");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                                                                                                           Write("View");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + ");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                            Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" : \"");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                           Write(Url.Action("Index", "Repository"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?modelType=Element&");
#nullable restore
#line 759 "/Views/Repository/Index.cshtml"
                                                                                                                                                                                                                                                                                      Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + data.guid);\r\n                                                        } else {\r\n                                                            Notify.warning(lbl_systemError);\r\n                                                        }\r\n\r\n                                                        Loading.Stop($(\"#detailPageContainer\"));\r\n                                                    }).fail(function () {\r\n                                                        Notify.warning(\"");
#nullable restore
#line 765 "/Views/Repository/Index.cshtml"
                                                                   Write(Localizer["You havent permission for clone"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                        Loading.Stop($(\"#detailPageContainer\"));\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        ImportXML: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 773 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Import XML"]);

#line default
#line hidden
#nullable disable
            // Opening the import dialog first resets both baseline boxes. When the target package
            // is a baseline it checks both, and disables the visible box unless the user owns the
            // node. The node id then goes into the hidden guid input, so the posted form names the
            // target package.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    $(\"#importXmlBaseline\").prop(\"checked\", false);\r\n                                                    $(\"#importXmlBaselineDisabled\").prop(\"checked\", false);\r\n                                                    $(\"#importXmlBaseline\").removeAttr(\"disabled\");\r\n\r\n                                                    if (node.original.baseline) {\r\n                                                        $(\"#importXmlBaseline\").prop(\"checked\", true);\r\n                                                        $(\"#importXmlBaselineDisabled\").prop(\"checked\", true);\r\n\r\n                                                        if (!node.original.owner) {\r\n                                                            $(\"#importXmlBaseline\").attr(\"disabled\", \"disabled\");\r\n                                                        }\r\n                                                    }\r\n\r\n                                                    $(\"#import");
            WriteLiteral("XmlGuid\").val(node.id);\r\n\r\n                                                    Modal.Open(\"#dialog-xml-import\", {\r\n                                                        width: 400,\r\n                                                        title: \"");
#nullable restore
#line 792 "/Views/Repository/Index.cshtml"
                                                           Write(Localizer["XML Import"]);

#line default
#line hidden
#nullable disable
            // The dialog opens 400 pixels wide with the localized XML Import title.
            WriteLiteral("\"\r\n                                                    });\r\n                                                }\r\n                                            }\r\n                                        },\r\n\r\n                                        ExportXML: function (node, separator) {\r\n                                            return {\r\n                                                separator_before: separator,\r\n                                                label: \"");
#nullable restore
#line 800 "/Views/Repository/Index.cshtml"
                                                  Write(Localizer["Export XML"]);

#line default
#line hidden
#nullable disable
            // Export navigates to ExportPackageToXML with the package guid. Loading.Stop runs in
            // the same call right after location.href is set, so the overlay shows only for an
            // instant.
            WriteLiteral("\",\r\n                                                action: function (obj, data) {\r\n                                                    Loading.Start($(\"#detailPageContainer\"), { line: false });\r\n                                                    window.location.href = \"");
#nullable restore
#line 802 "/Views/Repository/Index.cshtml"
                                                                        Write(Url.Action("ExportPackageToXML", "Repository"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 802 "/Views/Repository/Index.cshtml"
                                                                                                             Write("Guid");

#line default
#line hidden
#nullable disable
            // this.submit() is the form element's native method and does not raise the submit
            // event again, so the handler runs once per submission and shows the overlay on
            // detailPageContainer.
            WriteLiteral("=\" + node.id;\r\n                                                    Loading.Stop($(\"#detailPageContainer\"));\r\n                                                }\r\n                                            }\r\n                                        }\r\n                                    };\r\n                                    $(\'#form-ImportXML\').submit(function (e) {\r\n                                        e.preventDefault(); // don\'t submit multiple times\r\n                                        this.submit(); // use the native submit method of the form element\r\n                                        Loading.Start($(\"#detailPageContainer\"), { line: false });\r\n                                    });\r\n");
#nullable restore
#line 811 "/Views/Repository/Index.cshtml"
                                      

#line default
#line hidden
#nullable disable
            // dnd is pushed onto the shared plugin list before jsTree is created, which enables
            // drag-and-drop. hand is declared with var in the same ready handler as
            // RepositoryContextMenu, so the reordering actions above and the move_node handler
            // below share this one variable. check_callback true lets the script's own move_node,
            // create_node and delete_node calls through.
            WriteLiteral("\r\n                        Variable.Repository.Tree.Plugins.push(\"dnd\");\r\n\r\n                        var hand = true;\r\n\r\n                        $(\"#repository-tree\").jstree({\r\n                            core: {\r\n                                check_callback: true,\r\n                                multiple: false,\r\n                                data: function(node, callBack) {\r\n                                    $.ajax({\r\n                                        url: \"");
#nullable restore
#line 821 "/Views/Repository/Index.cshtml"
                                         // Children come from Repository TreeData whenever jsTree
                                         // needs them. The root, whose jsTree id is #, is
                                         // requested with an empty guid instead.
                                         Write(Url.Action("TreeData", "Repository"));

#line default
#line hidden
#nullable disable
            // deep and force are read from Variable.Repository when each request is made. Refresh
            // package therefore affects only the requests made while Force is true.
            WriteLiteral("\",\r\n                                        dataType: \"json\",\r\n                                        data: {\r\n                                            guid: node.id === \"#\" ? \"\" : node.id,\r\n                                            deep: Variable.Repository.Deep,\r\n                                            force: Variable.Repository.Force,\r\n                                            view: ");
#nullable restore
#line 827 "/Views/Repository/Index.cshtml"
                                             // viewId goes into the request as a number literal,
                                             // so without a view parameter every tree request
                                             // sends view 0.
                                             Write(viewId);

#line default
#line hidden
#nullable disable
            // Each TreeData item is mapped onto the fields that jsTree and the menu read. id is
            // the guid. The text and the stereotype are HTML-encoded, the stereotype put before the
            // text in escaped angle brackets, so stereotype "table" with text "A<B" becomes
            // "&lt;&lt;table&gt;&gt;A&lt;B". children is true whenever nodes is not null; jsTree
            // then shows an expander and fetches that node's children when it is opened. The view
            // and permission flags turn null into false.
            WriteLiteral(",\r\n                                        }\r\n                                    }).done(function(data, textStatus, jqXHR) {\r\n                                        if (jqXHR.status === 200) {\r\n                                            var type = \"\";\r\n                                            var i = 0;\r\n\r\n                                            $.each(data, function (index, value) {\r\n                                                data[index].id = data[index].guid;\r\n                                                data[index].text = (data[index].stereotype === null ? \"\" : \"&lt;&lt;\" + htmlEncode(data[index].stereotype) + \"&gt;&gt;\") + htmlEncode(data[index].text);\r\n                                                data[index].icon = !data[index].icon ? \"\" : \"/images/icon/\" + data[index].icon + \".png\";\r\n                                                data[index].children = data[index].nodes === null ? false : true;\r\n                                                data[index].typ");
            // owner and baseline stay on the node for the ImportXML action to read. Missing view
            // and permission flags default to false. The reply is taken in display order, since
            // the first and last flags below depend on neighbouring items.
            WriteLiteral(@"e = data[index].type;
                                                data[index].lock = data[index].lock;

                                                data[index].owner = data[index].owner;

                                                data[index].addToRepositoryView = data[index].addToRepositoryView === null ? false : data[index].addToRepositoryView;
                                                data[index].removeFromRepositoryView = data[index].removeFromRepositoryView === null ? false : data[index].removeFromRepositoryView;

                                                data[index].creatable = data[index].creatable === null ? false : data[index].creatable;
                                                data[index].editable = data[index].creatable === null ? false : data[index].creatable;
                                                data[index].deletable = data[index].deletable === null ? false : data[index].deletable;
                                                data[index].baseline = data[index].baseline === null ? false : data[index].baseline;

                                       ");
            // first marks where a run of one type starts and last where it ends. For items
            // Package, Package, Diagram, the first Package is first only, the second last only,
            // and the lone Diagram is both first and last. These flags decide which reordering
            // entries the menu shows.
            WriteLiteral(@"         data[index].first = false;
                                                data[index].last = false;

                                                if (type != data[index].type) {
                                                    type = data[index].type;

                                                    data[index].first = true;
                                                }

                                                if (index + 1 < data.length) {
                                                    if (data[index + 1].type != data[index].type) {
                                                        data[index].last = true;
                                                    }
                                                } else {
                                                    data[index].last = true;
                                                }
                                            });

                 ");
            // callBack hands the mapped items to jsTree. The global DataFirst flag is cleared
            // after the first successful load. A non-200 success or a failed request shows a
            // notice and never calls callBack.
            WriteLiteral(@"           callBack(data);

                                            if (EaInfoportT3.Repository.DataFirst) {
                                                EaInfoportT3.Repository.DataFirst = false;
                                            }
                                        } else {
                                            Notify.warning(lbl_systemError);
                                        }
                                    }).fail(function() {
                                        Notify.error(lbl_systemError);
                                    });
                                }
                            },
                            plugins: Variable.Repository.Tree.Plugins,
                            dnd: {
                                is_draggable: function (node) { return Repository.IsTreeEditable() /*&& ");
#nullable restore
#line 897 "/Views/Repository/Index.cshtml"
                                                                                                     // is_draggable is asked when a drag starts, so
                                                                                                     // turning the editable state on or off changes
                                                                                                     // whether nodes can be dragged from the next drag
                                                                                                     // on.
                                                                                                     Write(viewId);

#line default
#line hidden
#nullable disable
            // Right-clicking a node calls RepositoryContextMenu.Loading for its entries. Only one
            // node can be selected at a time. A selection pushes a history entry only when a click
            // caused it, so selections made by script, such as activate_node on the requested
            // guid, add no entry.
            WriteLiteral(" == 0*/; },\r\n                            },\r\n                            contextmenu: {\r\n                                items: RepositoryContextMenu.Loading\r\n                            }\r\n                        }).on(\"changed.jstree\", function(obj, data) {\r\n                            if (data.action === \"select_node\" && (data.event !== undefined && data.event.type === \"click\")) {\r\n");
            WriteLiteral("                                if (");
#nullable restore
#line 903 "/Views/Repository/Index.cshtml"
                                   // Outside a view the history URL is /Repository?guid=ID. In a
                                   // view it also gets &view=N, and the state object carries the
                                   // view id.
                                   Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral(" == 0) {\r\n                                    var state = { guid: data.node.id};\r\n                                    var url = \"/Repository?guid=\" + data.node.id;\r\n                                    var title = \"");
#nullable restore
#line 906 "/Views/Repository/Index.cshtml"
                                            // The same localized page title becomes the title of
                                            // every history entry pushed here.
                                            Write(ViewData["Title"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n                                    History.pushState(state, title, url);\r\n                                }\r\n                                else {\r\n                                    History.pushState(\r\n                                        {\r\n                                            guid: data.node.id,\r\n                                            view: ");
#nullable restore
#line 913 "/Views/Repository/Index.cshtml"
                                             Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                        },\r\n                                        \"");
#nullable restore
#line 915 "/Views/Repository/Index.cshtml"
                                         Write(ViewData["Title"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                                        \"/Repository?guid=\" + data.node.id + \"&view=\" + ");
#nullable restore
#line 916 "/Views/Repository/Index.cshtml"
                                                                   Write(viewId);

#line default
#line hidden
#nullable disable
            // When the global ForceReload flag is set, closing a node deletes its children,
            // creates a node under it and marks it as not loaded, so the next open fetches its
            // children from TreeData again. When the global Status flag is set, both opening and
            // closing save the tree state.
            WriteLiteral("\r\n                                    );\r\n                                }\r\n                            }\r\n                        }).on(\"close_node.jstree\", function(obj, data) {\r\n                            if(EaInfoportT3.Repository.ForceReload) {\r\n                                $(\"#repository-tree\").jstree(true).delete_node(data.node.children);\r\n                                $(\"#repository-tree\").jstree(true).create_node(data.node.id, true);\r\n\r\n                                data.node.state.loaded = false;\r\n                            }\r\n\r\n                            if(EaInfoportT3.Repository.Status) {\r\n                                $(\"#repository-tree\").jstree(true).save_state();\r\n                            }\r\n                        }).on(\"open_node.jstree\", function(obj, data) {\r\n                            if(EaInfoportT3.Repository.Status) {\r\n                                $(\"#repository-tree\").jstree(true).save_state();\r\n                            }\r\n   ");
            // The move_node handler deals with drops made by the user and returns early while the
            // tree is read-only. With hand true it posts the new parent and position to Tree_Move
            // and keeps the node, old parent and old position so the move can be undone. With hand
            // false the move came from the script itself; it is not posted, and hand is set back
            // to true.
            WriteLiteral("                     }).on(\"refresh_node.jstree\", function(obj, data) {\r\n                            Variable.Repository.Force = false;\r\n                        }).on(\"move_node.jstree\", function (e, data) {\r\n                            debugger;\r\n                            if (!Repository.IsTreeEditable()) {\r\n                                return false;\r\n                            }\r\n                            if (hand) {\r\n                                Loading.Start($(\"#repository-tree\"), { line: false });\r\n\r\n                                var guid = data.node;\r\n                                var old_parent = data.old_parent;\r\n                                var old_position = data.old_position;\r\n\r\n                                $.ajax({\r\n                                    url: \"");
#nullable restore
#line 947 "/Views/Repository/Index.cshtml"
                                     // Tree_Move receives the node id, the new parent id and the
                                     // new index exactly as jsTree reports them in the move_node
                                     // event.
                                     Write(Url.Action("Tree_Move", "Model"));

#line default
#line hidden
#nullable disable
            // complete becomes true only when the server reports a true status. Every other
            // outcome, including error, permission and cannot-move replies, leads to the move
            // being undone in the tree.
            WriteLiteral("\",\r\n                                    dataType: \"json\",\r\n                                    data: {\r\n                                        guid: data.node.id,\r\n                                        parent_guid: data.parent,\r\n                                        position: data.position\r\n                                    }\r\n                                }).done(function (data, textStatus, jqXHR) {\r\n                                    var complete = false;\r\n                                    if (jqXHR.status === 200) {\r\n                                        if (!(data.error === undefined || !data.error)) {\r\n                                            Notify.warning(lbl_systemError);\r\n                                        } else if (!(data.perm === undefined || !data.perm)) {\r\n                                            Notify.warning(\"");
#nullable restore
#line 960 "/Views/Repository/Index.cshtml"
                                                       Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                        } else if (data.status === undefined || !data.status) {\r\n                                            Notify.warning(\"");
#nullable restore
#line 962 "/Views/Repository/Index.cshtml"
                                                       Write(Localizer["Impossible to move"]);

#line default
#line hidden
#nullable disable
            // On success, the node goes first among its kind, as the server put it; hand is false
            // for that move, so it is not posted again (jsTree makes no move, and fires no event,
            // when the node is first already, hence hand = true after it). The first/last flags are
            // recomputed among the new parent's children and then among the old parent's children.
            // The reordering entries in both places then match the new layout.
            WriteLiteral("\");\r\n                                        } else if (data.status !== undefined && data.status) {\r\n                                            Notify.success(lbl_successfullySaved);\r\n\r\n                                            complete = true;\r\n\r\n                                            var nodeTo = null;\r\n                                            var node = $(\"#repository-tree\").jstree(true).get_node(guid);\r\n\r\n                                            $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                if (nodeTo === null && $(\"#repository-tree\").jstree(true).get_node(value).original.type === node.original.type) {\r\n                                                    nodeTo = $(\"#repository-tree\").jstree(true).get_node(value);\r\n                                                }\r\n                                            });\r\n\r\n                      ");
            WriteLiteral("                      hand = false;\r\n                                            $(\"#repository-tree\").jstree(\"move_node\", node, nodeTo, \"before\");\r\n                                            hand = true;\r\n\r\n                                            $.each($(\"#repository-tree\").jstree(true).get_node(node.parent).children, function (index, value) {\r\n                                                $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n                                                $(\"#repository-tree\").jstree(true).get_node(value).original.last = false;\r\n\r\n                                                if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1] !== undefined) {\r\n                                                    if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node(value).original.type) {\r\n                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n       ");
            WriteLiteral("                                             }\r\n                                                } else {\r\n                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                }\r\n\r\n                                                if ($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1] !== undefined) {\r\n                                                    if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(node.parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node(value).original.type) {\r\n                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                    }\r\n                                                } else {\r\n                                                    $(\"#repository-tree\").jstree(true).get_node(val" +
            "ue).original.last = true;\r\n                                                }\r\n                                            });\r\n\r\n                                            $.each($(\"#repository-tree\").jstree(true).get_node(old_parent).children, function (index, value) {\r\n                                                $(\"#repository-tree\").jstree(true).get_node(value).original.first = false;\r\n\r\n                                                if ($(\"#repository-tree\").jstree(true).get_node(old_parent).children[index - 1] !== undefined) {\r\n                                                    if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(old_parent).children[index - 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node(value).original.t" +
            "ype) {\r\n                                                        $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                    }\r\n                                                } else {\r\n                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.first = true;\r\n                                                }\r\n\r\n                                                if ($(\"#repository-tree\").jstree(true).get_node(old_parent).children[index + 1] !== undefined) {\r\n                                                    if ($(\"#repository-tree\").jstree(true).get_node($(\"#repository-tree\").jstree(true).get_node(old_parent).children[index + 1]).original.type !== $(\"#repository-tree\").jstree(true).get_node(value).original.type) {\r\n   ");
            // The undo clears hand before moving the node back to its old parent and position. The
            // move_node event it raises then takes the else branch, which sets hand back to true,
            // instead of posting a second Tree_Move.
            WriteLiteral("                                                     $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                    }\r\n                                                } else {\r\n                                                    $(\"#repository-tree\").jstree(true).get_node(value).original.last = true;\r\n                                                }\r\n                                            });\r\n                                        } else {\r\n                                            Notify.warning(lbl_systemError);\r\n                                        }\r\n                                    } else {\r\n                                        Notify.warning(lbl_systemError);\r\n                                    }\r\n\r\n                                    if (!complete) {\r\n                                        hand = false;\r\n\r\n                                        $(\"#r");
            // A failed request undoes the move the same way and shows the system error. The second
            // ready handler follows jsTree drags that leave the tree: over the diagram image or an
            // image map an Element shows the ok icon, and anything else shows the error icon.
            WriteLiteral("epository-tree\").jstree(\"move_node\", guid, old_parent, old_position);\r\n                                    }\r\n\r\n                                    Loading.Stop($(\"#repository-tree\"));\r\n                                }).fail(function () {\r\n                                    hand = false;\r\n\r\n                                    $(\"#repository-tree\").jstree(\"move_node\", guid, old_parent, old_position);\r\n\r\n                                    Notify.error(lbl_systemError);\r\n\r\n                                    Loading.Stop($(\"#repository-tree\"));\r\n                                });\r\n                            } else {\r\n                                hand = true;\r\n                            }\r\n                        });\r\n                                           });\r\n\r\n\r\n                                            $(function () {\r\n                                            $(document)\r\n                                                .on(\'dnd_move.vakata\', function (e, data) {\r\n                                                    debugger;\r\n                                                    var t = $(data.event.target);\r\n                                                    if (!t.closest(\'.jstree\').length) {\r\n                                                        if ((t.closest(\'#repository-diagram-image\').length || t.closest(\'.imageMap\').length) && data.data.origin.get_node(data.element).original.type === \"Element\") {\r\n    ");
            // Dropping an Element outside the tree, onto the diagram image or an image map, asks
            // AddElementOnDiagram to place it on the diagram shown, under an overlay on the
            // repository container.
            WriteLiteral("                                                        data.helper.find(\'.jstree-icon\').removeClass(\'jstree-er\').addClass(\'jstree-ok\');\r\n                                                        }\r\n                                                        else {\r\n                                                            data.helper.find(\'.jstree-icon\').removeClass(\'jstree-ok\').addClass(\'jstree-er\');\r\n                                                        }\r\n                                                    }\r\n                                                })\r\n                                                .on(\'dnd_stop.vakata\', function (e, data) {\r\n                                                    var t = $(data.event.target);\r\n                                                    if (!t.closest(\'.jstree\').length) {\r\n                                                        if ((t.closest(\'#repository-diagram-image\').length || t.closest(\'.imageMap\').length) && data.data.origin.get_node(data.element).original.type === ");
            WriteLiteral("\"Element\") {\r\n                                                            Loading.Start($(\".repository-container\"), { line: false });\r\n\r\n                                                            $.ajax({\r\n                                                                    url: \"");
#nullable restore
#line 1023 "/Views/Repository/Index.cshtml"
                                                                     // AddElementOnDiagram receives the element guid, the
                                                                     // diagram guid and the left and top values computed
                                                                     // from the drop point.
                                                                     Write(Url.Action("AddElementOnDiagram", "Model"));

#line default
#line hidden
#nullable disable
            // The diagram guid and both offsets come from data attributes of the
            // #repository-diagram-image found next to the drop target, and both offsets are
            // divided by Variable.Repository.Diagram.Scale.Width. With data-offset-left 100, scale
            // 2, pageX 500 and the image at x 200, left is -50 + 300 = 250. With data-offset-top
            // 40, pageY 300 and the image at y 100, top is 20 - 200 = -180.
            WriteLiteral("\",\r\n                                                                    dataType: \"json\",\r\n                                                                    data: {\r\n                                                                        elementGuid: data.data.origin.get_node(data.element).id,\r\n                                                                        diagramGuid: t.parent(\"div\").find(\"#repository-diagram-image\").attr(\"data-guid\"),\r\n                                                                        left: parseInt(- (parseInt(t.parent(\"div\").find(\"#repository-diagram-image\").attr(\"data-offset-left\")) / Variable.Repository.Diagram.Scale.Width) + (data.event.pageX - $(\'#repository-diagram-image\').offset().left)),\r\n                                                                        top: parseInt((parseInt(t.parent(\"div\").find(\"#repository-diagram-image\").attr(\"");
            WriteLiteral("data-offset-top\")) / Variable.Repository.Diagram.Scale.Width) - (data.event.pageY - $(\'#repository-diagram-image\').offset().top)),\r\n                                                                    }\r\n                                                                }).done(function (data, textStatus, jqXHR) {\r\n                                                                    var complete = false;\r\n                                                                    if (jqXHR.status === 200) {\r\n                                                                        if (!(data.error === undefined || !data.error)) {\r\n                                                                            Notify.warning(lbl_systemError);\r\n                                                                        } else if (!(data.perm === undefined || !data.perm)) {\r\n                                                                            Notify.warning(\"");
#nullable restore
#line 1038 "/Views/Repository/Index.cshtml"
                                                                                       Write(Localizer["You havent permission"]);

#line default
#line hidden
#nullable disable
            // duplicate is checked after error and perm and before status. On success the detail
            // pane is reloaded for the same diagram through Repository.TreeDetail with its guid.
            WriteLiteral("\");\r\n                                                                        } else if (!(data.duplicate === undefined || !data.duplicate)) {\r\n                                                                            Notify.warning(\"");
#nullable restore
#line 1040 "/Views/Repository/Index.cshtml"
                                                                                       Write(Localizer["Duplicate on Diagram"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                                        } else if (data.status !== undefined && data.status) {\r\n                                                                            Notify.success(lbl_successfullySaved);\r\n\r\n\r\n                                                                            Repository.TreeDetail( { data: { guid: t.parent(\"div\").find(\"#repository-diagram-image\").attr(\"data-guid\")} } );\r\n\r\n                                                                        } else {\r\n                                                                            Notify.warning(lbl_systemError);\r\n                                                                        }\r\n                                                                    } else {\r\n                                                                        Notify.warning(lbl_systemError);\r\n                                                                    }\r\n\r\n                          ");
            // The overlay on the repository container is removed on the done and fail paths alike.
            WriteLiteral("                                          Loading.Stop($(\".repository-container\"));\r\n                                                                }).fail(function () {\r\n                                                                    Notify.error(lbl_systemError);\r\n\r\n                                                                    Loading.Stop($(\".repository-container\"));\r\n                                                                });\r\n                                                        }\r\n                                                    }\r\n                                                });\r\n\r\n                                            });\r\n\r\n                            </script>\r\n                        ");
#nullable restore
#line 1082 "/Views/Repository/Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // This second script is written in both modes. generateRepositoryTree opens the tree
            // step by step toward node_guid: each ListData reply names a guid, which is loaded and
            // opened. The function then calls itself with that guid as the new parent, until a
            // reply's guid equals node_guid.
            WriteLiteral("                    <script>\r\n                        $(document).ready(function () {\r\n                                                var generateRepositoryTree = function (node_guid, parent) {\r\n                                                   $.ajax({\r\n                                                       url: \"");
#nullable restore
#line 1086 "/Views/Repository/Index.cshtml"
                                                        // Each step of the walk is one request to ListData
                                                        // on the Repository controller.
                                                        Write(Url.Action("ListData", "Repository"));

#line default
#line hidden
#nullable disable
            // root is the parent under which the current step looks, starting as the empty string
            // from the loaded.jstree call; deep and the view id travel with every step.
            WriteLiteral("\",\r\n                                                       data: {\r\n                                                           root: parent,\r\n                                                           guid: node_guid,\r\n                                                           deep: Variable.Repository.Deep,\r\n                                                           view: ");
#nullable restore
#line 1091 "/Views/Repository/Index.cshtml"
                                                            Write(viewId);

#line default
#line hidden
#nullable disable
            // An empty parent is mapped to jsTree's root id #. When the parent's child count
            // differs from data.tree.length and the returned node is not yet in the tree, the
            // parent's children are deleted.
            WriteLiteral(",\r\n                                                       }\r\n                                                   }).done(function (data, textStatus, jqXHR) {\r\n                                                       if (jqXHR.status === 200) {\r\n                                                           if (parent === \"\") {\r\n                                                               parent = \"#\";\r\n                                                           }\r\n\r\n                                                           if ($(\"#repository-tree\").jstree(true).get_node(parent).children.length != data.tree.length && !$(\"#repository-tree\").jstree(true).get_node(data.guid)) {\r\n                                                               $(\"#repository-tree\").jstree(true).delete_node($(\"#repository-tree\").jstree(true).get_node(parent).children);\r\n             ");
            // Reaching the target activates it, which pushes no history entry because there is no
            // click event. It also hides open notices and scrolls the node into view after 2000
            // ms. Otherwise the returned node is loaded and then opened.
            WriteLiteral("                              }\r\n\r\n                                                           if (data.guid === node_guid) {\r\n                                                               $(\"#repository-tree\").jstree(true).activate_node(data.guid);\r\n\r\n                                                               Notify.hideAll();\r\n                                                               setTimeout(\r\n                                                                   function () {\r\n                                                                       var elmnt = document.getElementById(data.guid);\r\n                                                                       elmnt.scrollIntoView();\r\n                                                                   }, 2000);\r\n\r\n                                                           } else {\r\n                                                               $(\"#repository-tree\").jstree(true).load_node(data.guid, function () {\r\n     ");
            // The walk continues only when the parent's child count now equals data.tree.length
            // and the returned node exists. A mismatch therefore ends the walk where it is instead
            // of repeating the same step.
            WriteLiteral("                                                              $(\"#repository-tree\").jstree(true).open_node(data.guid, function () {\r\n                                                                       if ($(\"#repository-tree\").jstree(true).get_node(parent).children.length == data.tree.length) {\r\n                                                                           if ($(\"#repository-tree\").jstree(true).get_node(data.guid)) {\r\n                                                                               generateRepositoryTree(node_guid, data.guid);\r\n                                                                           }\r\n                                                                       }\r\n                                                                   });\r\n                                                               });\r\n                                                           }\r\n                                                       } else {\r\n                                         ");
            WriteLiteral("                  Notify.warning(\"");
#nullable restore
#line 1131 "/Views/Repository/Index.cshtml"
                                                                              // A success reply with a status other than 200 shows
                                                                              // the shared System error text as a warning, and a
                                                                              // failed request shows the same text as an error.
                                                                              Write(SharedLocalizer["System error"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                       }\r\n                                                   }).fail(function (data, textStatus) {\r\n                                                       Notify.error(\"");
#nullable restore
#line 1134 "/Views/Repository/Index.cshtml"
                                                                Write(SharedLocalizer["System error"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n                                                   });\r\n                                   }\r\n\r\n");
#nullable restore
#line 1138 "/Views/Repository/Index.cshtml"
                         // When key is present, its value is written into the page as the script
                         // string Variable.Repository.Key, after JavaScript escaping.
                         if (Url.ActionContext.HttpContext.Request.Query.ContainsKey("key"))
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
            WriteLiteral(" Variable.Repository.Key = \"");
#nullable restore
#line 1140 "/Views/Repository/Index.cshtml"
                                                 // JsStringContent escapes the query value for a
                                                 // JavaScript string literal, so quotes or a closing
                                                 // script tag in it cannot end the string early.
                                                 // Write then HTML-encodes the escaped text.
                                                 Write(JsStringContent((string)Url.ActionContext.HttpContext.Request.Query["key"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n");
#nullable restore
#line 1141 "/Views/Repository/Index.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n");
#nullable restore
#line 1144 "/Views/Repository/Index.cshtml"
                     // In key mode the detail for the guid in the query is loaded at once together
                     // with the key. No tree exists there whose loaded event could start it.
                     if (key)
                    {
                        // Casting the StringValues to string gives null when key has no value and
                        // joins repeated keys with commas.
                        var keyValue = (string) Url.ActionContext.HttpContext.Request.Query["key"];

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
            WriteLiteral(" debugger;\r\n                            ");
            WriteLiteral(" Repository.TreeDetail( { data: { guid: \"");
#nullable restore
#line 1147 "/Views/Repository/Index.cshtml"
                                                              // A missing guid gives null, which JsStringContent
                                                              // passes through and Write writes as nothing, so the
                                                              // script receives an empty guid string.
                                                              Write(JsStringContent((string)Url.ActionContext.HttpContext.Request.Query["guid"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" , key: \"");
#nullable restore
#line 1147 "/Views/Repository/Index.cshtml"
                                                                                                           Write(JsStringContent(keyValue));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" } } );\r\n");
#nullable restore
#line 1148 "/Views/Repository/Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The loaded.jstree handler runs once jsTree has loaded its root. Only a request with
            // guid writes a body into it, so without guid the handler does nothing.
            WriteLiteral("\r\n                                               $(\"#repository-tree\")\r\n                                                   .on(\'loaded.jstree\', function (e, data) {\r\n\r\n");
#nullable restore
#line 1152 "/Views/Repository/Index.cshtml"
                     if (Url.ActionContext.HttpContext.Request.Query.ContainsKey("guid"))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            ");
            // With guid present, the detail of that artefact is shown first, with the view id and
            // Model.Type, and then the tree is opened down to it from the root.
            WriteLiteral(" Repository.TreeDetail( { data: { guid: \"");
#nullable restore
#line 1154 "/Views/Repository/Index.cshtml"
                                                              Write(JsStringContent((string)Url.ActionContext.HttpContext.Request.Query["guid"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", view: \"");
#nullable restore
#line 1154 "/Views/Repository/Index.cshtml"
                                                                                                         Write(viewId);

#line default
#line hidden
#nullable disable
            WriteLiteral("\", type: \"");
#nullable restore
#line 1154 "/Views/Repository/Index.cshtml"
                                                                                                                         Write(Model.Type);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"} } );\r\n                                                    ");
            WriteLiteral(" generateRepositoryTree(\"");
#nullable restore
#line 1155 "/Views/Repository/Index.cshtml"
                                                                         // The same escaped guid starts the walk, with an
                                                                         // empty string as the first parent so the search
                                                                         // begins at the root.
                                                                         Write(JsStringContent((string)Url.ActionContext.HttpContext.Request.Query["guid"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", \"\");\r\n");
#nullable restore
#line 1156 "/Views/Repository/Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The closing brackets end the loaded.jstree handler and the second ready handler. The
            // repository-container div closes after the script.
            WriteLiteral("                                                   });\r\n\r\n                                   });\r\n                    </script>\r\n                </div>\r\n");
#nullable restore
#line 1161 "/Views/Repository/Index.cshtml"
                 // A non-empty ErrorMessage is shown as a notice once the page loads, and the
                 // message itself is the localizer key. Contains is case-sensitive: "Import
                 // Success" gives a success notice, while "Import success" gives an error notice.
                 if (!String.IsNullOrEmpty(Model.ErrorMessage))
                {
                    if (Model.ErrorMessage.Contains("Success"))
                    {

#line default
#line hidden
#nullable disable
            // The success notice is written as a small inline script, so it runs when the browser
            // reaches it in the page.
            WriteLiteral("                    <script>Notify.success(\"");
#nullable restore
#line 1164 "/Views/Repository/Index.cshtml"
                                       Write(Localizer[Model.ErrorMessage]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");</script>\r\n");
#nullable restore
#line 1165 "/Views/Repository/Index.cshtml"
                    }
                    else
                    {

#line default
#line hidden
#nullable disable
            // Every message without the exact text Success becomes an error notice.
            WriteLiteral("                    <script>Notify.error(\"");
#nullable restore
#line 1168 "/Views/Repository/Index.cshtml"
                                       Write(Localizer[Model.ErrorMessage]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");</script>\r\n");
#nullable restore
#line 1169 "/Views/Repository/Index.cshtml"
                    }
                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 1171 "/Views/Repository/Index.cshtml"
 // Closes the container, body and html opened by the key block at the top. Both blocks test the
 // same key flag, so they pair up.
 if (key)
{

#line default
#line hidden
#nullable disable
            WriteLiteral("    ");
            WriteLiteral("</div>\r\n    ");
            WriteLiteral(" </body>\r\n    ");
            WriteLiteral(" </html>\r\n");
#nullable restore
#line 1176 "/Views/Repository/Index.cshtml"
}

#line default
#line hidden
#nullable disable
            // htmlEncode is declared at top level, outside the ready handlers, so the TreeData
            // callback can reach it. Setting innerText and reading innerHTML escapes &, < and >,
            // so "a<b&c" becomes "a&lt;b&amp;c". A line break in the text comes back as "<br>".
            WriteLiteral("\r\n<script>\r\n    function htmlEncode(value) {\r\n    const element = document.createElement(\'div\');\r\n    element.innerText = value;\r\n    return element.innerHTML;\r\n}\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        private static string JsStringContent(string value)
        {
            return value == null ? null : JavaScriptEncoder.Default.Encode(value);
        }
        /// <summary>
        /// Properties marked RazorInject are set from dependency injection when the page is
        /// activated, before ExecuteAsync runs. default! only quiets nullable analysis until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; } = default!;
        /// <summary>
        /// SharedLocalizer supplies the texts shared across pages, here Cancel, XML Import, Open
        /// new window and System error. Its results are HTML content, which Write appends without
        /// encoding them again.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<ApplicationUser> SignInManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<ApplicationUser> UserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; } = default!;
#nullable disable
        /// <summary>
        /// IViewLocalizer looks keys up in resources tied to this view's path. Most labels and
        /// notices written into the script come from it, including the title.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
#nullable restore
        /// <summary>
        /// PortalLicence answers the four licence questions asked at the start of ExecuteAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
#nullable disable
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Url supplies the route-based action URLs. Through ActionContext.HttpContext it also
        /// gives the request whose query string drives key, view and guid.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html renders the _Head partial in key mode and the antiforgery field inside the import
        /// form.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<RepositoryIndexModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
