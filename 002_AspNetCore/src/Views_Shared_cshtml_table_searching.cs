/*
 * Renders one column's search box inside a GET form. A dropdown lists match types such as equals,
 * contains or less_than, chosen by the column's input type. Hidden fields carry the column name
 * and the chosen match type, a text box holds the term, and a submit button sends the form. A
 * jQuery script after the form updates the label and the hidden type when a menu item is clicked.
 * Settings come from ViewData keys (searching_visible, input_name, input_type, input_disabled,
 * input_params, TableSetupName) and from ViewBag.tableSetup, whose Searching entries bring back
 * the last match type and value so the form reopens as it was submitted.
 */
#pragma checksum "/Views/Shared/cshtml/table_searching.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "07952c0560de82644615fb8029f759c1613442e8"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Shared_cshtml_table_searching), @"mvc.1.0.view", @"/Views/Shared/cshtml/table_searching.cshtml")]
namespace AspNetCore
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
	using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.AspNetCore.Mvc.Razor;
    
    #line 1 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 2 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 4 "/Views/_ViewImports.cshtml"
    using EaInfoportT3;
    
    #line default
    #line hidden
    #line 5 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Models;
    
    #line default
    #line hidden
    #line 7 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Extensions;
    
    #line default
    #line hidden
    #line 8 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 2 "/Views/Shared/cshtml/table_searching.cshtml"
using Microsoft.AspNetCore.Http.Features;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"07952c0560de82644615fb8029f759c1613442e8", @"/Views/Shared/cshtml/table_searching.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Shared_cshtml_table_searching : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes all markup in document order with no awaits, so the async-without-await warning
        /// is switched off around it. Every decision is made again on each render from ViewData and
        /// ViewBag, and the view keeps no state between requests.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 2 "/Views/Shared/cshtml/table_searching.cshtml"
// With no TableSetupName, ViewBag.tableSetup is the setup object itself; with a name, it is
// indexed by that name, for example TableSetupName "orders" reads ViewBag.tableSetup["orders"].
// Because the value is dynamic, a setup without a Searching member fails only at runtime, when
// Searching is first used below.
var tableSetup = (ViewData["TableSetupName"] == null) ? ViewBag.tableSetup : ViewBag.tableSetup[(string)ViewData["TableSetupName"]];

