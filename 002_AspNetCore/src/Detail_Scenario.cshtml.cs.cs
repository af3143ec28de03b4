/*
 * Renders the Scenario detail of a repository artefact without a layout, as three parts: a
 * JavaScript array of scenario records, an HTML table, and a script that turns that table into a
 * DataTables grid. ExecuteAsync walks the scenarios on Model.Detail twice, once into elementArray
 * and once into table rows. It walks Model.RepoPropertyBundle three times and uses only the group
 * keyed Scenario each time: for the header cells, for the template of the expandable child row,
 * and for the DataTables column list. The header cells and the column list are built from the same
 * names (the group's Item1) and the same Editable/Deletable test, so their widths match. Localized
 * text comes from the injected Localizer and SharedLocalizer, and links come from the injected Url
 * helper; all of these are set before ExecuteAsync runs.
 */
#pragma checksum "/Views/Repository/Detail_Scenario.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "818cc4214050c52cc15faf4c33918720e0c6eb55"
namespace AspNetCore  
{ 
 
    using System; 
    using System.Collections.Generic; 
    using System.Linq; 
    using System.Threading.Tasks; 
    using System.Web;
    using Microsoft.AspNetCore.Mvc; 
    using Microsoft.AspNetCore.Mvc.Rendering; 
    using Microsoft.AspNetCore.Mvc.ViewFeatures;  
 
 
    using Microsoft.AspNetCore.Html; 
    using Microsoft.AspNetCore.Identity; 
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization; 

