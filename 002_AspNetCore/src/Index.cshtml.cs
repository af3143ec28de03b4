[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Search_Index), @"mvc.1.0.view", @"/Views/Search/Index.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Identity;
    using Calvovia.AspNetCore;
    using Calvovia.AspNetCore.Model;
    using Calvovia.AspNetCore.Search;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.Enumeration;

    #nullable restore
    #line default
    #line hidden
    #nullable disable
    /// <summary>
    /// These two attributes pair a SHA1 hash with the markup file and with the shared imports file
    /// at the listed paths, so the runtime can tell whether this class still matches those files.
    /// Each hash must stay with its own path.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"272aac4919523e1b199f7b97817622d7e8f328a7", @"/Views/Search/Index.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Search_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<SearchMV>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page into the current output in one pass. Literal markup goes out
        /// through WriteLiteral. Model and localizer values go out through Write or
        /// WriteAttributeValue. Each dynamic attribute is framed by a BeginWriteAttribute and
        /// EndWriteAttribute pair. The order of these calls is therefore the order of the HTML, and
        /// no call can be moved without also moving its markup. The messages partial is the only
        /// awaited step.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 3 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
  
    // Both ViewData keys are set before any markup is written, so a layout that renders after this
    // body can read them. The title comes from the Title resource of the Search controller's
    // localizer, not from the view-scoped Localizer used further down.
    ViewData["Title"] = SearchLocalizer["Title"];
    ViewData["HtmlClass"] = "Calvovia";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div>\r\n    ");
#nullable restore
#line 9 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The partial named by GlobalCshtmlPages.Messages receives Model.Message as its model. Its output
// is awaited and lands between the opening div and the tab strip, above every tab.
Write(await Html.PartialAsync(GlobalCshtmlPages.Messages, Model.Message));

#line default
#line hidden
#nullable disable
            // Opens the Bootstrap tab strip. The headers written by the next loop go inside it,
            // and they are tied to the panes written later only by matching id and href text, not
            // by position.
            WriteLiteral(@"

    <ul class=""nav nav-tabs"" role=""tablist"">
");
#nullable restore
#line 12 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
         // First pass over BundleData writes one header per entry, in list order. An empty list
         // writes an empty strip and, because the pane loop walks the same list, no panes either.
         // BundleData[0] is read only inside the loop bodies, so an empty list never reaches that
         // index. Duplicate entries give duplicate headers with identical ids.
         foreach (var bundle in Model.BundleData)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <li class=\"nav-item\">\r\n                <a");
            // The anchor id is the bundle text followed by -tabpanel. With bundle Simple the
            // anchor gets id Simple-tabpanel and href #Simple-tab, and the pane written later for
            // Simple carries id Simple-tab. It is the href, not this id, that connects header and
            // pane.
            BeginWriteAttribute("id", " id=\"", 371, "\"", 392, 2);
#nullable restore
#line 15 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The bundle text is written as a non-literal value, so it is HTML-encoded inside the quotes. The
// same raw text also serves as the resource key for the header label below.
WriteAttributeValue("", 376, bundle, 376, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 383, "-tabpanel", 383, 9, true);
            EndWriteAttribute();
            // The class list always starts with nav-link. The second value appends active when the
            // condition below holds and nothing otherwise, and Bootstrap uses that class to mark
            // the current header.
            BeginWriteAttribute("class", " class=\"", 393, "\"", 524, 2);
            WriteAttributeValue("", 401, "nav-link", 401, 8, true);
