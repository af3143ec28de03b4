/*
 * Renders one repository element's issues as an HTML fragment with no layout page. It emits a
 * JavaScript array of issue records, an optional Create button and a table skeleton for the
 * property bundle keyed "Issue", then a script that turns that table into a paged, searchable
 * jQuery DataTables grid with expandable detail rows and per-row Edit and Delete links.
 * ExecuteAsync reads the same "Issue" bundle three times: for the table headers and body, for the
 * child-row template, and for the DataTables column list. These three outputs line up because they
 * walk the same Item1 and Item2 lists in the same order. Issue values flow from Model.Detail into
 * elementArray, from there into grid cells and child-row HTML, and through queryValue into the
 * Edit and Delete query strings.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Repository_Detail_Issue), @"mvc.1.0.view", @"/Views/Repository/Detail_Issue.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 25 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using EaInfoportT3;
    
    #line default
    #line hidden
    #line 1 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
    using System.Web;
    
    #line default
    #line hidden
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime;
    #line 3 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Controllers;
    
    #line default
    #line hidden
    #line 8 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 4 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Models;
    
    #line default
    #line hidden
    #line 9 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using Calvovia.AspNetCore.Identity;
    
    #line default
    #line hidden
    #line 10 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using Calvovia.AspNetCore.Model;
    
    #line default
    #line hidden
    #line 5 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Services;
    
    #line default
    #line hidden
    #line 6 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using EaInfoportT3.Helpers;
    
    #line default
    #line hidden
    #line 7 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 12 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using Calvovia.AspNetCore.Enumeration;
    
    #line default
    #line hidden
    #line 13 "D:\Repository\Eainfoportt3\Views\_ViewImports.cshtml"
    using Microsoft.Extensions.Configuration;
    
    #line default
    #line hidden
    // SHA-256 checksums of the view source and of the shared imports file, keyed by their paths,
    // let runtime compilation notice when either source has changed since this class was built;
    // the hash strings are opaque and must not be edited by hand.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"5f5f72791f8c8a7067caa56d84946c91426381163ee0620e50a566f492cd4deb", @"/Views/Repository/Detail_Issue.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Repository/Detail_Issue.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    #nullable restore
    internal sealed class Views_Repository_Detail_Issue : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole fragment in one pass, top to bottom, straight to the response writer.
        /// Nothing is awaited, which is why warning 1998 about an async method without await is
        /// switched off around it. Every Write of a plain value HTML-encodes it, while WriteLiteral
        /// and Html.Raw output pass through unchanged.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 2 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
  
    // With no layout the output is a bare fragment, so the host page must already have loaded
    // jQuery and DataTables before the scripts below run, because they call $ and DataTable
    // without loading either.
    Layout = null;

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 6 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Issues";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
            // elementArray becomes a JavaScript array literal with one object per issue, each
            // property named by an issue key and holding a single-quoted string; DataTables later
            // reads it as the grid's row data.
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
#nullable restore
#line 11 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
         // The cast throws InvalidCastException unless Model.Detail really is a
         // RepoDetailElement<string>, so this view only works for detail objects of that exact
         // shape.
         foreach (var item in ((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)Model.Detail).Issues)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            WriteLiteral("  {\r\n");
#nullable restore
#line 14 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                 // Each key/value entry of one issue becomes one property of that issue's
                 // JavaScript object, in enumeration order.
                 foreach (var issue in item)
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                ");
            WriteLiteral("  \"");
#nullable restore
#line 16 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                      // The key is HTML-encoded but not JavaScript-escaped, and it must match the
                      // names used elsewhere in this view: the DataTables column data names, the
                      // ModelEntityIssue key constants read from row in the action links, and the
                      // item.Name properties read in formatChildRow.
                      Write(issue.Key);

#line default
#line hidden
#nullable disable
            WriteLiteral("\": \'");
#nullable restore
#line 16 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                  // The value is HTML-encoded first, then escaped for a
                                  // single-quoted JavaScript string, and line breaks become <br/>
                                  // so the text shows as lines when inserted as HTML. For example,
                                  // null becomes an empty string. A value of C:\temp, CR LF, line2
                                  // keeps its backslash through encoding, has it doubled to
                                  // C:\\temp, and its CR LF pair becomes one <br/>, giving
                                  // C:\\temp<br/>line2, which JavaScript reads as
                                  // C:\temp<br/>line2. Replacing "\r\n" before the lone "\r" and
                                  // "\n" stops a CRLF pair from turning into two breaks. A stored
                                  // <br> tag is encoded to &lt;br&gt; and then turned back into
                                  // <br/>.
                                  Write(Html.Raw(HttpUtility.HtmlEncode(issue.Value ?? "").Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n");
#nullable restore
#line 17 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                               // A comma is written after every entry except one equal to the last
                               // entry, so the object literal has no trailing comma. Last() is
                               // only reached inside the loop, so an issue with no entries never
                               // calls it and renders as {}.
                               if (!issue.Equals(item.Last()))
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  ,\r\n");
#nullable restore
#line 19 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            }

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            WriteLiteral("  }\r\n");
#nullable restore
#line 22 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                 // Same separator rule one level up: objects are comma-separated, with none after
                 // the item equal to the last one. An empty Issues list skips the loop entirely
                 // and yields [].
                 if (!item.Equals(((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)Model.Detail).Issues.Last()))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                ");
            WriteLiteral("  ,\r\n");
#nullable restore
#line 24 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
        }

#line default
#line hidden
#nullable disable
            // The container div wraps the optional Create button and the table, and is closed once
            // all bundles are processed.
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
#nullable restore
#line 30 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
         // The Create button appears only when the model allows creation; otherwise the fragment
         // starts directly with the table.
         if (Model.Creatable)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            // The href is assembled piece by piece into
            // Add-URL?Guid=<Model.Guid>&Type=Issue&View=<Model.View>. Pieces passed as C# values,
            // including the URL, Guid and View, are HTML-encoded into the attribute, while the
            // "?", "=", "&Type=" and "&View=" pieces go out literally. Guid and View are not
            // URL-encoded here.
            BeginWriteAttribute("href", " href=\"", 1230, "\"", 1401, 9);
#nullable restore
#line 32 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
WriteAttributeValue("", 1237, Url.Action("Add", "Model"), 1237, 75, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1312, "?", 1312, 1, true);
            WriteAttributeValue("", 1313, "Guid", 1313, 23, false);
            WriteAttributeValue("", 1336, "=", 1336, 1, true);
#nullable restore
#line 32 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
WriteAttributeValue("", 1337, Model.Guid, 1337, 13, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1350, "&Type=", 1350, 6, true);
            WriteAttributeValue("", 1356, "Issue", 1356, 26, false);
            WriteAttributeValue("", 1382, "&View=", 1382, 6, true);
#nullable restore
#line 32 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
WriteAttributeValue("", 1388, Model.View, 1388, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
#nullable restore
#line 33 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
           // The button caption comes from the shared resource under the key "Create", so a
           // missing translation shows the key itself.
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
#nullable restore
#line 36 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 38 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
         // Only the bundle whose key is "Issue" produces a table. If there is no such bundle, no
         // table is written, formatChildRow returns an empty string, and the DataTable selector
         // below finds nothing to initialise.
         foreach (var bundle in Model.RepoPropertyBundle)
        {
            // Item1 of the bundle value is the ordered list of grid column names, and Item2 is the
            // layout of the expanded detail row.
            if (bundle.Key == "Issue")
            {

#line default
#line hidden
#nullable disable
            // The id is what the click handler for expanding rows binds to, and the
            // repository-detail-extend class is what the DataTable call selects. The first, empty
            // header cell is the expand-toggle column that DataTables fills with the
            // details-control class.
            WriteLiteral("            <table id=\"repository-detail-issue\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
#nullable restore
#line 45 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         // One header per column, localized through the view localizer with the
                         // column name as key. The count here must equal the count of column
                         // definitions emitted in the script, or DataTables cannot map data to
                         // headers.
                         foreach (var column in bundle.Value.Item1)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                                ");
#nullable restore
#line 47 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                           Write(Localizer[column]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </th>\r\n");
#nullable restore
#line 49 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 51 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         // An extra, empty header reserves the action column, written under the
                         // same condition that adds the render-function column in the script.
                         if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
#nullable restore
#line 54 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
#nullable restore
#line 58 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                     // The server also writes one body row per issue, reading each cell by column
                     // name. DataTables is then given elementArray as its data source for the grid
                     // it builds.
                     foreach (var item in ((EaInfoportT3.Models.RepositoryViewModels.RepoDetailElement<string>)Model.Detail).Issues)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <tr>\r\n");
#nullable restore
#line 61 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                             foreach (var column in bundle.Value.Item1)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <td>");
#nullable restore
#line 63 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                               // The indexer looks up the issue's value for this column name, and
                               // Write HTML-encodes it into the cell.
                               Write(item[column]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n");
#nullable restore
#line 64 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 66 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                             // Empty action cell, written under the same condition as the action
                             // header so every row has as many cells as the header.
                             if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <td>\r\n                                </td>\r\n");
#nullable restore
#line 69 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        </tr>\r\n");
#nullable restore
#line 71 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The footer repeats the header layout (toggle column, localized column names,
            // optional action column) so the table keeps the same column count at both ends.
            WriteLiteral("                </tbody>\r\n                <tfoot>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
#nullable restore
#line 76 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         foreach (var column in bundle.Value.Item1)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                                ");
#nullable restore
#line 78 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                           Write(Localizer[column]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </th>\r\n");
#nullable restore
#line 80 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 82 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
#nullable restore
#line 85 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </tr>\r\n                </tfoot>\r\n            </table>\r\n");
#nullable restore
#line 89 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
            }
        }

#line default
#line hidden
#nullable disable
            // queryValue turns an HTML-encoded value back into plain text by letting a detached
            // textarea parse it, then URL-encodes the result. For example, "a &amp; b" becomes "a
            // & b" and then "a%20%26%20b", so values stored encoded in elementArray go out in
            // links as their original text.
            WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function queryValue(value) {\r\n            return encodeURIComponent($(\"<textarea/>\").html(value).text());\r\n        }\r\n\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
#nullable restore
#line 97 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                 foreach (var bundle in Model.RepoPropertyBundle)
                {
                    // formatChildRow is written out only for the "Issue" bundle. With no such
                    // bundle the function just returns the empty text.
                    if (bundle.Key == "Issue")
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            // The detail layout is emitted as one JavaScript string concatenation. The HTML fixed
            // from the server is quoted, and row values are spliced in as expressions that run
            // when a row is expanded.
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
#nullable restore
#line 101 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         // Each Item2 row becomes a table row in the detail panel, and each of its
                         // items becomes one labelled cell.
                         foreach (var row in bundle.Value.Item2)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
            WriteLiteral("  \"<tr>\" +\r\n");
#nullable restore
#line 103 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                             foreach (var item in row)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            WriteLiteral("  \"<td colspan=\\\"");
#nullable restore
#line 105 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                    // Size sets how many layout columns the cell spans. A row
                                    // whose sizes add up to more than its neighbours widens the
                                    // whole detail table.
                                    Write(item.Size);

#line default
#line hidden
#nullable disable
            WriteLiteral("\\\">\" +\r\n                                    ");
            WriteLiteral("  \"<label>");
#nullable restore
#line 106 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            // The label text is the item name put through the view localizer.
                            Write(Localizer[item.Name]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\" +\r\n");
            WriteLiteral("                                    ");
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            WriteLiteral("\r\n                                    ");
            WriteLiteral("      data.");
#nullable restore
#line 110 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
// Name is emitted bare after "data.", so it must be a valid JavaScript identifier and a key of the
// issue objects in elementArray. A name with no matching key concatenates the text "undefined"
// into the panel. The value, already HTML-encoded with <br/> breaks, is inserted as HTML.
Write(item.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("+\r\n                                    ");
            WriteLiteral("  \"</div>\" +\r\n                                ");
            WriteLiteral("  \"</td>\" +\r\n");
#nullable restore
#line 112 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
            WriteLiteral("  \"</tr>\" +\r\n");
#nullable restore
#line 114 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  \"</table>\";\r\n");
#nullable restore
#line 115 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                    }
                }

#line default
#line hidden
#nullable disable
            // The grid shows 10 rows per page with full number paging, searching, sorting and an
            // info line. Users cannot change the page length. Row data comes from elementArray,
            // and the first column is the unsortable, empty expand toggle.
            WriteLiteral("            return text;\r\n        }\r\n\r\n        var table = $(\".repository-detail-extend\").DataTable({\r\n            paging: true,\r\n            ordering: true,\r\n            info: true,\r\n            autoWidth: true,\r\n            lengthChange: false,\r\n            searching: true,\r\n\r\n            pageLength: 10,\r\n            width: \"100%\",\r\n            pagingType: \"full_numbers\",\r\n\r\n            data: elementArray,\r\n            columns:\r\n                [\r\n                    {\r\n                        className: \"details-control\",\r\n                        orderable: false,\r\n                        data: null,\r\n                        defaultContent: \"\"\r\n                    }\r\n");
#nullable restore
#line 145 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                     // One column definition per Item1 name, written in the same order as the
                     // headers, each following a leading comma because the toggle column is always
                     // first.
                     foreach (var bundle in Model.RepoPropertyBundle)
                    {
                        if (bundle.Key == "Issue")
                        {
                            foreach (var column in bundle.Value.Item1)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            WriteLiteral("  ,{\r\n                                ");
            WriteLiteral("      data: \"");
#nullable restore
#line 151 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                              // The column's data name is the issue key, so DataTables reads each
                              // cell from the elementArray property of that name.
                              Write(column);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"\r\n                                ");
            WriteLiteral("  }\r\n");
#nullable restore
#line 153 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                            }
                        }
                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 157 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                     // The action column is added under the same Editable or Deletable condition
                     // as its header and body cells, keeping definitions and headers equal in
                     // number.
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
#nullable restore
#line 161 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                      // The render function builds the buttons per row from the
                                      // row object, so each link carries that row's own key
                                      // values.
                                      if (Model.Editable)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            ");
            // The Edit link targets Edit-URL?Guid=…&View=…&Type=Issue followed by three
            // Keys.<name>=value pairs. The Guid and View values are HTML-encoded by Write into the
            // JavaScript string.
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                   Write(Url.Action("Edit", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                  Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                         Write(Model.Guid);

#line default
#line hidden
#nullable disable
            WriteLiteral("&View=");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                             Write(Model.View);

#line default
#line hidden
#nullable disable
            WriteLiteral("&Type=");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                              Write("Issue");

#line default
#line hidden
#nullable disable
            WriteLiteral("&Keys.");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                          // Each Keys.<name> parameter uses the
                                                                                                                                                                          // ModelEntityIssue constant both as the query name
                                                                                                                                                                          // and as the property read from the row. For
                                                                                                                                                                          // example, if Object_ID held "Object_ID" and the row
                                                                                                                                                                          // value were "A&amp;B", the link would carry
                                                                                                                                                                          // Keys.Object_ID=A%26B. Together, object id, problem
                                                                                                                                                                          // and problem type identify the issue.
                                                                                                                                                                          Write(ModelEntityIssue.Object_ID);

#line default
#line hidden
#nullable disable
            // queryValue is applied to every key value so encoded text and reserved URL characters
            // cannot split or corrupt the query string.
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                          Write(ModelEntityIssue.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"&Keys.");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                       Write(ModelEntityIssue.Problem);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                           Write(ModelEntityIssue.Problem);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"&Keys.");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                      Write(ModelEntityIssue.ProblemType);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                                                          Write(ModelEntityIssue.ProblemType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
#nullable restore
#line 163 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                                                                                Write(SharedLocalizer["Edit"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\";\r\n");
#nullable restore
#line 164 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 166 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                      // The Delete link repeats the Edit link's key scheme against
                                      // the Delete action. Its 5px left margin spaces it from an
                                      // Edit button rendered before it in the same cell.
                                      if (Model.Deletable)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            ");
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                  Write(Url.Action("Delete", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                   Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                          Write(Model.Guid);

#line default
#line hidden
#nullable disable
            WriteLiteral("&View=");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                              Write(Model.View);

#line default
#line hidden
#nullable disable
            WriteLiteral("&Type=");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                               Write("Issue");

#line default
#line hidden
#nullable disable
            WriteLiteral("&Keys.");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                           Write(ModelEntityIssue.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                           Write(ModelEntityIssue.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"&Keys.");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                        Write(ModelEntityIssue.Problem);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                            Write(ModelEntityIssue.Problem);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"&Keys.");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                       Write(ModelEntityIssue.ProblemType);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + queryValue(row[\"");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                                                           Write(ModelEntityIssue.ProblemType);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]) + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
#nullable restore
#line 168 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                                                                                                                                                                                                                                                                                                                                                                   Write(SharedLocalizer["Delete"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\";\r\n");
#nullable restore
#line 169 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            // The render function returns an empty string when neither right applies for a row,
            // though the column only exists when at least one does.
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
#nullable restore
#line 174 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The DataTables UI strings are taken from the shared resource.
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
#nullable restore
#line 178 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                        Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                info: \"");
#nullable restore
#line 179 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                 // The _START_, _END_, _TOTAL_ and _MAX_ tokens are filled in by DataTables, so
                 // every translation must keep them unchanged.
                 Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                infoEmpty: \"");
#nullable restore
#line 180 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                      Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                infoFiltered: \"");
#nullable restore
#line 181 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                          Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                zeroRecords: \"");
#nullable restore
#line 182 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                         Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                search: \"");
#nullable restore
#line 183 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                   Write(SharedLocalizer["Search:"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
#nullable restore
#line 185 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                                   Write(SharedLocalizer["First"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    last: \"");
#nullable restore
#line 186 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                     Write(SharedLocalizer["Last"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    next: \"");
#nullable restore
#line 187 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                     Write(SharedLocalizer["Next"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    previous: \"");
#nullable restore
#line 188 "D:\Repository\Eainfoportt3\Views\Repository\Detail_Issue.cshtml"
                          Write(SharedLocalizer["Previous"]);

#line default
#line hidden
#nullable disable
            // The click handler is delegated to tbody, so it keeps working on rows DataTables
            // redraws when paging, sorting or searching. It toggles a detail row built by
            // formatChildRow from that row's data, adds the "shown" class while open, and gives
            // the inserted detail row the cssFinalTable class.
            WriteLiteral("\",\r\n                }\r\n            }\r\n        });\r\n\r\n        $(\"#repository-detail-issue tbody\").on(\"click\", \"td.details-control\", function() {\r\n            var tr = $(this).closest(\"tr\");\r\n            var row = table.row(tr);\r\n\r\n            if(row.child.isShown()) {\r\n                row.child.hide();\r\n                tr.removeClass(\"shown\");\r\n            } else {\r\n                row.child(formatChildRow(row.data())).show();\r\n                tr.addClass(\"shown\");\r\n                tr.next().addClass(\"cssFinalTable\");\r\n            }\r\n        });\r\n    });\r\n</script>");
        }
        #pragma warning restore 1998
        #nullable restore
        /// <summary>
        /// The RazorInject properties are filled by the view activator before ExecuteAsync runs;
        /// default! only quiets nullable checks until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// SharedLocalizer supplies the button captions and all DataTables language strings.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<ApplicationUser> SignInManager { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<ApplicationUser> UserManager { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Localizer resolves the column headers, detail labels and field names, so those strings
        /// are looked up in this view's own resources.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Url produces the Add, Edit and Delete action paths of the Model controller that the
        /// links append their query strings to.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        #nullable disable
        #nullable restore
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        #nullable disable
        #nullable restore
        /// <summary>
        /// Html is used here only for Html.Raw, to write the escaped issue values into elementArray
        /// without a second HTML encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; } = default!;
        #nullable disable
    }
}
#pragma warning restore 1591