    /// <summary>
    /// Each attribute pairs a view path with a SHA1 checksum of that file, so the Razor hosting
    /// layer can tell when the file on disk no longer matches this class.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d1dc8521833bd2d9b4a5a6b740c3778bffe61444", @"/Views/Repository/Detail_Scenario.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Scenario : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in a single pass from top to bottom. Nothing is awaited, so
        /// the output order is exactly the statement order. That order matters in the browser:
        /// elementArray is a page-level variable that the first script block declares and the
        /// second script block reads as the grid's data.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair wraps one write and records its position and
            // length in the view source, plus a flag for literal text. The pairs are for
            // instrumentation; the response text comes only from the WriteLiteral, Write and
            // attribute calls between them.
            BeginContext(82, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "/Views/Repository/Detail_Scenario.cshtml"
  
    // A null Layout makes the view render on its own, so the response holds only this markup and
    // its scripts. The jQuery and DataTables functions the scripts call must already be loaded by
    // the page that receives it.
    Layout = null;

#line default
#line hidden
            BeginContext(103, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Views/Repository/Detail_Scenario.cshtml"
// Stores the title in ViewData, where other views that share this ViewData can read it.
ViewData["Title"] = "Artefact Detail - Scenario";

#line default
#line hidden
            BeginContext(159, 38, true);
            // Opens the first script block and the elementArray literal. Each scenario adds one
            // object literal, and DataTables later uses that object as the row's data.
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
            EndContext();
#line 8 "/Views/Repository/Detail_Scenario.cshtml"
     // Model.Detail is cast through object to RepoDetailElement<string>, so the cast is checked at
     // run time and a Detail of any other type throws InvalidCastException here. Each scenario is
     // a string-keyed dictionary and becomes one JavaScript object whose property names are its
     // keys.
     foreach (IDictionary<string, object> element in ((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)(object)Model.Detail).Scenarios)
    {

#line default
#line hidden
            BeginContext(326, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(340, 5, true);
            WriteLiteral("  {\r\n");
            EndContext();
            BeginContext(347, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(361, 143, true);
            // The Structured property holds HTML inside a single-quoted JavaScript string. The
            // HTML is a clickable div whose data attributes name the Repository controller, the
            // Detail_StructuredScenario action, the scenario's ScenarioGUID and the detail's _key.
            // DataTables shows it in the Structured column.
            WriteLiteral("  \"Structured\": \'<div class=\"ui-click-event\" data-controller=\"Repository\" data-action=\"Detail_StructuredScenario\" data-attribute-ScenarioGuid=\"");
            EndContext();
            BeginContext(506, 23, false);
#line 10 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                              // Write HTML-encodes the value before output. Each
                                                                                                                              // scenario is expected to carry a ScenarioGUID
                                                                                                                              // entry.
                                                                                                                              Write(element["ScenarioGUID"]);

#line default
#line hidden
            EndContext();
            BeginContext(530, 23, true);
            WriteLiteral("\" data-attribute-guid=\"");
            EndContext();
            BeginContext(555, 87, false);
#line 10 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                           // The same Detail is cast on to RepoDetail<string>
                                                                                                                                                           // to read _key. So every scenario's div carries the
                                                                                                                                                           // same guid attribute, taken from the detail, next
                                                                                                                                                           // to its own ScenarioGuid.
                                                                                                                                                           Write(((EaInfoportT3.Models.RepositoryViewModels.RepoDetail<string>)(EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)(object)Model.Detail)._key);

#line default
#line hidden
            EndContext();
            BeginContext(643, 29, true);
            WriteLiteral("\"><span class=\"colored-href\">");
            EndContext();
            BeginContext(674, 19, false);
#line 10 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                            // Localizer is the view localizer, so Detail is
                                                                                                                                                                                                                                                            // looked up in this view's own resources. The result
                                                                                                                                                                                                                                                            // is HTML content and is written without further
                                                                                                                                                                                                                                                            // encoding.
                                                                                                                                                                                                                                                            Write(Localizer["Detail"]);

#line default
#line hidden
            EndContext();
            BeginContext(694, 28, true);
            WriteLiteral("</span></div>\'\r\n            ");
            EndContext();
            BeginContext(724, 5, true);
            // This comma separates the Structured property from the scenario's own properties
            // written next.
            WriteLiteral("  ,\r\n");
            EndContext();
#line 11 "/Views/Repository/Detail_Scenario.cshtml"
            // Each key/value pair of the scenario becomes one property of the object, in the
            // dictionary's enumeration order. Keys are written as quoted property names, so
            // JavaScript accepts any string key.
            foreach (var cell in element)
            {
                
#line default
#line hidden
#line 12 "/Views/Repository/Detail_Scenario.cshtml"
                   
                    // XMLContent is written as an empty string instead of its value, so the
                    // property exists on the row object but sends no content to the browser.
                    if (cell.Key == "XMLContent")
                    {

#line default
#line hidden
            BeginContext(825, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(847, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(852, 8, false);
#line 15 "/Views/Repository/Detail_Scenario.cshtml"
                                          Write(cell.Key);

#line default
#line hidden
            EndContext();
            BeginContext(861, 7, true);
            WriteLiteral("\": \'\'\r\n");
            EndContext();
#line 16 "/Views/Repository/Detail_Scenario.cshtml"
                    }
                    else
                    {

#line default
#line hidden
            BeginContext(894, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(916, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(921, 8, false);
#line 18 "/Views/Repository/Detail_Scenario.cshtml"
                                          Write(cell.Key);

#line default
#line hidden
            EndContext();
            BeginContext(930, 4, true);
            WriteLiteral("\": \'");
            EndContext();
            BeginContext(936, 207, false);
#line 18 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                      // The value becomes the body of a single-quoted
                                                                                      // JavaScript string that DataTables inserts as cell
                                                                                      // HTML. It is HTML-encoded first. Backslashes are
                                                                                      // doubled before quote escapes are added, so the
                                                                                      // added backslashes are not doubled too. CRLF is
                                                                                      // replaced before lone CR and LF, so each line break
                                                                                      // becomes one <br/>. Last, encoded <br> tags are
                                                                                      // turned back into real ones. Example: C:\x, CRLF,
                                                                                      // <br> becomes C:\x CRLF &lt;br&gt;, then C:\\x CRLF
                                                                                      // &lt;br&gt;, then C:\\x<br/>&lt;br&gt;, then
                                                                                      // C:\\x<br/><br/>. Html.Raw stops Write from
                                                                                      // encoding the result again, and a null value writes
                                                                                      // an empty string.
                                                                                      Write(Html.Raw(HttpUtility.HtmlEncode(cell.Value ?? "").Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
            EndContext();
            BeginContext(1144, 3, true);
            WriteLiteral("\'\r\n");
            EndContext();
#line 20 "/Views/Repository/Detail_Scenario.cshtml"
                    }
                    
                    // A comma follows every pair except the last. Each cell is compared by value
                    // with element.Last(), and a dictionary cannot hold two pairs with the same
                    // key, so only the final pair matches and gets no comma.
                    if (!cell.Equals(element.Last()))
                    {

#line default
#line hidden
            BeginContext(1221, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(1243, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 23 "/Views/Repository/Detail_Scenario.cshtml"
                    }
                
#line default
#line hidden
#line 24 "/Views/Repository/Detail_Scenario.cshtml"
           }

#line default
#line hidden
            BeginContext(1282, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(1296, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 26 "/Views/Repository/Detail_Scenario.cshtml"
        // The same rule one level up: a comma follows each scenario object except the one for
        // which Equals against Scenarios.Last() is true. Scenarios is enumerated to its end for
        // this test on every scenario.
        if (!element.Equals(((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)(object)Model.Detail).Scenarios.Last())) { 

#line default
#line hidden
            BeginContext(1440, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(1458, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 27 "/Views/Repository/Detail_Scenario.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(1489, 64, true);
            // Closes elementArray and the first script, then opens the container div that holds
            // the optional Create button and the table.
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 31 "/Views/Repository/Detail_Scenario.cshtml"
     // The Create button is written only when Model.Creatable is true; otherwise this block writes
     // nothing.
     if (Model.Creatable)
    {

#line default
#line hidden
            BeginContext(1587, 100, true);
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            EndContext();
            // Starts an href attribute assembled from nine pieces. Pieces flagged true are literal
            // query syntax and are written as they are; the others are values and go through HTML
            // encoding. With a Guid of g and a View of v, the result is the URL Url.Action returns
            // for Add on Model, followed by ?Guid=g&Type=Scenario&View=v.
            BeginWriteAttribute("href", " href=\"", 1687, "\"", 1861, 9);
#line 34 "/Views/Repository/Detail_Scenario.cshtml"
WriteAttributeValue("", 1694, Url.Action("Add", "Model"), 1694, 75, false);

#line default
#line hidden
            WriteAttributeValue("", 1769, "?", 1769, 1, true);
            // Guid and Scenario are written as values rather than literals, so they pass through
            // HTML encoding, which leaves these plain words unchanged.
            WriteAttributeValue("", 1770, "Guid", 1770, 23, false);
            WriteAttributeValue("", 1793, "=", 1793, 1, true);
#line 34 "/Views/Repository/Detail_Scenario.cshtml"
// Model.Guid and Model.View are repeated in the Edit and Delete links below, so all three actions
// receive the same Guid and View.
WriteAttributeValue("", 1794, Model.Guid, 1794, 13, false);

#line default
#line hidden
            WriteAttributeValue("", 1807, "&Type=", 1807, 6, true);
            WriteAttributeValue("", 1813, "Scenario", 1813, 29, false);
            WriteAttributeValue("", 1842, "&View=", 1842, 6, true);
#line 34 "/Views/Repository/Detail_Scenario.cshtml"
WriteAttributeValue("", 1848, Model.View, 1848, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1862, 59, true);
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
            EndContext();
            BeginContext(1923, 25, false);
#line 35 "/Views/Repository/Detail_Scenario.cshtml"
           // SharedLocalizer looks Create up in the SharedResource resources rather than in this
           // view's own resources.
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
            EndContext();
            BeginContext(1949, 36, true);
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
            EndContext();
#line 38 "/Views/Repository/Detail_Scenario.cshtml"
    }

#line default
#line hidden
            BeginContext(1992, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 40 "/Views/Repository/Detail_Scenario.cshtml"
    
    // Each group in RepoPropertyBundle carries two lists. Item1 holds the property names shown as
    // columns. Item2 holds the layout of the expanded child row, as rows of (name, colspan) pairs.
    // Only the group keyed Scenario is used, so if there is none, no table is written.
    foreach (KeyValuePair<string, Tuple<List<string>, List<List<Tuple<string, int>>>>> group in Model.RepoPropertyBundle)
    {
        if (group.Key == "Scenario")
        {

#line default
#line hidden
            BeginContext(2123, 198, true);
            // The first header cell is empty. It sits above the details-control column, which
            // toggles the child row.
            WriteLiteral("            <table id=\"repository-detail-scenario\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
            EndContext();
#line 46 "/Views/Repository/Detail_Scenario.cshtml"
                     // Writes one header cell per name in Item1, in list order. The DataTables
                     // columns list below is built from the same list in the same order, so header
                     // cells and column definitions line up.
                     foreach (var var in group.Value.Item1)
                    {

#line default
#line hidden
            BeginContext(2425, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(2493, 17, false);
#line 48 "/Views/Repository/Detail_Scenario.cshtml"
                           // Each name is looked up in the view localizer; a name with no resource
                           // entry is shown as it stands.
                           Write(Localizer[var]);

#line default
#line hidden
            EndContext();
            BeginContext(2511, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 50 "/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
            BeginContext(2575, 58, true);
            WriteLiteral("                        <th>\r\n                            ");
            EndContext();
            BeginContext(2635, 33, false);
#line 52 "/Views/Repository/Detail_Scenario.cshtml"
                       // Header for the Structured column, which shows the Detail link div taken
                       // from elementArray.
                       Write(Localizer["Structured Scenarios"]);

#line default
#line hidden
            EndContext();
            BeginContext(2669, 35, true);
            WriteLiteral("\r\n                        </th>\r\n\r\n");
            EndContext();
#line 55 "/Views/Repository/Detail_Scenario.cshtml"
                        // An extra header cell is added when either permission is set. The script
                        // adds its render column under the same condition, and the header width
                        // and the columns list must agree for the grid to match its header.
                        if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
            BeginContext(2796, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 58 "/Views/Repository/Detail_Scenario.cshtml"
                        }

#line default
#line hidden
            BeginContext(2892, 78, true);
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
            EndContext();
#line 61 "/Views/Repository/Detail_Scenario.cshtml"
                     // The body gets one row per scenario, from the same Scenarios list that
                     // filled elementArray. Each row has one cell per Item1 name, an empty
                     // Structured cell and, under the same condition as the header, an empty
                     // action cell.
                     foreach (IDictionary<string, object> row in ((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)(object)Model.Detail).Scenarios)
                    {

#line default
#line hidden
            BeginContext(3130, 30, true);
            WriteLiteral("                        <tr>\r\n");
            EndContext();
#line 63 "/Views/Repository/Detail_Scenario.cshtml"
                             foreach (var var in group.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(3272, 36, true);
            WriteLiteral("                                <td>");
            EndContext();
            BeginContext(3310, 12, false);
#line 65 "/Views/Repository/Detail_Scenario.cshtml"
                                // Shows the scenario's value for this column name, HTML-encoded by
                                // Write. Each scenario is expected to hold every name listed in
                                // Item1.
                                Write(row[var]);

#line default
#line hidden
            EndContext();
            BeginContext(3323, 7, true);
            WriteLiteral("</td>\r\n");
            EndContext();
#line 66 "/Views/Repository/Detail_Scenario.cshtml"
                            }

#line default
#line hidden
            BeginContext(3361, 41, true);
            // This empty cell sits under the Structured header and keeps each row as wide as the
            // header.
            WriteLiteral("                            <td></td>\r\n\r\n");
            EndContext();
#line 69 "/Views/Repository/Detail_Scenario.cshtml"
                            // Uses the same condition as the header's extra cell, so each body row
                            // has as many cells as the header.
                            if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
            BeginContext(3502, 77, true);
            WriteLiteral("                                <td>\r\n                                </td>\r\n");
            EndContext();
#line 72 "/Views/Repository/Detail_Scenario.cshtml"
                            }

#line default
#line hidden
            BeginContext(3610, 31, true);
            WriteLiteral("                        </tr>\r\n");
            EndContext();
#line 74 "/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
            BeginContext(3664, 48, true);
            // Closes the table. Only a group keyed Scenario reaches this point.
            WriteLiteral("                </tbody>\r\n            </table>\r\n");
            EndContext();
#line 77 "/Views/Repository/Detail_Scenario.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(3730, 111, true);
            // Closes the container and opens the second script. Its body runs on document ready
            // and defines formatChildRow, which builds the HTML for a row's expanded detail from
            // that row's data object.
            WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
            EndContext();
#line 84 "/Views/Repository/Detail_Scenario.cshtml"
             // The child-row template is built on the server from Item2 of the Scenario group and
             // written out as JavaScript string concatenation. If no such group exists, text stays
             // empty and an expanded row's child is empty.
             foreach (KeyValuePair<string, Tuple<List<string>, List<List<Tuple<string, int>>>>> group in Model.RepoPropertyBundle)
            {
                if (group.Key == "Scenario")
                {

#line default
#line hidden
            BeginContext(3970, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(3992, 54, true);
            // text is reassigned, not appended to, so each Scenario group that is met replaces the
            // template built before it.
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 88 "/Views/Repository/Detail_Scenario.cshtml"
                         // Each inner list in Item2 becomes one <tr> of the detail table.
                         foreach (List<Tuple<string, int>> row in group.Value.Item2)
                        {

#line default
#line hidden
            BeginContext(4122, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(4148, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 90 "/Views/Repository/Detail_Scenario.cshtml"
                             // Each (name, span) pair becomes one cell. The int is written as the
                             // colspan, and the name is used both for the localized label and as
                             // the property read from data. For the pair (Description, 2), the
                             // script joins a td with colspan 2, a label holding the localized
                             // Description text, and a div holding data.Description.
                             foreach (Tuple<string, int> cell in row)
                            {

#line default
#line hidden
            BeginContext(4220, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4254, 17, true);
            // The backslash-escaped quotes put the attribute's quotes inside the JavaScript
            // double-quoted string.
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(4273, 10, false);
#line 92 "/Views/Repository/Detail_Scenario.cshtml"
                                           Write(cell.Item2);

#line default
#line hidden
            EndContext();
            BeginContext(4284, 44, true);
            WriteLiteral("\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(4330, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(4342, 21, false);
#line 93 "/Views/Repository/Detail_Scenario.cshtml"
                                       Write(Localizer[cell.Item1]);

#line default
#line hidden
            EndContext();
            BeginContext(4364, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
            BeginContext(4379, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(4417, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(4468, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(4481, 10, false);
#line 96 "/Views/Repository/Detail_Scenario.cshtml"
                                           // The name is written after data. as a bare property
                                           // access. Each name in Item2 must therefore be a valid
                                           // JavaScript identifier that matches a key of the
                                           // scenario objects in elementArray. A name with no
                                           // matching key reads undefined, and string
                                           // concatenation turns that into the text undefined.
                                           Write(cell.Item1);

#line default
#line hidden
            EndContext();
            BeginContext(4492, 39, true);
            WriteLiteral("+\r\n                                    ");
            EndContext();
            BeginContext(4533, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(4581, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 98 "/Views/Repository/Detail_Scenario.cshtml"
                            }

#line default
#line hidden
            BeginContext(4625, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(4651, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 99 "/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
            BeginContext(4689, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(4711, 15, true);
            // Closes the detail table string; formatChildRow returns it as text for row.child to
            // render.
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 101 "/Views/Repository/Detail_Scenario.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(4760, 679, true);
            // Binds a DataTables grid to every element with class repository-detail-extend, with
            // paging, ordering, search and info turned on, ten rows per page, and elementArray as
            // its data. The first column is the details-control toggle: data is null, so it reads
            // no property, and defaultContent supplies its empty cell.
            WriteLiteral(@"            return text;
        }

        var table = $("".repository-detail-extend"").DataTable({
            paging: true,
            ordering: true,
            info: true,
            autoWidth: true,
            lengthChange: false,
            searching: true,

            pageLength: 10,
            width: ""100%"",
            pagingType: ""full_numbers"",

            data: elementArray,
            columns:
                [
                    {
                        className: ""details-control"",
                        orderable: false,
                        data: null,
                        defaultContent: """"
                    }
");
            EndContext();
#line 128 "/Views/Repository/Detail_Scenario.cshtml"
                     // Adds one column per name in Item1 of the Scenario group, each reading the
                     // property of that name from the row objects in elementArray. Each entry
                     // starts with a comma, because the details-control column is always written
                     // first, so the array stays well formed.
                     foreach (KeyValuePair<string, Tuple<List<string>, List<List<Tuple<string, int>>>>> group in Model.RepoPropertyBundle)
                    {
                        if (group.Key == "Scenario")
                        {
                            foreach (string var in group.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(5666, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(5700, 38, true);
            WriteLiteral("  ,{\r\n                                ");
            EndContext();
            BeginContext(5740, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(5755, 6, false);
#line 136 "/Views/Repository/Detail_Scenario.cshtml"
                                        // This data name must equal the key used in the scenario
                                        // dictionaries, since DataTables reads the property of
                                        // that name from each elementArray object.
                                        Write(var);

#line default
#line hidden
            EndContext();
            BeginContext(5762, 35, true);
            WriteLiteral("\"\r\n                                ");
            EndContext();
            BeginContext(5799, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 138 "/Views/Repository/Detail_Scenario.cshtml"
                            }
                        }
                    }

#line default
#line hidden
            BeginContext(5885, 91, true);
            // The Structured column reads the Detail link HTML that was built into each row
            // object.
            WriteLiteral("                    ,{\r\n                        data: \"Structured\"\r\n                    }\r\n");
            EndContext();
#line 143 "/Views/Repository/Detail_Scenario.cshtml"
                    // The action column is added under the same condition as the extra header
                    // cell. It has no data property; its render function builds the buttons from
                    // the row object.
                    if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(6080, 145, true);
            // DataTables calls render with the cell data, the request type and the full row
            // object. row is the elementArray entry, so the keys read below must exist there.
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 147 "/Views/Repository/Detail_Scenario.cshtml"
                                         // Each permission is checked on the server, so the Edit
                                         // or Delete markup appears in the script only when the
                                         // model allows it.
                                         if (Model.Editable)
                                        {

#line default
#line hidden
            BeginContext(6329, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(6375, 60, true);
            // The Edit link's href is the Edit action on Model, with Guid, View and Type=Scenario
            // fixed on the server. Two Keys. parameters follow, whose values are read from the row
            // in the browser.
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(6437, 73, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                             Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(6511, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(6514, 20, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                        Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(6535, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(6538, 10, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                            Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(6549, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(6557, 10, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                       Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(6568, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(6576, 26, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                           Write("Scenario");

#line default
#line hidden
            EndContext();
            BeginContext(6603, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(6611, 29, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                    // ModelEntityScenario.Object_ID is written twice:
                                                                                                                                                                                                                                    // once as the suffix of the Keys. parameter name,
                                                                                                                                                                                                                                    // and once as the property name read from row. So
                                                                                                                                                                                                                                    // the parameter name and the row key are the same
                                                                                                                                                                                                                                    // string. With a name n and a row value 7, the query
                                                                                                                                                                                                                                    // gains &Keys.n=7.
                                                                                                                                                                                                                                    Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6641, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(6653, 29, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                          Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6683, 12, true);
            WriteLiteral("\"] + \"&Keys.");
            EndContext();
            BeginContext(6697, 28, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                     // The second key parameter is built the same way
                                                                                                                                                                                                                                                                                     // from ModelEntityScenario.Scenario: the same string
                                                                                                                                                                                                                                                                                     // serves as the parameter suffix and as the row
                                                                                                                                                                                                                                                                                     // property read.
                                                                                                                                                                                                                                                                                     Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario);

#line default
#line hidden
            EndContext();
            BeginContext(6726, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(6738, 28, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                                            Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario);

#line default
#line hidden
            EndContext();
            BeginContext(6767, 51, true);
            WriteLiteral("\"] + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(6820, 23, false);
#line 149 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                                                                                              Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(6844, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 150 "/Views/Repository/Detail_Scenario.cshtml"
                                        }

#line default
#line hidden
            BeginContext(6895, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 151 "/Views/Repository/Detail_Scenario.cshtml"
                                         // The Delete link repeats the Edit link's query exactly,
                                         // but points at the Delete action and uses the danger
                                         // style with a 5px margin.
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(7002, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7048, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(7109, 75, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                            Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(7185, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(7188, 20, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                          Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(7209, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(7212, 10, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                              Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(7223, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(7231, 10, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                         Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(7242, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(7250, 26, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                             Write("Scenario");

#line default
#line hidden
            EndContext();
            BeginContext(7277, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(7285, 29, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                      Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(7315, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(7327, 29, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                            Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(7357, 12, true);
            WriteLiteral("\"] + \"&Keys.");
            EndContext();
            BeginContext(7371, 28, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                       Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario);

#line default
#line hidden
            EndContext();
            BeginContext(7400, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(7412, 28, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                                              Write(Calvovia.AspNetCore.Model.ModelEntityScenario.Scenario);

#line default
#line hidden
            EndContext();
            BeginContext(7441, 51, true);
            WriteLiteral("\"] + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(7494, 25, false);
#line 153 "/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                                                                                                Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(7520, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 154 "/Views/Repository/Detail_Scenario.cshtml"
                                        }

#line default
#line hidden
            BeginContext(7571, 220, true);
            // Inside this block at least one of the two permissions is set, so returnValue always
            // holds one or two links when it is returned.
            WriteLiteral(@"
                                        return returnValue;
                                    },
                                    ""targets"": 0
                                }
                                ");
            EndContext();
#line 160 "/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
            BeginContext(7801, 76, true);
            // The grid's interface text comes from SharedLocalizer, so it follows the shared
            // resources rather than this view's own.
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
            EndContext();
            BeginContext(7879, 45, false);
#line 164 "/Views/Repository/Detail_Scenario.cshtml"
                        // emptyTable is shown when elementArray has no entries, that is when
                        // Scenarios is empty.
                        Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(7925, 27, true);
            WriteLiteral("\",\r\n                info: \"");
            EndContext();
            BeginContext(7954, 62, false);
#line 165 "/Views/Repository/Detail_Scenario.cshtml"
                  // DataTables itself replaces the _START_, _END_, _TOTAL_ and _MAX_ tokens in
                  // these strings, so translations must keep those tokens intact.
                  Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(8017, 32, true);
            WriteLiteral("\",\r\n                infoEmpty: \"");
            EndContext();
            BeginContext(8051, 46, false);
#line 166 "/Views/Repository/Detail_Scenario.cshtml"
                       Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(8098, 35, true);
            WriteLiteral("\",\r\n                infoFiltered: \"");
            EndContext();
            BeginContext(8135, 54, false);
#line 167 "/Views/Repository/Detail_Scenario.cshtml"
                            Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(8190, 34, true);
            WriteLiteral("\",\r\n                zeroRecords: \"");
            EndContext();
            BeginContext(8226, 44, false);
#line 168 "/Views/Repository/Detail_Scenario.cshtml"
                         Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(8271, 29, true);
            WriteLiteral("\",\r\n                search: \"");
            EndContext();
            BeginContext(8302, 26, false);
#line 169 "/Views/Repository/Detail_Scenario.cshtml"
                    Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(8329, 73, true);
            WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
            EndContext();
            BeginContext(8404, 24, false);
#line 171 "/Views/Repository/Detail_Scenario.cshtml"
                                    // Labels for the full_numbers pager, which shows first,
                                    // previous, numbered pages, next and last.
                                    Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(8429, 31, true);
            WriteLiteral("\",\r\n                    last: \"");
            EndContext();
            BeginContext(8462, 23, false);
#line 172 "/Views/Repository/Detail_Scenario.cshtml"
                                  Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(8486, 31, true);
            WriteLiteral("\",\r\n                    next: \"");
            EndContext();
            BeginContext(8519, 23, false);
#line 173 "/Views/Repository/Detail_Scenario.cshtml"
                                  Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(8543, 35, true);
            WriteLiteral("\",\r\n                    previous: \"");
            EndContext();
            BeginContext(8580, 27, false);
#line 174 "/Views/Repository/Detail_Scenario.cshtml"
                                      Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(8608, 1172, true);
            // After setup, the DataTables buttons container is moved in front of the grid's filter
            // wrapper, whose id DataTables forms from the table id plus _filter. The built-in
            // search box is then hidden. Each column then listens for keyup and change on a text
            // input in its footer, and redraws only when the typed value differs from that
            // column's current search.
            WriteLiteral(@""",
                }
            }
        });

        table.buttons().container().insertBefore(""#repository-detail-scenario_filter"");
        $(""#repository-detail-scenario_filter"").css(""display"", ""none"");

        $(""#repository-detail-risk tfoot th"").each(function() {
            $(this).html(""<input type=\""text\"">"");
        });

        table.columns().every(function() {
            var that = this;

            $(""input"", this.footer()).on(""keyup change"", function() {
                if(that.search() !== this.value) {
                    that.search(this.value).draw();
                }
            });
        });

        $(""#repository-detail-scenario tbody"").on(""click"", ""td.details-control"", function() {
            var tr = $(this).closest(""tr"");
            var row = table.row(tr);

            if(row.child.isShown()) {
                row.child.hide();
                tr.removeClass(""shown"");
            } else {
                row.child(formatChildRow(row.data())).");
            // Finishes the click handler. Clicking a details-control cell toggles the row's child
            // row: it hides an open child, or else builds a new one from formatChildRow on each
            // opening. Opening marks the parent row shown and gives the inserted child row, the
            // one right after it, the cssFinalTable class.
            WriteLiteral("show();\r\n                tr.addClass(\"shown\");\r\n                tr.next().addClass(\"cssFinalTable\");\r\n            }\r\n        });\r\n    });\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from dependency injection before ExecuteAsync
        /// runs. The rendering above uses SharedLocalizer, Localizer, Url and Html.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// Supplies the Create, Edit and Delete labels and the DataTables language strings.
        /// </summary>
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
        public IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Resolves strings from this view's own resources: Detail, the column names, the child-row
        /// labels and the Structured Scenarios header.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds the Add, Edit and Delete action links.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to this page's model; here it is used only for Html.Raw on the escaped scenario
        /// values.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; }
    }
}
#pragma warning restore 1591