#line default
#line hidden
            // BeginContext and EndContext bracket each write and do not change the text sent to
            // the response.
            BeginContext(145, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Views/Shared/cshtml/table_searching.cshtml"
  // An absent searching_visible counts as true. A present value must be a bool, or the cast
  // throws. When the value is false, nothing is written at all, not even the script.
  if ((bool)(ViewData["searching_visible"] ?? true))
   {
        // Disposing the form at the end of the using block writes the closing form tag. The form
        // posts by GET, so the search fields reach the server as query string values on the
        // current URL.
        using (Html.BeginForm(FormMethod.Get))
        {

#line default
#line hidden
            BeginContext(255, 192, true);
            WriteLiteral(@"        <div class=""input-group"">
            <div class=""input-group-btn search-panel"">
                <button type=""button"" class=""btn btn-default dropdown-toggle"" data-toggle=""dropdown"" ");
            EndContext();
            BeginContext(449, 74, false);
#line 10 "/Views/Shared/cshtml/table_searching.cshtml"
                                                                                                           // Casting to bool? lets an absent key fall back to
                                                                                                           // false. True writes the disabled attribute into the
                                                                                                           // dropdown button's opening tag, and the same test
                                                                                                           // is repeated for the text box and the submit
                                                                                                           // button.
                                                                                                           Write(((bool?)ViewData["input_disabled"] ?? false) ? "disabled=disabled" : "");

#line default
#line hidden
            EndContext();
            BeginContext(524, 53, true);
            WriteLiteral(">\r\n                    <span name=\"search_concept\">\r\n");
            EndContext();
#line 12 "/Views/Shared/cshtml/table_searching.cshtml"
                     // The label shows a match type only when Searching already has an entry for
                     // this column. With no entry, the span stays empty until the user picks an
                     // item from the menu.
                     if (tableSetup.Searching.ContainsKey((string)ViewData["input_name"]))
                    {
                        // The stored Type strings are the same codes the menu links carry after
                        // '#', because the script copies those codes into searching_type and the
                        // server stores them back. A label and its link must therefore use
                        // identical spellings, for example greather_than in both places.
                        switch (tableSetup.Searching[(string)ViewData["input_name"]].Type)
                        {
                            case "equals":

#line default
#line hidden
            BeginContext(964, 18, false);
            // Localizer looks up the key in this view's resources, so every label follows the
            // request culture.
            Write(Localizer["Equal"]);
            EndContext();
                                break;
                            case "contains":
            BeginContext(1129, 20, false);
            Write(Localizer["Contain"]);
            EndContext();
                                break;
                            case "starts_with":
            BeginContext(1299, 23, false);
            Write(Localizer["Start with"]);
            EndContext();
                                break;
                            case "ends_with":
            BeginContext(1470, 21, false);
            Write(Localizer["End with"]);
            EndContext();
                                break;
                            case "greather_than":
            BeginContext(1643, 26, false);
            Write(Localizer["Greather than"]);
            EndContext();
                                break;
                            case "less_than":
            BeginContext(1817, 22, false);
            Write(Localizer["Less than"]);
            EndContext();
                                break;
                            case "checked":
            BeginContext(1985, 20, false);
            Write(Localizer["Checked"]);
            EndContext();
                                break;
                            case "unchecked":
            BeginContext(2153, 22, false);
            Write(Localizer["Unchecked"]);
            EndContext();
                                break;
                            // Any stored Type that matches no case, including all, is shown as the
                            // All label.
                            default:
            BeginContext(2314, 16, false);
            Write(Localizer["All"]);
            EndContext();
                                break;
                        }
                    }

            BeginContext(2474, 151, true);
            WriteLiteral("                    </span>\r\n                    <span class=\"caret\"></span>\r\n                </button>\r\n\r\n                <ul class=\"dropdown-menu\">\r\n");
            EndContext();
#line 17 "/Views/Shared/cshtml/table_searching.cshtml"
                     // The menu depends on input_type. A string column gets equals, contains,
                     // starts_with and ends_with; an int column gets equals, greather_than and
                     // less_than; a bool column gets checked and unchecked. A null or unknown
                     // input_type matches no array element, so only the All item is written.
                     if (Array.Exists(new string[] { "string", "int" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            // The href holds the match type code. The script removes '#' and stores the rest in
            // the hidden searching_type field, and preventDefault stops the browser from following
            // the link.
            BeginContext(2781, 76, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#equals\">");
            EndContext();
            BeginContext(2859, 18, false);
#line 19 "/Views/Shared/cshtml/table_searching.cshtml"
                                          Write(Localizer["Equal"]);

#line default
#line hidden
            EndContext();
            BeginContext(2878, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 21 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(2938, 20, true);
            // Writes only indentation between list items.
            WriteLiteral("                    ");
            EndContext();
#line 22 "/Views/Shared/cshtml/table_searching.cshtml"
                     // Contains, starts_with and ends_with are offered only for string columns.
                     if (Array.Exists(new string[] { "string" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(3087, 78, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#contains\">");
            EndContext();
            BeginContext(3167, 20, false);
#line 24 "/Views/Shared/cshtml/table_searching.cshtml"
                                           Write(Localizer["Contain"]);

#line default
#line hidden
            EndContext();
            BeginContext(3188, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 26 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(3248, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 27 "/Views/Shared/cshtml/table_searching.cshtml"
                     if (Array.Exists(new string[] { "string" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(3397, 81, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#starts_with\">");
            EndContext();
            BeginContext(3480, 23, false);
#line 29 "/Views/Shared/cshtml/table_searching.cshtml"
                                               Write(Localizer["Start with"]);

#line default
#line hidden
            EndContext();
            BeginContext(3504, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 31 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(3564, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 32 "/Views/Shared/cshtml/table_searching.cshtml"
                     if (Array.Exists(new string[] { "string" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(3713, 79, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#ends_with\">");
            EndContext();
            BeginContext(3794, 21, false);
#line 34 "/Views/Shared/cshtml/table_searching.cshtml"
                                             Write(Localizer["End with"]);

#line default
#line hidden
            EndContext();
            BeginContext(3816, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 36 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(3876, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 37 "/Views/Shared/cshtml/table_searching.cshtml"
                     // Comparison items are offered only for int columns, which also keep equals
                     // from the first block.
                     if (Array.Exists(new string[] { "int" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(4022, 83, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#greather_than\">");
            EndContext();
            BeginContext(4107, 26, false);
#line 39 "/Views/Shared/cshtml/table_searching.cshtml"
                                                 Write(Localizer["Greather than"]);

#line default
#line hidden
            EndContext();
            BeginContext(4134, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 41 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(4194, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 42 "/Views/Shared/cshtml/table_searching.cshtml"
                     if (Array.Exists(new string[] { "int" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(4340, 79, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#less_than\">");
            EndContext();
            BeginContext(4421, 22, false);
#line 44 "/Views/Shared/cshtml/table_searching.cshtml"
                                            Write(Localizer["Less than"]);

#line default
#line hidden
            EndContext();
            BeginContext(4444, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 46 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(4504, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 47 "/Views/Shared/cshtml/table_searching.cshtml"
                     // Bool columns get only checked, unchecked and All, and they get no text box
                     // below.
                     if (Array.Exists(new string[] { "bool" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(4651, 77, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#checked\">");
            EndContext();
            BeginContext(4730, 20, false);
#line 49 "/Views/Shared/cshtml/table_searching.cshtml"
                                         Write(Localizer["Checked"]);

#line default
#line hidden
            EndContext();
            BeginContext(4751, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 51 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(4811, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 53 "/Views/Shared/cshtml/table_searching.cshtml"
                     if (Array.Exists(new string[] { "bool" }, element => element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(4960, 79, true);
            WriteLiteral("                        <li>\r\n                            <a href=\"#unchecked\">");
            EndContext();
            BeginContext(5041, 22, false);
#line 55 "/Views/Shared/cshtml/table_searching.cshtml"
                                             Write(Localizer["Unchecked"]);

#line default
#line hidden
            EndContext();
            BeginContext(5064, 37, true);
            WriteLiteral("</a>\r\n                        </li>\r\n");
            EndContext();
#line 57 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(5124, 20, true);
            WriteLiteral("                    ");
            EndContext();
#line 58 "/Views/Shared/cshtml/table_searching.cshtml"
                     // The divider is written only for the three known types, because only they
                     // have typed items above it. For an unknown type the menu holds just All,
                     // with no divider before it.
                     if (Array.Exists(new string[] { "string", "int", "bool" }, element =>
element.Equals((string)ViewData["input_type"])))
                    {

#line default
#line hidden
            BeginContext(5288, 51, true);
            WriteLiteral("                        <li class=\"divider\"></li>\r\n");
            EndContext();
#line 64 "/Views/Shared/cshtml/table_searching.cshtml"
                    }

#line default
#line hidden
            BeginContext(5362, 67, true);
            // The All item is written for every input type, so the menu is never empty.
            WriteLiteral("\r\n                    <li>\r\n                        <a href=\"#all\">");
            EndContext();
            BeginContext(5431, 16, false);
#line 66 "/Views/Shared/cshtml/table_searching.cshtml"
                                  Write(Localizer["All"]);

#line default
#line hidden
            EndContext();
            BeginContext(5448, 132, true);
            WriteLiteral("</a>\r\n                    </li>\r\n                </ul>\r\n            </div>\r\n\r\n            <input type=\"hidden\" name=\"searching_name\"");
            EndContext();
            // The searching_name hidden field submits the column name with the term, so the server
            // knows which column to filter.
            BeginWriteAttribute("value", " value=\"", 5580, "\"", 5613, 1);
#line 70 "/Views/Shared/cshtml/table_searching.cshtml"
// The value is written HTML-encoded.
WriteAttributeValue("", 5588, ViewData["input_name"], 5588, 25, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5614, 57, true);
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"searching_type\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 5671, "\"", 5927, 1);
#line 71 "/Views/Shared/cshtml/table_searching.cshtml"
// The initial match type is the stored Type when the column has a Searching entry. Otherwise it
// depends on input_type: "contains" for string, "equals" for int, and "all" for bool or anything
// else. For example, an int column with no earlier search submits "equals" even though its label
// span is empty.
WriteAttributeValue("", 5679, (tableSetup.Searching.ContainsKey((string)ViewData["input_name"])) ? tableSetup.Searching[(string)ViewData["input_name"]].Type : ((string)ViewData["input_type"] == "string") ? "contains" : ((string)ViewData["input_type"] == "int") ? "equals" : "all", 5679, 248, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5928, 5, true);
            WriteLiteral(">\r\n\r\n");
            EndContext();
#line 73 "/Views/Shared/cshtml/table_searching.cshtml"
                // Bool columns get no free-text field. Their filter is carried by searching_type
                // alone (checked, unchecked or all).
                if (!Array.Exists(new string[] { "bool" }, element => element.Equals((string)ViewData["input_type"])))
                {

#line default
#line hidden
            BeginContext(6065, 78, true);
            WriteLiteral("                <input type=\"text\" class=\"form-control\" name=\"searching_value\"");
            EndContext();
            BeginWriteAttribute("placeholder", " placeholder=\"", 6143, "\"", 6187, 1);
#line 75 "/Views/Shared/cshtml/table_searching.cshtml"
WriteAttributeValue("", 6157, Localizer["Search term..."], 6157, 30, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 6188, "\"", 6329, 1);
#line 75 "/Views/Shared/cshtml/table_searching.cshtml"
// The text box is filled with the stored Value for this column so a repeated search starts from
// the last term. It is empty when the column has no entry.
WriteAttributeValue("", 6196, (tableSetup.Searching.ContainsKey((string)ViewData["input_name"])) ? tableSetup.Searching[(string)ViewData["input_name"]].Value : "", 6196, 133, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6330, 1, true);
            WriteLiteral(" ");
            EndContext();
            BeginContext(6333, 74, false);
#line 75 "/Views/Shared/cshtml/table_searching.cshtml"
                                                                                      Write(((bool?)ViewData["input_disabled"] ?? false) ? "disabled=disabled" : "");

#line default
#line hidden
            EndContext();
            BeginContext(6408, 3, true);
            WriteLiteral(">\r\n");
            EndContext();
#line 76 "/Views/Shared/cshtml/table_searching.cshtml"
                }

#line default
#line hidden
            BeginContext(6426, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 78 "/Views/Shared/cshtml/table_searching.cshtml"
                 // Each key and value in input_params becomes a hidden field, so those pairs are
                 // sent along with the search. The value must be exactly a Dictionary<string,
                 // object>, or the cast throws.
                 if (ViewData["input_params"] != null)
                {
                    foreach (KeyValuePair<string, object> item in (Dictionary<string, object>)ViewData["input_params"])
                    {

#line default
#line hidden
            BeginContext(6627, 33, false);
#line 80 "/Views/Shared/cshtml/table_searching.cshtml"
                                    // Html.Hidden writes an input whose name is the key and whose
                                    // value is the item value, encoded by the helper.
                                    Write(Html.Hidden(item.Key, item.Value));

#line default
#line hidden
            EndContext();
#line 80 "/Views/Shared/cshtml/table_searching.cshtml"
                                                    
                    }
                }

#line default
#line hidden
            BeginContext(6697, 108, true);
            WriteLiteral("\r\n            <span class=\"input-group-btn\">\r\n                <button class=\"btn btn-default\" type=\"submit\" ");
            EndContext();
            BeginContext(6807, 74, false);
#line 83 "/Views/Shared/cshtml/table_searching.cshtml"
                                                                // The submit button uses the same input_disabled
                                                                // rule as the dropdown button and the text box.
                                                                Write(((bool?)ViewData["input_disabled"] ?? false) ? "disabled=disabled" : "");

#line default
#line hidden
            EndContext();
            BeginContext(6882, 137, true);
            WriteLiteral(">\r\n                    <span class=\"glyphicon glyphicon-search\"></span>\r\n                </button>\r\n            </span>\r\n        </div>\r\n");
            EndContext();
#line 88 "/Views/Shared/cshtml/table_searching.cshtml"
        }
#line default
#line hidden
            // The script is written after the form closes but still inside the searching_visible
            // block, so a hidden search box also has no script.
            BeginContext(7028, 559, true);
            // After the page loads, the script binds a click handler to every link in a
            // .search-panel dropdown. The handler takes the code after '#' as the type and the
            // link text as the label. closest("form") keeps both updates inside the form that
            // holds the clicked link, so several search boxes on one page keep separate values.
            // The script needs jQuery, and the dropdown button's data-toggle needs Bootstrap's
            // dropdown script.
            WriteLiteral(@"    <script>
        $(document).ready(function (e) {
            $('.search-panel .dropdown-menu').find('a').click(function (e) {
                e.preventDefault();

                var searchType = $(this).attr(""href"").replace(""#"", """");
                var searchTerm = $(this).text();

                $(this).closest(""form"").find('.search-panel span[name=\""search_concept\""]').text(searchTerm);
                $(this).closest(""form"").find('.input-group [name=\""searching_type\""]').val(searchType);
            });
        });
    </script>
");
            EndContext();
#line 100 "/Views/Shared/cshtml/table_searching.cshtml"
}

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set by dependency injection before ExecuteAsync runs. ExecuteAsync
        /// itself uses only Localizer and Html of them.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Resolves keys against resources tied to this view's path, unlike the typed localizers
        /// above, which are tied to the type in their generic argument.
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
        /// Supplies BeginForm and Hidden. It is bound to the current view context before rendering,
        /// so the form action comes from the current request.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
