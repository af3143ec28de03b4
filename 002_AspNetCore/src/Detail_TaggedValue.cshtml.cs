/*
 * Renders an element's tagged values as a page fragment with one tab per group in Model.Detail.
 * Each tab holds an inline JavaScript array of the group's rows, an empty table whose columns come
 * from the "TaggedValue" entry of Model.RepoPropertyBundle, and a jQuery ready script that fills
 * that table with DataTables. A counter i links every tab anchor, panel, array, table id,
 * formatter and table variable of one group, so both passes over Model.Detail must see the groups
 * in the same order. Model.Creatable, Editable and Deletable decide which Add, Edit and Delete
 * links to the Model controller appear.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_TaggedValue), @"mvc.1.0.view", @"/Views/Repository/Detail_TaggedValue.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;

    /// <summary>
    /// Pairs this view and its _ViewImports file with SHA1 checksums of their content, so a later
    /// change to either file can be detected by comparing checksums.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5a189f59d080737d9487a845aa74ae480a7da9a3", @"/Views/Repository/Detail_TaggedValue.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_TaggedValue : Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyOperationViewModel>
    {
        /// <summary>
        /// Writes the whole fragment in document order with no awaits, so the method runs straight
        /// through to the end. Moving a block here moves its markup in the response.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets a single write, and the boolean marks
            // fixed text (true) or an expression's output (false). WriteLiteral emits text
            // unchanged. Write HTML-encodes strings but passes IHtmlContent, such as Html.Raw
            // results and localized strings, through as it is.
            BeginContext(83, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 1 "Views/Repository/Detail_TaggedValue.cshtml"
  
    // With Layout null no layout page wraps the output, so the response is only this fragment. The
    // scripts below call jQuery, jQuery UI and DataTables without loading them, so the page that
    // receives the fragment must already provide them.
    Layout = null;

#line default
#line hidden
            BeginContext(104, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "Views/Repository/Detail_TaggedValue.cshtml"
   ViewData["Title"] = "Artefact Detail - TaggedValue";

#line default
#line hidden
            BeginContext(163, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(241, 26, true);
            // #tabs_detail is the element the ready scripts turn into jQuery UI tabs. The widget
            // pairs the anchors of the ul inside it with the tabs-N panels by href, and beforeLoad
            // later empties its child divs.
            WriteLiteral("\r\n<div id=\"tabs_detail\">\r\n");
            EndContext();
#line 10 "Views/Repository/Detail_TaggedValue.cshtml"
         // The Create button is written only when Model.Creatable is true; otherwise nothing takes
         // its place.
         if (Model.Creatable)
        {

#line default
#line hidden
            BeginContext(301, 100, true);
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            EndContext();
            // The href is assembled from nine parts: Url.Action("Add", "Model"), "?Guid=",
            // Model.Guid, "&Type=TaggedValue&View=" and Model.View. For example, with action path
            // /Model/Add, Guid abc and View 2 it becomes
            // /Model/Add?Guid=abc&Type=TaggedValue&View=2. Parts passed with false as their last
            // argument are HTML-encoded, and those passed with true are written unchanged.
            BeginWriteAttribute("href", " href=\"", 401, "\"", 578, 9);
#line 12 "Views/Repository/Detail_TaggedValue.cshtml"
WriteAttributeValue("", 408, Url.Action("Add", "Model"), 408, 75, false);

#line default
#line hidden
            WriteAttributeValue("", 483, "?", 483, 1, true);
            // "Guid" is a quoted constant, so it goes through the expression path even though its
            // text never changes.
            WriteAttributeValue("", 484, "Guid", 484, 23, false);
            WriteAttributeValue("", 507, "=", 507, 1, true);
#line 12 "Views/Repository/Detail_TaggedValue.cshtml"
WriteAttributeValue("", 508, Model.Guid, 508, 13, false);

#line default
#line hidden
            WriteAttributeValue("", 521, "&Type=", 521, 6, true);
            // This Type value matches the "TaggedValue" key that selects the column bundle below
            // and the Type carried by the Edit and Delete links.
            WriteAttributeValue("", 527, "TaggedValue", 527, 32, false);
            WriteAttributeValue("", 559, "&View=", 559, 6, true);
#line 12 "Views/Repository/Detail_TaggedValue.cshtml"
WriteAttributeValue("", 565, Model.View, 565, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(579, 59, true);
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
            EndContext();
            BeginContext(640, 25, false);
#line 13 "Views/Repository/Detail_TaggedValue.cshtml"
           // SharedLocalizer returns localized HTML content, so Write does not encode it again. If
           // no resource exists, the key text "Create" itself is shown.
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
            EndContext();
            BeginContext(666, 36, true);
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
            EndContext();
#line 16 "Views/Repository/Detail_TaggedValue.cshtml"
        }

#line default
#line hidden
            BeginContext(709, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 21 "Views/Repository/Detail_TaggedValue.cshtml"
         // i numbers the groups of Model.Detail from 0. The link pass and the panel pass each
         // count through it, so group k gets tabs-k in both.
         int i = 0;

#line default
#line hidden
            BeginContext(729, 14, true);
            WriteLiteral("        <ul>\r\n");
            EndContext();
#line 23 "Views/Repository/Detail_TaggedValue.cshtml"
        // Each group of Model.Detail becomes one tab link whose text is the group key looked up in
        // the view localizer. With groups keyed A, B and C, the links point at #tabs-0, #tabs-1
        // and #tabs-2. An empty Model.Detail leaves an empty ul and writes no panels.
        foreach (System.Linq.IGrouping<string, System.Collections.Generic.Dictionary<string, object>> section in Model.Detail)
        {

#line default
#line hidden
            BeginContext(851, 22, true);
            WriteLiteral("                <li><a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 873, "\"", 890, 2);
            WriteAttributeValue("", 880, "#tabs-", 880, 6, true);
#line 25 "Views/Repository/Detail_TaggedValue.cshtml"
// i is an int, so the attribute value is just its decimal digits.
WriteAttributeValue("", 886, i, 886, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(891, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(894, 20, false);
#line 25 "Views/Repository/Detail_TaggedValue.cshtml"
                                      // Localizer is the view-scoped localizer; when no resource
                                      // matches section.Key, the key text is shown as the tab
                                      // title.
                                      Write(Localizer[section.Key]);

#line default
#line hidden
            EndContext();
            BeginContext(915, 11, true);
            WriteLiteral("</a></li>\r\n");
            EndContext();
#line 26 "Views/Repository/Detail_TaggedValue.cshtml"
            // Incremented after the link is written, so the first link uses 0.
            i++;
        }

#line default
#line hidden
            BeginContext(969, 15, true);
            WriteLiteral("        </ul>\r\n");
            EndContext();
#line 28 "Views/Repository/Detail_TaggedValue.cshtml"
         // Reset so the panel pass numbers groups exactly as the link pass did. Without the reset,
         // three groups would leave i at 3, the panels would become tabs-3 to tabs-5, and no tab
         // link would match them.
         i = 0;

        // Model.Detail is enumerated a second time here. Each group yields a panel div holding a
        // data script, the table markup and a ready script, all tied to the same value of i.
        foreach (System.Linq.IGrouping<string, System.Collections.Generic.Dictionary<string, object>> section in Model.Detail)
        {

#line default
#line hidden
            BeginContext(1102, 16, true);
            WriteLiteral("            <div");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 1118, "\"", 1132, 2);
            WriteAttributeValue("", 1123, "tabs-", 1123, 5, true);
#line 32 "Views/Repository/Detail_TaggedValue.cshtml"
// tabs-i mirrors the #tabs-i href written for the same group in the link pass.
WriteAttributeValue("", 1128, i, 1128, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1133, 58, true);
            // Declares elementArray_i as a global script variable that this group's DataTable
            // reads by name. jQuery runs a ready handler at once if the document is already ready,
            // so the array script must stay ahead of the ready script in the panel.
            WriteLiteral(">\r\n                <script>\r\n            var elementArray_");
            EndContext();
            BeginContext(1193, 1, false);
#line 34 "Views/Repository/Detail_TaggedValue.cshtml"
                                      Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(1195, 6, true);
            WriteLiteral(" = [\r\n");
            EndContext();
#line 36 "Views/Repository/Detail_TaggedValue.cshtml"
         // Each row of the group is a Dictionary<string, object> and becomes one object literal
         // whose property names are the dictionary keys. The DataTables column data names and the
         // child-row data.Name lookups read these same keys.
         foreach (var valueRow in section)
        {

#line default
#line hidden
            BeginContext(1252, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(1274, 5, true);
            // Opens the object literal for one row.
            WriteLiteral("  {\r\n");
            EndContext();
            // Every dictionary entry becomes one property. The key goes through Write, so it is
            // HTML-encoded inside the double-quoted property name. Only an entry whose key is
            // exactly "Value" can take the raw branch; every other key goes to the encoded branch.
            foreach (var keyValuePair in valueRow)
            {
                // Only a value in the form the tagged value conversion builds (encoded text in a div,
                // or a div with a reference span) is written as markup; any other, a stored one
                // beginning with a div too, is encoded as text.
                if (keyValuePair.Key == "Value" && System.Text.RegularExpressions.Regex.IsMatch((keyValuePair.Value ?? "").ToString(), "^<div>(<span class=\"colored-href\" data-guid=\"[^\"<]*\">[^<]*</span>|([^<]|<br />)*)</div>$"))
                {
                    // The pattern must match the whole string. For example, <div>first<br
                    // />second</div> and <div><span class="colored-href"
                    // data-guid="x">Name</span></div> both match. <div><b>x</b></div> fails, since
                    // the text form allows no < other than <br />. A null Value becomes an empty
                    // string, fails the match and goes to the other branch.
                    BeginContext(1464, 28, true);
                    WriteLiteral("                            ");
                    EndContext();
                    BeginContext(1494, 3, true);
                    WriteLiteral("  \"");
                    EndContext();
                    BeginContext(1499, 8, false);
                    Write(keyValuePair.Key);
                    EndContext();
                    BeginContext(1508, 4, true);
                    WriteLiteral("\": \"");
                    EndContext();
                    BeginContext(1514, 50, false);
                    // The value sits raw inside a double-quoted script string, so the replacements
                    // run in order. Backslashes are doubled first, so the backslashes added later
                    // are not doubled again. Double quotes become single quotes, turning
                    // class="colored-href" into class='colored-href'. "</" becomes "<\/", so a
                    // </script> in the text cannot end the enclosing script element. CR and LF
                    // become \r and \n escapes. Example: <div>a</div> is written as <div>a<\/div>.
                    Write(Html.Raw(keyValuePair.Value.ToString().Replace("\\", "\\\\").Replace("\"", "'").Replace("</", "<\\/").Replace("\r", "\\r").Replace("\n", "\\n")));
                    EndContext();
                    BeginContext(1565, 3, true);
                    WriteLiteral("\"\r\n");
                    EndContext();
                }
                else
                {
                    BeginContext(1602, 28, true);
                    WriteLiteral("                            ");
                    EndContext();
                    BeginContext(1632, 3, true);
                    WriteLiteral("  \"");
                    EndContext();
                    BeginContext(1637, 8, false);
                    Write(keyValuePair.Key);
                    EndContext();
                    BeginContext(1646, 4, true);
                    WriteLiteral("\": '");
                    EndContext();
                    BeginContext(1652, 207, false);
                    // The value is HTML-encoded (null becomes empty) and placed inside a
                    // single-quoted script string. Backslashes are doubled first, and single
                    // quotes get a backslash. Then CRLF, a lone CR and a lone LF each become
                    // <br/>; CRLF goes first, so one line break yields one <br/> and not two.
                    // Last, an encoded <br> is turned back into markup, so "a<br>b", CRLF, "c"
                    // ends as a<br/>b<br/>c. Only the exact form <br> is restored; <br/> or <BR>
                    // stay encoded text.
                    Write(Html.Raw(System.Web.HttpUtility.HtmlEncode(keyValuePair.Value ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));
                    EndContext();
                    BeginContext(1860, 3, true);
                    WriteLiteral("'\r\n");
                    EndContext();
                }

                // KeyValuePair is a struct compared field by field, and dictionary keys are
                // unique, so only the final entry equals valueRow.Last() and every other entry is
                // followed by a comma. Last() walks the dictionary again for each entry, so the
                // cost grows with the square of the entry count.
                if (!keyValuePair.Equals(valueRow.Last()))
                {
                    BeginContext(1954, 28, true);
                    WriteLiteral("                            ");
                    EndContext();
                    BeginContext(1984, 5, true);
                    WriteLiteral("  ,\r\n");
                    EndContext();
                }
            }
            BeginContext(2039, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(2061, 5, true);
            // Closes the object literal for the row.
            WriteLiteral("  }\r\n");
            EndContext();
#line 55 "Views/Repository/Detail_TaggedValue.cshtml"
             // Dictionary is a reference type, so this compares instances. A comma follows each
             // row that is not the group's last instance, which keeps the array free of a trailing
             // comma.
             if (!valueRow.Equals(section.Last()))
            {

#line default
#line hidden
            BeginContext(2127, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(2153, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 57 "Views/Repository/Detail_TaggedValue.cshtml"
            }

        }

#line default
#line hidden
            BeginContext(2200, 104, true);
            // Ends the array literal and opens the container that holds this group's table.
            WriteLiteral("            ];\r\n                </script>\r\n\r\n                <div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 63 "Views/Repository/Detail_TaggedValue.cshtml"
                     // RepoPropertyBundle is scanned for entries keyed "TaggedValue". Each such
                     // entry yields a table: Value.Item1 names the data columns and Value.Item2
                     // describes the child-row layout. When no entry has that key, no table is
                     // written and the ready script's selectors match nothing.
                     foreach (var propertyBundle in Model.RepoPropertyBundle)
                    {
                        if (propertyBundle.Key == "TaggedValue")
                        {

#line default
#line hidden
            BeginContext(2500, 34, true);
            WriteLiteral("                            <table");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 2534, "\"", 2573, 2);
            WriteAttributeValue("", 2539, "repository-detail-taggedvalue_", 2539, 30, true);
#line 66 "Views/Repository/Detail_TaggedValue.cshtml"
// Every selector in the ready script targets the id repository-detail-taggedvalue_i; for group 1
// that is #repository-detail-taggedvalue_1.
WriteAttributeValue("", 2569, i, 2569, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2574, 212, true);
            // The first, empty header cell stands for the expand column (details-control), which
            // is also the first entry in the DataTables columns.
            WriteLiteral(" class=\"repository-detail-extend\">\r\n                                <thead>\r\n                                    <tr>\r\n                                        <th>\r\n                                        </th>\r\n");
            EndContext();
#line 71 "Views/Repository/Detail_TaggedValue.cshtml"
                                         // One header is written per property name, in Item1
                                         // order. The DataTables columns below come from the same
                                         // list in the same order, so header k and column k
                                         // describe the same field.
                                         foreach (string propertyName in propertyBundle.Value.Item1)
                                        {

#line default
#line hidden
            BeginContext(2922, 98, true);
            WriteLiteral("                                            <th>\r\n                                                ");
            EndContext();
            BeginContext(3022, 17, false);
#line 73 "Views/Repository/Detail_TaggedValue.cshtml"
                                           // Header text is the property name looked up in the
                                           // view localizer.
                                           Write(Localizer[propertyName]);

#line default
#line hidden
            EndContext();
            BeginContext(3040, 53, true);
            WriteLiteral("\r\n                                            </th>\r\n");
            EndContext();
#line 75 "Views/Repository/Detail_TaggedValue.cshtml"
                                        }

#line default
#line hidden
            BeginContext(3136, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 76 "Views/Repository/Detail_TaggedValue.cshtml"
                                         // The action column header uses the same
                                         // Editable-or-Deletable test as the render column below.
                                         // The header count is 1, plus the Item1 count, plus 0 or
                                         // 1, and it must equal the column count DataTables
                                         // receives. Three names with Editable true give five
                                         // headers and five columns.
                                         if (Model.Editable || Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(3262, 101, true);
            WriteLiteral("                                            <th>\r\n                                            </th>\r\n");
            EndContext();
#line 79 "Views/Repository/Detail_TaggedValue.cshtml"
                                        }

#line default
#line hidden
            BeginContext(3406, 255, true);
            // tbody is left empty because DataTables builds the rows from elementArray_i. tfoot is
            // left empty because the ready script copies the header row into it.
            WriteLiteral("                                    </tr>\r\n                                </thead>\r\n                                <tbody></tbody>\r\n                                <tfoot>\r\n                                </tfoot>\r\n                            </table>\r\n");
            EndContext();
#line 86 "Views/Repository/Detail_TaggedValue.cshtml"
                        }
                    }

#line default
#line hidden
            BeginContext(3711, 154, true);
            // The ready handler first copies thead's HTML into tfoot, giving the footer one th per
            // column. DataTables reads the footer when it is initialised, so this copy must happen
            // before the DataTable call.
            WriteLiteral("                </div>\r\n\r\n                <script>\r\n                $(document).ready(function() {\r\n                    $(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(3867, 1, false);
#line 94 "Views/Repository/Detail_TaggedValue.cshtml"
                                                        Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(3869, 48, true);
            WriteLiteral(" tfoot\").html($(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(3919, 1, false);
#line 94 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                                    Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(3921, 398, true);
            // Each group's ready script creates the tabs widget on #tabs_detail, and collapsible
            // lets a click on the active tab close it. When a tab fetches remote content,
            // beforeLoad empties the panels, calls loadingOverlayRound and attaches a localized
            // $.notify error for a failed request. load then calls loadingOverlayDetailStop.
            WriteLiteral(" thead\").html());\r\n\r\n                    $(\"#tabs_detail\").tabs({\r\n                        collapsible: true,\r\n                        beforeLoad: function(event, ui) {\r\n                            $(\"#tabs_detail > div\").empty();\r\n                            loadingOverlayRound(\"#tabs_detail\");\r\n\r\n                            ui.jqXHR.fail(function() {\r\n                                $.notify(\"");
            EndContext();
            BeginContext(4321, 31, false);
#line 100 "Views/Repository/Detail_TaggedValue.cshtml"
                                     // Written inside a double-quoted script string without
                                     // further encoding, so the translation must not contain a
                                     // double quote.
                                     Write(SharedLocalizer["System error"]);

#line default
#line hidden
            EndContext();
            BeginContext(4353, 335, true);
            // formatChildRow_i(data) returns the HTML for one row's expanded detail; the click
            // handler below calls it with row.data().
            WriteLiteral("\", { position:\"top center\", className: \"error\" });\r\n                            });\r\n                        },\r\n                        load: function(event, ui) {\r\n                            loadingOverlayDetailStop(\"#tabs_detail\");\r\n                        }\r\n                    });\r\n\r\n                    function formatChildRow_");
            EndContext();
            BeginContext(4690, 1, false);
#line 107 "Views/Repository/Detail_TaggedValue.cshtml"
                                         Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(4692, 52, true);
            WriteLiteral("(data) {\r\n                        var text = \"\";\r\n\r\n");
            EndContext();
#line 110 "Views/Repository/Detail_TaggedValue.cshtml"
                         // Each "TaggedValue" entry assigns text afresh, so with more than one
                         // such entry only the last one's table is returned. The markup comes from
                         // Value.Item2: one tr per row, and one td per column with colspan Size, a
                         // localized label and a div holding that column's value.
                         foreach (var propertyBundle in Model.RepoPropertyBundle)
                        {
                            if (propertyBundle.Key == "TaggedValue")
                            {

#line default
#line hidden
            BeginContext(4902, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4936, 54, true);
            // The escaped quotes leave \" inside the script's own double-quoted string, giving the
            // table a class attribute.
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 114 "Views/Repository/Detail_TaggedValue.cshtml"
                                 foreach (var row in propertyBundle.Value.Item2)
                                {

#line default
#line hidden
            BeginContext(5079, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(5117, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 116 "Views/Repository/Detail_TaggedValue.cshtml"
                                     foreach (var col in row)
                                    {

#line default
#line hidden
            BeginContext(5202, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(5248, 17, true);
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(5267, 10, false);
#line 118 "Views/Repository/Detail_TaggedValue.cshtml"
                                                           // col.Size becomes the td colspan, so a Size of 2
                                                           // spans two cells of the child table.
                                                           Write(col.Size);

#line default
#line hidden
            EndContext();
            BeginContext(5278, 56, true);
            WriteLiteral("\\\">\" +\r\n                                                ");
            EndContext();
            BeginContext(5336, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(5348, 21, false);
#line 119 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                 Write(Localizer[col.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(5370, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
            BeginContext(5385, 48, true);
            WriteLiteral("                                                ");
            EndContext();
            BeginContext(5435, 61, true);
            WriteLiteral("  \"<div>\" +\r\n                                                ");
            EndContext();
            BeginContext(5498, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(5511, 10, false);
#line 123 "Views/Repository/Detail_TaggedValue.cshtml"
                                   // col.Name is written bare after "data.", so it must be a valid
                                   // script identifier and should match a row key. For Name Notes
                                   // the cell shows data.Notes, and a missing key shows the text
                                   // undefined. The value is joined in as HTML: a raw "Value"
                                   // string renders as its div or link span, and encoded values
                                   // render as text with <br/> breaks.
                                   Write(col.Name);

#line default
#line hidden
            EndContext();
            BeginContext(5522, 51, true);
            WriteLiteral("+\r\n                                                ");
            EndContext();
            BeginContext(5575, 58, true);
            WriteLiteral("  \"</div>\" +\r\n                                            ");
            EndContext();
            BeginContext(5635, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 129 "Views/Repository/Detail_TaggedValue.cshtml"
                                    }

#line default
#line hidden
            BeginContext(5691, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(5729, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 131 "Views/Repository/Detail_TaggedValue.cshtml"
                                }

#line default
#line hidden
            BeginContext(5779, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(5813, 15, true);
            // Closes the child table string and ends the assignment.
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 132 "Views/Repository/Detail_TaggedValue.cshtml"
                            }
                        }

#line default
#line hidden
            BeginContext(5886, 93, true);
            // table_i holds the DataTables API instance used below for buttons, column search and
            // child rows.
            WriteLiteral("                        return text;\r\n                    }\r\n\r\n                    var table_");
            EndContext();
            BeginContext(5981, 1, false);
#line 136 "Views/Repository/Detail_TaggedValue.cshtml"
                            Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(5983, 37, true);
            WriteLiteral(" = $(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(6022, 1, false);
#line 136 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                           Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(6024, 444, true);
            // The table shows 10 rows per page with full-number paging and no page-size selector.
            // Searching stays on because the footer inputs use column search, while the global
            // search box is hidden further down. Rows come straight from elementArray_i, not from
            // the DOM.
            WriteLiteral("\").DataTable({\r\n                        paging: true,\r\n                        ordering: true,\r\n                        info: true,\r\n                        autoWidth: true,\r\n                        lengthChange: false,\r\n                        searching: true,\r\n\r\n                        pageLength: 10,\r\n                        width: \"100%\",\r\n                        pagingType: \"full_numbers\",\r\n\r\n                        data: elementArray_");
            EndContext();
            BeginContext(6470, 1, false);
#line 149 "Views/Repository/Detail_TaggedValue.cshtml"
                                          Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(6472, 365, true);
            // The first column has no data source, empty content and no sorting. The click handler
            // finds its cells by the details-control class to toggle child rows.
            WriteLiteral(",\r\n                        columns:\r\n                            [\r\n                                {\r\n                                    className: \"details-control\",\r\n                                    orderable: false,\r\n                                    data: null,\r\n                                    defaultContent: \"\"\r\n                                }\r\n");
            EndContext();
#line 159 "Views/Repository/Detail_TaggedValue.cshtml"
                                // Columns are written from the same "TaggedValue" entries, in the
                                // same Item1 order, as the headers, and each reads the row
                                // property of that name. Each column object starts with a comma
                                // because the fixed first column ends without one, giving [
                                // {first} ,{data:"A"} ,{data:"B"} ].
                                foreach (var propertyBundle in Model.RepoPropertyBundle)
                                {
                                        if (propertyBundle.Key == "TaggedValue")
                                        {
                                            foreach (string propertyName in propertyBundle.Value.Item1)
                                            {

#line default
#line hidden
            BeginContext(7106, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7152, 50, true);
            WriteLiteral("  ,{\r\n                                            ");
            EndContext();
            BeginContext(7204, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(7219, 6, false);
#line 163 "Views/Repository/Detail_TaggedValue.cshtml"
                                                // DataTables reads a dot in this data string as a
                                                // path into nested objects, so a property name with
                                                // a dot would not reach the flat row key of the same
                                                // name.
                                                Write(propertyName);

#line default
#line hidden
            EndContext();
            BeginContext(7226, 47, true);
            WriteLiteral("\"\r\n                                            ");
            EndContext();
            BeginContext(7275, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 164 "Views/Repository/Detail_TaggedValue.cshtml"
                                            }
                                        }
                                    
                                }

#line default
#line hidden
            BeginContext(7397, 28, true);
            WriteLiteral("                            ");
            EndContext();
#line 168 "Views/Repository/Detail_TaggedValue.cshtml"
                             // The action column is added last, and only when Editable or
                             // Deletable, which matches the extra header. Its render function
                             // builds the buttons from the row's data.
                             if (Model.Editable || Model.Deletable)
                             {

#line default
#line hidden
            BeginContext(7501, 145, true);
            // render receives (data, type, row); only row is read, for row["PropertyID"].
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 172 "Views/Repository/Detail_TaggedValue.cshtml"
                                         if (Model.Editable)
                                        {

#line default
#line hidden
            BeginContext(7750, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7796, 60, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(7858, 73, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                 // The Edit URL is fixed on the server except for
                                                                                 // PropertyID, which the browser appends from the row
                                                                                 // object. A row with PropertyID 17 gives
                                                                                 // /Model/Edit?Guid=abc&View=2&Type=TaggedValue&Keys.PropertyID=17,
                                                                                 // and a row without that key gets the text
                                                                                 // undefined.
                                                                                 Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(7932, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(7935, 20, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                            Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(7956, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(7959, 10, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                  Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(7970, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(7978, 10, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                  Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(7989, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(7997, 29, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                              Write("TaggedValue");

#line default
#line hidden
            EndContext();
            BeginContext(8027, 87, true);
            // This text closes the script string, joins in row["PropertyID"] and reopens the
            // string for the rest of the anchor.
            WriteLiteral("&Keys.PropertyID=\" + row[\"PropertyID\"] + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(8116, 23, false);
#line 174 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                                                                                                                                                                      Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(8140, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 175 "Views/Repository/Detail_TaggedValue.cshtml"
                                        }

#line default
#line hidden
            BeginContext(8191, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 176 "Views/Repository/Detail_TaggedValue.cshtml"
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(8298, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(8344, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(8405, 75, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                  // The Delete link carries the same query as Edit. It
                                                                                  // differs only in its action, its button class and a
                                                                                  // 5px left margin that spaces it from an Edit button
                                                                                  // written before it.
                                                                                  Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(8481, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(8484, 20, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                              Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(8505, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(8508, 10, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                    Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(8519, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(8527, 10, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                    Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(8538, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(8546, 29, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                                Write("TaggedValue");

#line default
#line hidden
            EndContext();
            BeginContext(8576, 87, true);
            WriteLiteral("&Keys.PropertyID=\" + row[\"PropertyID\"] + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(8665, 25, false);
#line 178 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                                                                                                                                                                  Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(8691, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 179 "Views/Repository/Detail_TaggedValue.cshtml"
                                        }

#line default
#line hidden
            BeginContext(8742, 220, true);
            // The render column exists only when at least one flag is set, so at least one branch
            // ran and returnValue is never empty.
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
            EndContext();
#line 184 "Views/Repository/Detail_TaggedValue.cshtml"
                            }

#line default
#line hidden
            BeginContext(8972, 132, true);
            WriteLiteral("                            ],\r\n\r\n                        language: {\r\n                                                emptyTable: \"");
            EndContext();
            BeginContext(9106, 45, false);
#line 187 "Views/Repository/Detail_TaggedValue.cshtml"
                                                         // These texts are placed in double-quoted script
                                                         // strings. DataTables replaces _START_, _END_,
                                                         // _TOTAL_ and _MAX_, so translations must keep those
                                                         // tokens, which yield text such as Showing 11 to 20
                                                         // of 35 entries.
                                                         Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(9152, 39, true);
            WriteLiteral("\",\r\n                            info: \"");
            EndContext();
            BeginContext(9193, 62, false);
#line 188 "Views/Repository/Detail_TaggedValue.cshtml"
                            Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(9256, 44, true);
            WriteLiteral("\",\r\n                            infoEmpty: \"");
            EndContext();
            BeginContext(9302, 46, false);
#line 189 "Views/Repository/Detail_TaggedValue.cshtml"
                                 Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(9349, 47, true);
            WriteLiteral("\",\r\n                            infoFiltered: \"");
            EndContext();
            BeginContext(9398, 54, false);
#line 190 "Views/Repository/Detail_TaggedValue.cshtml"
                                      Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(9453, 46, true);
            WriteLiteral("\",\r\n                            zeroRecords: \"");
            EndContext();
            BeginContext(9501, 44, false);
#line 191 "Views/Repository/Detail_TaggedValue.cshtml"
                                    Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(9546, 41, true);
            WriteLiteral("\",\r\n                            search: \"");
            EndContext();
            BeginContext(9589, 26, false);
#line 192 "Views/Repository/Detail_TaggedValue.cshtml"
                               Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(9616, 105, true);
            WriteLiteral("\",\r\n                            paginate: {\r\n                                                    first: \"");
            EndContext();
            BeginContext(9723, 24, false);
#line 194 "Views/Repository/Detail_TaggedValue.cshtml"
                                                          Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(9748, 43, true);
            WriteLiteral("\",\r\n                                last: \"");
            EndContext();
            BeginContext(9793, 23, false);
#line 195 "Views/Repository/Detail_TaggedValue.cshtml"
                                       Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(9817, 43, true);
            WriteLiteral("\",\r\n                                next: \"");
            EndContext();
            BeginContext(9862, 23, false);
#line 196 "Views/Repository/Detail_TaggedValue.cshtml"
                                       Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(9886, 47, true);
            WriteLiteral("\",\r\n                                previous: \"");
            EndContext();
            BeginContext(9935, 27, false);
#line 197 "Views/Repository/Detail_TaggedValue.cshtml"
                                           Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(9963, 155, true);
            // Closes the paginate block, the language block and the options object.
            WriteLiteral("\",\r\n                            }\r\n                                            }\r\n                                        });\r\n\r\n                    table_");
            EndContext();
            BeginContext(10120, 1, false);
#line 202 "Views/Repository/Detail_TaggedValue.cshtml"
                            Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10122, 68, true);
            // The Buttons container is placed before the global search box that DataTables creates
            // with the table id plus _filter. That box is hidden next, leaving the per-column
            // footer inputs as the only search fields.
            WriteLiteral(".buttons().container().insertBefore(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(10192, 1, false);
#line 202 "Views/Repository/Detail_TaggedValue.cshtml"
                                                                                                                                  Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10194, 66, true);
            WriteLiteral("_filter\");\r\n                    $(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(10262, 1, false);
#line 203 "Views/Repository/Detail_TaggedValue.cshtml"
                                        Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10264, 91, true);
            WriteLiteral("_filter\").css(\"display\", \"none\");\r\n\r\n                    $(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(10357, 1, false);
#line 205 "Views/Repository/Detail_TaggedValue.cshtml"
                                                Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10359, 148, true);
            // Each footer cell copied from the header gets a text input, one per column, including
            // the expand and action columns.
            WriteLiteral(" tfoot th\").each(function() {\r\n                        $(this).html(\"<input type=\\\"text\\\">\");\r\n                    });\r\n\r\n                    table_");
            EndContext();
            BeginContext(10509, 1, false);
#line 209 "Views/Repository/Detail_TaggedValue.cshtml"
                            Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10511, 428, true);
            // Each input filters its own column. Both keyup and change fire, and comparing with
            // the current search skips a redraw when the text has not changed.
            WriteLiteral(".columns().every(function() {\r\n                        var that = this;\r\n\r\n                        $(\"input\", this.footer()).on(\"keyup change\", function() {\r\n                            if(that.search() !== this.value) {\r\n                                that.search(this.value).draw();\r\n                            }\r\n                        });\r\n                    });\r\n\r\n                    $(\"#repository-detail-taggedvalue_");
            EndContext();
            BeginContext(10941, 1, false);
#line 221 "Views/Repository/Detail_TaggedValue.cshtml"
                                                Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10943, 154, true);
            // Clicking an expand cell toggles that row's child. A shown child is hidden and the
            // row loses class shown. Otherwise formatChildRow_i builds the child from the row's
            // data object, the row gains shown, and the child row gets cssFinalTable.
            WriteLiteral(" tbody\").on(\"click\", \"td.details-control\", function() {\r\n                        var tr = $(this).closest(\"tr\");\r\n                        var row = table_");
            EndContext();
            BeginContext(11099, 1, false);
#line 223 "Views/Repository/Detail_TaggedValue.cshtml"
                                        Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(11101, 252, true);
            WriteLiteral(".row(tr);\r\n\r\n                        if(row.child.isShown()) {\r\n                            row.child.hide();\r\n                            tr.removeClass(\"shown\");\r\n                        } else {\r\n                            row.child(formatChildRow_");
            EndContext();
            BeginContext(11355, 1, false);
#line 228 "Views/Repository/Detail_TaggedValue.cshtml"
                                                      Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(11357, 925, true);
            // A double-click or doubletap on any span.colored-href, such as the link spans kept by
            // the raw Value branch, pushes a history state with its data-guid and URL
            // /Repository?guid=<guid>. It then closes the jQuery UI dialog that contains the span.
            // The handler is delegated from document, so spans added later also respond. Finally
            // every .repository-detail-extend table is set to full width.
            WriteLiteral("(row.data())).show();\r\n                            tr.addClass(\"shown\");\r\n                            tr.next().addClass(\"cssFinalTable\");\r\n                        }\r\n                    });\r\n\r\n                    $(document).on(\"dblclick doubletap\", \"span.colored-href\", function () {\r\n                        History.pushState(\r\n                            {\r\n                                guid: $(this).attr(\"data-guid\")\r\n                            },\r\n                            \"\",\r\n                            \"/Repository?guid=\" + $(this).attr(\"data-guid\")\r\n                        );\r\n\r\n                        $(this).closest(\".ui-dialog-content\").dialog(\"close\");\r\n                    });\r\n\r\n                    $(\".repository-detail-extend\").each(function () {\r\n                        $(this).css(\"width\", \"100%\");\r\n                    });\r\n                });\r\n                </script>\r\n            </div>\r\n");
            EndContext();
#line 253 "Views/Repository/Detail_TaggedValue.cshtml"
            // Advances to the next group, so its panel, array, table and functions get the next
            // number.
            i++;
        }

#line default
#line hidden
            BeginContext(12324, 6, true);
            // Closes #tabs_detail.
            WriteLiteral("</div>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills properties marked RazorInject before ExecuteAsync runs. This
        /// page reads SharedLocalizer, Localizer, Url and Html from them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// Supplies the button labels, the error message and all DataTables interface texts.
        /// </summary>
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
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Resolves group keys, column headers and child-row labels against this view's resources.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the Add, Edit and Delete action paths.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Supplies Raw, which lets the prepared JavaScript value strings pass through Write
        /// without encoding.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyOperationViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