#nullable restore
#line 15 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// && binds tighter than ||, so this reads Kind matches bundle || (Kind is None && bundle is
// the first entry). The bundle text is compared ordinally with the enum name, so "simple" does not
// match Simple. With Kind = None and BundleData = ["Extend", "Simple"], only the Extend tab is
// active.
WriteAttributeValue(" ", 409, Model.Kind.ToString() == bundle || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "active" : "", 410, 114, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The href is # followed by the bundle text and -tab. With data-toggle set to tab,
            // Bootstrap reads this href as the selector of the pane to show, so it has to produce
            // the same text as the pane ids written in the second loop.
            BeginWriteAttribute("href", " href=\"", 525, "\"", 544, 3);
            WriteAttributeValue("", 532, "#", 532, 1, true);
#nullable restore
#line 15 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 533, bundle, 533, 7, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 540, "-tab", 540, 4, true);
            EndWriteAttribute();
            // role=tab and data-toggle=tab are the hooks Bootstrap's tab behaviour looks for.
            // Without data-toggle the anchor is a plain in-page link.
            WriteLiteral(" role=\"tab\" data-toggle=\"tab\">\r\n                    ");
#nullable restore
#line 16 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
               // The visible label is looked up in the Search controller's resources with the
               // bundle text as the key, so each BundleData value needs an entry there. When no
               // entry exists, the localizer returns the key itself, so the raw bundle text is
               // shown.
               Write(SearchLocalizer[bundle]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </a>\r\n            </li>\r\n");
#nullable restore
#line 19 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Closes the tab strip and opens the container that Bootstrap expects around the
            // panes. The m-3 class only adds margin.
            WriteLiteral("    </ul>\r\n\r\n    <div class=\"tab-content m-3\">\r\n");
#nullable restore
#line 22 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
         // Second pass over the same list writes the panes in the same order as the headers. Each
         // bundle is compared ordinally against the names Simple, Extend, Diagram, Path and Guid.
         // An entry that matches none of them, such as None or a name in different case, gets a
         // header above but no pane here.
         foreach (var bundle in Model.BundleData)
        {
            // The Simple and Extend branches write the same form. They differ only in the
            // SearchType name used for ids and for the hidden Kind value, and in the note text. A
            // change to one usually has to be repeated in the other.
            if (SearchType.Simple.ToString() == bundle)
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <div");
            // The pane id is the enum name followed by -tab, here Simple-tab, which is what the
            // header href #Simple-tab points at. SearchType.Simple.ToString() is used instead of
            // bundle, but the branch is entered only when the two strings are equal.
            BeginWriteAttribute("id", " id=\"", 873, "\"", 910, 2);
#nullable restore
#line 25 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 878, SearchType.Simple.ToString(), 878, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 906, "-tab", 906, 4, true);
            EndWriteAttribute();
            // The pane classes are tab-pane and fade, plus show active for the starting pane.
            // Because && binds tighter than ||, the condition reads Kind is Simple, or Kind is
            // None and this is the first bundle. Example: Kind Path with BundleData [Simple,
            // Extend] makes no header and no pane active, so every pane stays faded out until a
            // header is clicked.
            BeginWriteAttribute("class", " class=\"", 911, "\"", 1054, 3);
            WriteAttributeValue("", 919, "tab-pane", 919, 8, true);
            WriteAttributeValue(" ", 927, "fade", 928, 5, true);
#nullable restore
#line 25 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue(" ", 932, Model.Kind == SearchType.Simple || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "show active" : "", 933, 121, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" role=\"tabpanel\">\r\n");
#nullable restore
#line 26 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                     // The using block writes the opening form tag now and the closing tag when
                     // the block ends, so everything written before its closing brace belongs to
                     // this form. The action URL is routed to List on Search, and GET puts every
                     // field into the query string. Each pane owns a separate form, so a submit
                     // sends only that pane's fields.
                     using (Html.BeginForm("List", "Search", FormMethod.Get))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"hidden\"");
            // The hidden field's name comes from nameof, so it always equals the model property
            // name Kind and stays in step if SearchMV.Kind is renamed. Model binding in the List
            // action can then find it.
            BeginWriteAttribute("name", " name=\"", 1267, "\"", 1295, 1);
#nullable restore
#line 28 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 1274, nameof(Model.Kind), 1274, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 1296, "\"", 1332, 1);
#nullable restore
#line 28 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The value is the enum name, so a submit from this pane sends Kind=Simple. That value is how the
// List action tells the panes apart.
WriteAttributeValue("", 1304, SearchType.Simple.ToString(), 1304, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            // The note is read from Localizer, which is scoped to this view's own resources.
            // Labels such as Phrase, Exact and CaseSensitivity come from the Search controller's
            // resources instead.
            WriteLiteral("                        <div class=\"alert alert-info btn-group\" role=\"alert\">\r\n                            <div>\r\n                                <i class=\"fad fa-info-circle\"></i>\r\n                            </div>\r\n\r\n                            <span class=\"pl-2\">\r\n                                ");
#nullable restore
#line 38 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(Localizer["Simple_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </span>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            // The label's for value is the enum name joined to Phrase with no separator, giving
            // SimplePhrase. It must equal the id of the text box below, so that clicking the label
            // focuses that box. Ids stay unique across panes because each pane uses its own
            // prefix.
            BeginWriteAttribute("for", " for=\"", 1845, "\"", 1902, 2);
#nullable restore
#line 43 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 1851, SearchType.Simple.ToString(), 1851, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1879, "Phrase", 1879, 23, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 44 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["Phrase"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <input type=\"text\"");
            BeginWriteAttribute("id", " id=\"", 2066, "\"", 2122, 2);
#nullable restore
#line 47 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 2071, SearchType.Simple.ToString(), 2071, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2099, "Phrase", 2099, 23, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 2123, "\"", 2153, 1);
#nullable restore
#line 47 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// Every pane names its text box Phrase, so the query always carries a Phrase parameter whichever
// form is submitted. Only the prefixed ids tell the panes' inputs apart.
WriteAttributeValue("", 2130, nameof(Model.Phrase), 2130, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 2154, "\"", 2216, 1);
#nullable restore
#line 47 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The phrase is echoed back only into the pane whose type matches Model.Kind, so the other tabs
// open empty. Under None no pane is prefilled. The value is written as a non-literal attribute
// value, so it is HTML-encoded.
WriteAttributeValue("", 2162, Model.Kind == SearchType.Simple ? Model.Phrase : "", 2162, 54, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // autocomplete=off asks the browser not to offer its saved entries for the phrase box.
            WriteLiteral(" class=\"form-control\" autocomplete=\"off\">\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 2378, "\"", 2434, 2);
#nullable restore
#line 52 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 2384, SearchType.Simple.ToString(), 2384, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2412, "Exact", 2412, 22, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 53 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["Exact"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <a class=\"text-info\" data-toggle=\"popover-hover\" data-placement=\"right\" data-content=\"");
#nullable restore
#line 56 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                                                      // The hint for the Exact option is placed in the
                                                                                                                      // data-content attribute of the info icon's anchor.
                                                                                                                      // The popover-hover toggle value marks that anchor
                                                                                                                      // for the popover behaviour.
                                                                                                                      Write(Localizer["Exact_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                <i class=""fad fa-info-circle""></i>
                            </a>

                            <div class=""custom-control custom-checkbox"">
                                <input type=""checkbox""");
            // The checkbox id is SimpleExact, built the same way as the phrase id, and the label
            // after the checkbox points at it.
            BeginWriteAttribute("id", " id=\"", 2944, "\"", 2999, 2);
#nullable restore
#line 61 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 2949, SearchType.Simple.ToString(), 2949, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2977, "Exact", 2977, 22, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 3000, "\"", 3029, 1);
#nullable restore
#line 61 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// A ticked box sends Exact=true. An unticked box sends nothing, and no hidden false field is
// written, so the List action sees Exact only when it is ticked and otherwise gets the bound
// property's default.
WriteAttributeValue("", 3007, nameof(Model.Exact), 3007, 22, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" value=\"true\" ");
#nullable restore
#line 61 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                        // The checked attribute is written only when the
                                                                                        // last search came from this pane and Exact was set.
                                                                                        // Example: after a search with Kind=Extend and
                                                                                        // Exact=true, this Simple box renders unticked while
                                                                                        // the Extend box renders ticked. The expression is
                                                                                        // written outside any attribute frame, so it emits
                                                                                        // either the bare word checked or nothing.
                                                                                        Write(Model.Kind == SearchType.Simple && Model.Exact ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(@" class=""custom-control-input"">

                                <label class=""custom-control-label""");
            // With custom-control styling, the label draws the visible box. Its for value must
            // match the checkbox id SimpleExact for clicks to reach the real input.
            BeginWriteAttribute("for", " for=\"", 3211, "\"", 3267, 2);
#nullable restore
#line 63 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 3217, SearchType.Simple.ToString(), 3217, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3245, "Exact", 3245, 22, false);
            EndWriteAttribute();
            WriteLiteral("></label>\r\n                            </div>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            // CaseSensitivity follows the same pattern as Exact: a label, a hint popover, and a
            // checkbox whose id becomes SimpleCaseSensitivity.
            BeginWriteAttribute("for", " for=\"", 3433, "\"", 3499, 2);
#nullable restore
#line 69 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 3439, SearchType.Simple.ToString(), 3439, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 3467, "CaseSensitivity", 3467, 32, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 70 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["CaseSensitivity"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <a class=\"text-info\" data-toggle=\"popover-hover\" data-placement=\"right\" data-content=\"");
#nullable restore
#line 73 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                                                      Write(Localizer["CaseSensitivity_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                <i class=""fad fa-info-circle""></i>
                            </a>

                            <div class=""custom-control custom-checkbox"">
                                <input type=""checkbox""");
            BeginWriteAttribute("id", " id=\"", 4029, "\"", 4094, 2);
#nullable restore
#line 78 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 4034, SearchType.Simple.ToString(), 4034, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4062, "CaseSensitivity", 4062, 32, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 4095, "\"", 4134, 1);
#nullable restore
#line 78 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The name is CaseSensitivity and the value is true. As with Exact, only a ticked box appears in
// the query.
WriteAttributeValue("", 4102, nameof(Model.CaseSensitivity), 4102, 32, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" value=\"true\" ");
#nullable restore
#line 78 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                        // The box is ticked again only when Kind is Simple
                                                                                        // and CaseSensitivity is true, so the setting from a
                                                                                        // search in another pane is never carried over.
                                                                                        Write(Model.Kind == SearchType.Simple && Model.CaseSensitivity ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(@" class=""custom-control-input"">

                                <label class=""custom-control-label""");
            BeginWriteAttribute("for", " for=\"", 4326, "\"", 4392, 2);
#nullable restore
#line 80 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 4332, SearchType.Simple.ToString(), 4332, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 4360, "CaseSensitivity", 4360, 32, false);
            EndWriteAttribute();
            WriteLiteral("></label>\r\n                            </div>\r\n                        </div>\r\n");
            // The submit button sits inside the using block, so it belongs to this pane's form.
            // Its content is what the script at the end replaces with the spinner.
            WriteLiteral(@"                        <div class=""section-buttons"">
                            <div class=""float-right"">
                                <button type=""submit"" class=""btn btn-success"">
                                    <i class=""fad fa-search""></i> ");
#nullable restore
#line 96 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                               Write(Localizer["Search"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n");
#nullable restore
#line 100 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // Closes the pane div. The form's closing tag has already been written by the end of
            // the using block.
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 102 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
            }
            else if (SearchType.Extend.ToString() == bundle)
            {

#line default
#line hidden
#nullable disable
            // The Extend pane has the same structure as Simple. Extend replaces Simple in the pane
            // id, the hidden Kind value, the label targets and the checkbox ids, and Extend_Note
            // replaces Simple_Note.
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 5019, "\"", 5056, 2);
#nullable restore
#line 104 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 5024, SearchType.Extend.ToString(), 5024, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 5052, "-tab", 5052, 4, true);
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 5057, "\"", 5200, 3);
            WriteAttributeValue("", 5065, "tab-pane", 5065, 8, true);
            WriteAttributeValue(" ", 5073, "fade", 5074, 5, true);
#nullable restore
#line 104 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The pane gets show active when Kind is Extend, or when Kind is None and Extend is the first
// BundleData entry. With BundleData [Extend, Simple] and Kind None, this pane opens, which matches
// the header rule.
WriteAttributeValue(" ", 5078, Model.Kind == SearchType.Extend || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "show active" : "", 5079, 121, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" role=\"tabpanel\">\r\n");
#nullable restore
#line 105 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                     using (Html.BeginForm("List", "Search", FormMethod.Get))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"hidden\"");
            BeginWriteAttribute("name", " name=\"", 5413, "\"", 5441, 1);
#nullable restore
#line 107 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 5420, nameof(Model.Kind), 5420, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 5442, "\"", 5478, 1);
#nullable restore
#line 107 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// Submitting this form sends Kind=Extend. Apart from that value, its query looks the same as a
// Simple search with the same fields.
WriteAttributeValue("", 5450, SearchType.Extend.ToString(), 5450, 28, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            WriteLiteral("                        <div class=\"alert alert-info btn-group\" role=\"alert\">\r\n                            <div>\r\n                                <i class=\"fad fa-info-circle\"></i>\r\n                            </div>\r\n\r\n                            <span class=\"pl-2\">\r\n                                ");
#nullable restore
#line 117 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(Localizer["Extend_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </span>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 5991, "\"", 6048, 2);
#nullable restore
#line 122 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 5997, SearchType.Extend.ToString(), 5997, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6025, "Phrase", 6025, 23, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 123 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["Phrase"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <input type=\"text\"");
            BeginWriteAttribute("id", " id=\"", 6212, "\"", 6268, 2);
#nullable restore
#line 126 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 6217, SearchType.Extend.ToString(), 6217, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6245, "Phrase", 6245, 23, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 6269, "\"", 6299, 1);
#nullable restore
#line 126 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 6276, nameof(Model.Phrase), 6276, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 6300, "\"", 6362, 1);
#nullable restore
#line 126 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The phrase is written back only when the last search was an Extend search. For example, Kind
// Simple with Phrase abc leaves this box empty and puts abc in the Simple pane.
WriteAttributeValue("", 6308, Model.Kind == SearchType.Extend ? Model.Phrase : "", 6308, 54, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"form-control\" autocomplete=\"off\">\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 6524, "\"", 6580, 2);
#nullable restore
#line 131 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 6530, SearchType.Extend.ToString(), 6530, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 6558, "Exact", 6558, 22, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 132 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["Exact"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <a class=\"text-info\" data-toggle=\"popover-hover\" data-placement=\"right\" data-content=\"");
#nullable restore
#line 135 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                                                      Write(Localizer["Exact_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                <i class=""fad fa-info-circle""></i>
                            </a>

                            <div class=""custom-control custom-checkbox"">
                                <input type=""checkbox""");
            BeginWriteAttribute("id", " id=\"", 7090, "\"", 7145, 2);
#nullable restore
#line 140 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 7095, SearchType.Extend.ToString(), 7095, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7123, "Exact", 7123, 22, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 7146, "\"", 7175, 1);
#nullable restore
#line 140 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 7153, nameof(Model.Exact), 7153, 22, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" value=\"true\" ");
#nullable restore
#line 140 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                        // The box is ticked only for Kind Extend with Exact
                                                                                        // true, the mirror of the Simple pane's check.
                                                                                        Write(Model.Kind == SearchType.Extend && Model.Exact ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(@" class=""custom-control-input"">

                                <label class=""custom-control-label""");
            BeginWriteAttribute("for", " for=\"", 7357, "\"", 7413, 2);
#nullable restore
#line 142 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 7363, SearchType.Extend.ToString(), 7363, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7391, "Exact", 7391, 22, false);
            EndWriteAttribute();
            WriteLiteral("></label>\r\n                            </div>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 7579, "\"", 7645, 2);
#nullable restore
#line 148 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 7585, SearchType.Extend.ToString(), 7585, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7613, "CaseSensitivity", 7613, 32, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 149 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["CaseSensitivity"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <a class=\"text-info\" data-toggle=\"popover-hover\" data-placement=\"right\" data-content=\"");
#nullable restore
#line 152 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                                                      Write(Localizer["CaseSensitivity_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""">
                                <i class=""fad fa-info-circle""></i>
                            </a>

                            <div class=""custom-control custom-checkbox"">
                                <input type=""checkbox""");
            BeginWriteAttribute("id", " id=\"", 8175, "\"", 8240, 2);
#nullable restore
#line 157 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 8180, SearchType.Extend.ToString(), 8180, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 8208, "CaseSensitivity", 8208, 32, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 8241, "\"", 8280, 1);
#nullable restore
#line 157 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 8248, nameof(Model.CaseSensitivity), 8248, 32, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" value=\"true\" ");
#nullable restore
#line 157 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                        // The box is ticked only for Kind Extend with
                                                                                        // CaseSensitivity true. A Simple search never ticks
                                                                                        // it.
                                                                                        Write(Model.Kind == SearchType.Extend && Model.CaseSensitivity ? "checked" : "");

#line default
#line hidden
#nullable disable
            WriteLiteral(@" class=""custom-control-input"">

                                <label class=""custom-control-label""");
            BeginWriteAttribute("for", " for=\"", 8472, "\"", 8538, 2);
#nullable restore
#line 159 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 8478, SearchType.Extend.ToString(), 8478, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 8506, "CaseSensitivity", 8506, 32, false);
            EndWriteAttribute();
            WriteLiteral("></label>\r\n                            </div>\r\n                        </div>\r\n");
            WriteLiteral(@"                        <div class=""section-buttons"">
                            <div class=""float-right"">
                                <button type=""submit"" class=""btn btn-success"">
                                    <i class=""fad fa-search""></i> ");
#nullable restore
#line 175 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                               Write(Localizer["Search"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n");
#nullable restore
#line 179 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 181 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
            }
            else if (SearchType.Diagram.ToString() == bundle)
            {

#line default
#line hidden
#nullable disable
            // The Diagram pane has only the phrase box and no Exact or CaseSensitivity checkboxes,
            // so its query carries just Kind=Diagram and Phrase.
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 9166, "\"", 9204, 2);
#nullable restore
#line 183 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 9171, SearchType.Diagram.ToString(), 9171, 29, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 9200, "-tab", 9200, 4, true);
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 9205, "\"", 9349, 3);
            WriteAttributeValue("", 9213, "tab-pane", 9213, 8, true);
            WriteAttributeValue(" ", 9221, "fade", 9222, 5, true);
#nullable restore
#line 183 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The same active rule applies here, keyed on Diagram: Kind Diagram, or Kind None with Diagram as
// the first bundle.
WriteAttributeValue(" ", 9226, Model.Kind == SearchType.Diagram || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "show active" : "", 9227, 122, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" role=\"tabpanel\">\r\n");
#nullable restore
#line 184 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                     using (Html.BeginForm("List", "Search", FormMethod.Get))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"hidden\"");
            BeginWriteAttribute("name", " name=\"", 9562, "\"", 9590, 1);
#nullable restore
#line 186 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 9569, nameof(Model.Kind), 9569, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 9591, "\"", 9628, 1);
#nullable restore
#line 186 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The hidden value Diagram routes the shared List action to this search type.
WriteAttributeValue("", 9599, SearchType.Diagram.ToString(), 9599, 29, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            WriteLiteral("                        <div class=\"alert alert-info btn-group\" role=\"alert\">\r\n                            <div>\r\n                                <i class=\"fad fa-info-circle\"></i>\r\n                            </div>\r\n\r\n                            <span class=\"pl-2\">\r\n                                ");
#nullable restore
#line 196 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(Localizer["Diagram_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </span>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 10142, "\"", 10200, 2);
#nullable restore
#line 201 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 10148, SearchType.Diagram.ToString(), 10148, 29, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 10177, "Phrase", 10177, 23, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 202 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(SearchLocalizer["Phrase"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <input type=\"text\"");
            BeginWriteAttribute("id", " id=\"", 10364, "\"", 10421, 2);
#nullable restore
#line 205 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 10369, SearchType.Diagram.ToString(), 10369, 29, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 10398, "Phrase", 10398, 23, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 10422, "\"", 10452, 1);
#nullable restore
#line 205 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 10429, nameof(Model.Phrase), 10429, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 10453, "\"", 10516, 1);
#nullable restore
#line 205 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The phrase is written back only when Kind is Diagram. The other panes' phrases are never shown
// here.
WriteAttributeValue("", 10461, Model.Kind == SearchType.Diagram ? Model.Phrase : "", 10461, 55, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"form-control\" autocomplete=\"off\">\r\n                        </div>\r\n");
            WriteLiteral(@"                        <div class=""section-buttons"">
                            <div class=""float-right"">
                                <button type=""submit"" class=""btn btn-success"">
                                    <i class=""fad fa-search""></i> ");
#nullable restore
#line 214 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                               Write(Localizer["Search"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n");
#nullable restore
#line 218 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 220 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
            }
            else if (SearchType.Path.ToString() == bundle)
            {

#line default
#line hidden
#nullable disable
            // The Path pane is built like the Diagram pane, with a phrase box only.
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 11137, "\"", 11172, 2);
#nullable restore
#line 222 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 11142, SearchType.Path.ToString(), 11142, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 11168, "-tab", 11168, 4, true);
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 11173, "\"", 11314, 3);
            WriteAttributeValue("", 11181, "tab-pane", 11181, 8, true);
            WriteAttributeValue(" ", 11189, "fade", 11190, 5, true);
#nullable restore
#line 222 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The pane gets show active for Kind Path, or for Kind None with Path as the first bundle.
WriteAttributeValue(" ", 11194, Model.Kind == SearchType.Path || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "show active" : "", 11195, 119, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" role=\"tabpanel\">\r\n");
#nullable restore
#line 223 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                     using (Html.BeginForm("List", "Search", FormMethod.Get))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"hidden\"");
            BeginWriteAttribute("name", " name=\"", 11527, "\"", 11555, 1);
#nullable restore
#line 225 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 11534, nameof(Model.Kind), 11534, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 11556, "\"", 11590, 1);
#nullable restore
#line 225 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// Submitting this form sends Kind=Path.
WriteAttributeValue("", 11564, SearchType.Path.ToString(), 11564, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            WriteLiteral("                        <div class=\"alert alert-info btn-group\" role=\"alert\">\r\n                            <div>\r\n                                <i class=\"fad fa-info-circle\"></i>\r\n                            </div>\r\n\r\n                            <span class=\"pl-2\">\r\n                                ");
#nullable restore
#line 235 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(Localizer["Path_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </span>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 12101, "\"", 12156, 2);
#nullable restore
#line 240 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 12107, SearchType.Path.ToString(), 12107, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 12133, "Phrase", 12133, 23, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 241 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           // Unlike the panes above, the label text is the Phrase_Path resource
                           // from the view's own Localizer rather than the shared Phrase label.
                           Write(Localizer["Phrase_Path"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <input type=\"text\"");
            BeginWriteAttribute("id", " id=\"", 12346, "\"", 12400, 2);
#nullable restore
#line 244 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 12351, SearchType.Path.ToString(), 12351, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 12377, "Phrase", 12377, 23, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 12401, "\"", 12431, 1);
#nullable restore
#line 244 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 12408, nameof(Model.Phrase), 12408, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 12432, "\"", 12492, 1);
#nullable restore
#line 244 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The phrase is written back only when the last search was a Path search.
WriteAttributeValue("", 12440, Model.Kind == SearchType.Path ? Model.Phrase : "", 12440, 52, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"form-control\" autocomplete=\"off\">\r\n                        </div>\r\n");
            WriteLiteral(@"                        <div class=""section-buttons"">
                            <div class=""float-right"">
                                <button type=""submit"" class=""btn btn-success"">
                                    <i class=""fad fa-search""></i> ");
#nullable restore
#line 250 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                               Write(Localizer["Search"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n");
#nullable restore
#line 254 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 256 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
            }
            else if (SearchType.Guid.ToString() == bundle)
            {

#line default
#line hidden
#nullable disable
            // The Guid pane is the last recognised type and has the same single-box form as Path.
            WriteLiteral("                <div");
            BeginWriteAttribute("id", " id=\"", 13113, "\"", 13148, 2);
#nullable restore
#line 258 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 13118, SearchType.Guid.ToString(), 13118, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 13144, "-tab", 13144, 4, true);
            EndWriteAttribute();
            BeginWriteAttribute("class", " class=\"", 13149, "\"", 13290, 3);
            WriteAttributeValue("", 13157, "tab-pane", 13157, 8, true);
            WriteAttributeValue(" ", 13165, "fade", 13166, 5, true);
#nullable restore
#line 258 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The pane gets show active for Kind Guid, or for Kind None with Guid as the first bundle.
WriteAttributeValue(" ", 13170, Model.Kind == SearchType.Guid || Model.Kind == SearchType.None && bundle == Model.BundleData[0] ? "show active" : "", 13171, 119, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" role=\"tabpanel\">\r\n");
#nullable restore
#line 259 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                     using (Html.BeginForm("List", "Search", FormMethod.Get))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"hidden\"");
            BeginWriteAttribute("name", " name=\"", 13503, "\"", 13531, 1);
#nullable restore
#line 261 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 13510, nameof(Model.Kind), 13510, 21, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 13532, "\"", 13566, 1);
#nullable restore
#line 261 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// Submitting this form sends Kind=Guid.
WriteAttributeValue("", 13540, SearchType.Guid.ToString(), 13540, 26, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            WriteLiteral("                        <div class=\"alert alert-info btn-group\" role=\"alert\">\r\n                            <div>\r\n                                <i class=\"fad fa-info-circle\"></i>\r\n                            </div>\r\n\r\n                            <span class=\"pl-2\">\r\n                                ");
#nullable restore
#line 271 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           Write(Localizer["Guid_Note"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </span>\r\n                        </div>\r\n");
            WriteLiteral("                        <div class=\"form-group\">\r\n                            <label");
            BeginWriteAttribute("for", " for=\"", 14077, "\"", 14132, 2);
#nullable restore
#line 276 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 14083, SearchType.Guid.ToString(), 14083, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 14109, "Phrase", 14109, 23, false);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                ");
#nullable restore
#line 277 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                           // The label uses the view-scoped Phrase_Guid resource, in the same way
                           // the Path pane uses Phrase_Path.
                           Write(Localizer["Phrase_Guid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </label>\r\n\r\n                            <input type=\"text\"");
            BeginWriteAttribute("id", " id=\"", 14322, "\"", 14376, 2);
#nullable restore
#line 280 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 14327, SearchType.Guid.ToString(), 14327, 26, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 14353, "Phrase", 14353, 23, false);
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 14377, "\"", 14407, 1);
#nullable restore
#line 280 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
WriteAttributeValue("", 14384, nameof(Model.Phrase), 14384, 23, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 14408, "\"", 14468, 1);
#nullable restore
#line 280 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
// The phrase is written back only when Kind is Guid.
WriteAttributeValue("", 14416, Model.Kind == SearchType.Guid ? Model.Phrase : "", 14416, 52, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" class=\"form-control\" autocomplete=\"off\">\r\n                        </div>\r\n");
            WriteLiteral(@"                        <div class=""section-buttons"">
                            <div class=""float-right"">
                                <button type=""submit"" class=""btn btn-success"">
                                    <i class=""fad fa-search""></i> ");
#nullable restore
#line 286 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                               Write(Localizer["Search"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </button>\r\n                            </div>\r\n                        </div>\r\n");
#nullable restore
#line 290 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n");
#nullable restore
#line 292 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
            }
        }

#line default
#line hidden
#nullable disable
            // The jQuery ready callback attaches the listener once the DOM is ready. The listener
            // sits on window, which receives submit events bubbling up from every pane form, so
            // one handler serves all of them. The loading markup is a small spinner followed by
            // the localized Loading text.
            WriteLiteral(@"    </div>
</div>
<script>
    $(function () {
        window.addEventListener('submit', logSubmit);
        function logSubmit(event) {
            var loadingText = '<span class=""spinner-border spinner-border-sm"" role=""status"" aria-hidden=""true""></span> ' + '");
#nullable restore
#line 300 "C:\RiderProjects\SecureMerge\Calvovia\AspNetCore\Views\Search\Index.cshtml"
                                                                                                              // The Loading resource from the shared localizer is
                                                                                                              // written between the single quotes of a script
                                                                                                              // string literal, so its text becomes part of the
                                                                                                              // JavaScript source.
                                                                                                              Write(SharedLocalizer["Loading"]);

#line default
#line hidden
#nullable disable
            // The handler compares the HTML of the first .btn element with the loading markup, so
            // a repeated submit does not overwrite the saved content. On the first submit, it
            // stores that first button's HTML under the data key original-text on every .btn. It
            // then puts the spinner into every element with class btn, including the submit
            // buttons of hidden panes. The event is not cancelled, so the browser continues to the
            // GET URL.
            WriteLiteral(@"';
            if ($("".btn"").html() !== loadingText) {
                $("".btn"").data('original-text', $("".btn"").html());
                $("".btn"").html(loadingText);
            }
        }
    })

</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each property with this attribute is set from the request's service container when the
        /// page is activated, before ExecuteAsync runs. The private setter keeps the page body from
        /// replacing it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// Resolves resources of the SharedResource type. On this page it supplies only the Loading
        /// text used in the script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        /// <summary>
        /// Resolves resources keyed to the Search controller type. The page reads Title, Phrase,
        /// Exact, CaseSensitivity and every BundleData entry through it.
        /// </summary>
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
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Looks up resources by this view's own path. It resolves the note keys, Search,
        /// Phrase_Path and Phrase_Guid.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to SearchMV, like the page itself. The body uses it for PartialAsync and for the
        /// BeginForm calls that open and close each pane's form.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<SearchMV> Html { get; private set; }
    }
}
#pragma warning restore 1591
