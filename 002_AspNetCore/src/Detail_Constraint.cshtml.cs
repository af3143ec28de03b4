/*
 * Renders the constraints tab of an element's detail dialog as an HTML fragment. The same
 * constraint dictionaries from Model.Detail.Constraints are written twice: once as a JavaScript
 * array named elementArray and once as server-side table rows. A closing script then turns the
 * table into a DataTables grid that reads its rows from that array. The "Constraint" entry of
 * Model.RepoPropertyBundle supplies the column keys (Item1) and the layout of the expandable child
 * row (Item2). Creatable, Editable and Deletable decide whether a Create button and a trailing
 * Edit/Delete column appear, and header, body, footer and grid columns must all be built from the
 * same keys and flags.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Constraint), @"mvc.1.0.view", @"/Views/Repository/Detail_Constraint.cshtml")]
#pragma checksum "/Views/Repository/Detail_Constraint.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "3b0b03fb32cd0c84a5932669b7c3165119f7a73f"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    using Microsoft.AspNetCore.Mvc.Localization;
    using EaInfoportT3;
    using EaInfoportT3.Models;
    using EaInfoportT3.Models.AccountViewModels;
    using EaInfoportT3.Models.ManageViewModels;
    using EaInfoportT3.Models.RepositoryViewModels;
    #line 2 "/Views/Repository/Detail_Constraint.cshtml"
    using System.Web

    #line default
    #line hidden
    ;
    using EaInfoportT3.Services;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Model;

    /// <summary>
    /// Each attribute pairs a source path with the SHA1 of its content, for the view itself and for
    /// the shared imports file. The runtime can use these to tell whether this class still matches
    /// those two files.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3b0b03fb32cd0c84a5932669b7c3165119f7a73f", @"/Views/Repository/Detail_Constraint.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Constraint : Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
    {
        /// <summary>
        /// Properties marked with RazorInject are filled from dependency injection when the view is
        /// activated, before ExecuteAsync runs. Their private setters mean nothing else in this
        /// class assigns them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// SharedLocalizer supplies the Create, Edit and Delete button labels and every string in
        /// the DataTables language block near the end of the page.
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
        /// The view-scoped Localizer turns column keys and child-row field names into display
        /// labels. A key with no resource entry comes back as the key text itself.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Url builds the Add, Edit and Delete action paths on the Model controller. The query
        /// strings are appended to them by hand.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is used for Html.Raw, which writes the already-escaped constraint values into the
        /// script without encoding them a second time.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; }
        /// <summary>
        /// Writes the whole fragment in document order: the elementArray script, the container with
        /// the optional Create button and the table, then the grid setup script. Each
        /// BeginContext/EndContext pair only brackets one write with its source offset, its length
        /// and whether it is literal text. They do not change what reaches the output.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(82, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 3 "/Views/Repository/Detail_Constraint.cshtml"
  
    // With no layout, the response is only this fragment, which suits markup meant to sit inside
    // the repository dialog container.
    Layout = null;

#line default
#line hidden
            BeginContext(42, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Views/Repository/Detail_Constraint.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Constraints";

#line default
#line hidden
            BeginContext(162, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(118, 79, true);
            // elementArray is declared with var at the top level of a script block, so it is
            // global. The later setup script passes it as the grid's data option, so this block
            // must come first in the page.
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
            EndContext();
#line 10 "/Views/Repository/Detail_Constraint.cshtml"
     // Writes one JS object per constraint dictionary. When Constraints is empty the loop body
     // never runs, Last() is never called, and the page gets `var elementArray = [ ];`.
     foreach (System.Collections.Generic.IDictionary<string, string> itemDict in Model.Detail.Constraints)
    {

#line default
#line hidden
            BeginContext(272, 27, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(300, 5, true);
            WriteLiteral("  {\r\n");
            EndContext();
#line 12 "/Views/Repository/Detail_Constraint.cshtml"
             foreach (var item in itemDict)
            {

#line default
#line hidden
            BeginContext(370, 31, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(402, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(406, 8, false);
#line 14 "/Views/Repository/Detail_Constraint.cshtml"
            // The key goes through Write, so it is HTML-encoded. The column definitions later
            // write each key through Write as well, so the property names here and the grid's data
            // lookups get the same encoding and match.
            Write(item.Key);

#line default
#line hidden
            EndContext();
            BeginContext(414, 4, true);
            WriteLiteral("\": '");
            EndContext();
            BeginContext(419, 310, false);
#line 14 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                              // The value ends up inside a single-quoted JS
                                                                                              // literal, so the steps run in a fixed order. First
                                                                                              // it is HTML-encoded, with null becoming an empty
                                                                                              // literal. Then backslashes are doubled, before `\'`
                                                                                              // is added, so the added escapes are not themselves
                                                                                              // doubled. Each CRLF, CR or LF line break becomes
                                                                                              // `<br/>`. An encoded `<br>` from the data is turned
                                                                                              // back into a real `<br/>`. For example, `a\b<br>c`
                                                                                              // becomes `a\\b<br/>c` in the page, and JS reads it
                                                                                              // as `a\b<br/>c`.
                                                                                              Write(Html.Raw(HttpUtility.HtmlEncode(item.Value ?? "")
                        .Replace("\\", "\\\\")
                        .Replace("'", "\\'")
                        .Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>")
                        .Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
            EndContext();
            BeginContext(730, 3, true);
            // The closing quote ends the single-quoted JS string that holds the escaped value.
            WriteLiteral("'\r\n");
            EndContext();
#line 19 "/Views/Repository/Detail_Constraint.cshtml"
                 // Writes a comma after every pair except the last. KeyValuePair<string,string>
                 // equality compares both key and value, and dictionary keys are unique, so only
                 // the final pair matches Last(). For example, {A:1, B:2} yields `"A": '1' , "B":
                 // '2'` with a comma after A only. Last() enumerates the dictionary again on every
                 // pass.
                 if (!item.Equals(itemDict.Last()))
                {

#line default
#line hidden
            BeginContext(815, 36, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(851, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 21 "/Views/Repository/Detail_Constraint.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(865, 27, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(893, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 24 "/Views/Repository/Detail_Constraint.cshtml"
             // Does the same for the objects of the array. The cast makes the call resolve to
             // LINQ's Last over the sequence. Equals here is the dictionary object's own Equals.
             // With three dictionaries, commas follow the first two, which keeps the array literal
             // valid.
             if (!itemDict.Equals(((System.Collections.Generic.IEnumerable<System.Collections.Generic.IDictionary<string, string>>)Model.Detail.Constraints).Last()))
            {

#line default
#line hidden
            BeginContext(1008, 31, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(1040, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 26 "/Views/Repository/Detail_Constraint.cshtml"
            }
        }

#line default
#line hidden
            BeginContext(1053, 65, true);
            // Closes the array and its script and opens the container that holds the button and
            // the table.
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 31 "/Views/Repository/Detail_Constraint.cshtml"
     // The Create button is written only when Creatable is true. Otherwise the container starts
     // directly with the table.
     if (Model.Creatable) {

#line default
#line hidden
            BeginContext(1156, 101, true);
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            EndContext();
            // The href is assembled from nine parts: the Add path, then `?Guid=`, Model.Guid,
            // `&Type=Constraint&View=` and Model.View. For Guid g1 and View v this gives the Add
            // path followed by `?Guid=g1&Type=Constraint&View=v`.
            BeginWriteAttribute("href", " href=\"", 1257, "\"", 1433, 9);
#line 33 "/Views/Repository/Detail_Constraint.cshtml"
WriteAttributeValue("", 1264, (object)Url.Action("Add", "Model"), 1264, 75, false);

#line default
#line hidden
            WriteAttributeValue("", 1339, (object)"?", 1339, 1, true);
            WriteAttributeValue("", 1340, (object)"Guid", 1340, 23, false);
            WriteAttributeValue("", 1363, (object)"=", 1363, 1, true);
#line 33 "/Views/Repository/Detail_Constraint.cshtml"
WriteAttributeValue("", 1364, (object)Model.Guid, 1364, 13, false);

#line default
#line hidden
            WriteAttributeValue("", 1377, (object)"&Type=", 1377, 6, true);
            WriteAttributeValue("", 1383, (object)"Constraint", 1383, 31, false);
            WriteAttributeValue("", 1414, (object)"&View=", 1414, 6, true);
#line 33 "/Views/Repository/Detail_Constraint.cshtml"
WriteAttributeValue("", 1420, (object)Model.View, 1420, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1434, 59, true);
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
            EndContext();
            BeginContext(1494, 25, false);
#line 34 "/Views/Repository/Detail_Constraint.cshtml"
           // The button label comes from the shared resources, so it matches the Edit and Delete
           // labels rendered in the grid.
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
            EndContext();
            BeginContext(1519, 36, true);
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
            EndContext();
#line 37 "/Views/Repository/Detail_Constraint.cshtml"
    }

#line default
#line hidden
            BeginContext(1562, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 39 "/Views/Repository/Detail_Constraint.cshtml"
     // A table is written for each bundle entry whose key is "Constraint". If there is no such
     // entry, no table is written, and the later `.repository-detail-extend` selector matches
     // nothing.
     foreach (var keyVal in Model.RepoPropertyBundle)
    {
        if (keyVal.Key == "Constraint")
        {

#line default
#line hidden
            BeginContext(1696, 200, true);
            // The id is what the setup script targets for the footer inputs, the row click handler
            // and the `_filter` element DataTables derives from it. The class is what DataTable()
            // selects. The leading empty header cell belongs to the expand column.
            WriteLiteral("            <table id=\"repository-detail-constraint\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
            EndContext();
#line 46 "/Views/Repository/Detail_Constraint.cshtml"
                     // One header per key in Item1, in list order. The body cells, the footer
                     // cells and the grid's column list below walk the same list in the same
                     // order, so they line up. With three keys and Editable set, every row has
                     // five cells.
                     foreach (var key in keyVal.Value.Item1)
                    {

#line default
#line hidden
            BeginContext(1999, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(2067, 17, false);
#line 48 "/Views/Repository/Detail_Constraint.cshtml"
                           // The header text is the localized form of the key, while the raw key
                           // is used as the data property name.
                           Write(Localizer[key]);

#line default
#line hidden
            EndContext();
            BeginContext(2087, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 50 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(2152, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 52 "/Views/Repository/Detail_Constraint.cshtml"
                     // The extra header is written when either flag is set. The same condition
                     // guards the body cell, the footer cell and the grid's action column, and all
                     // four must agree or the column counts differ.
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(2246, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 55 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(2342, 78, true);
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
            EndContext();
#line 58 "/Views/Repository/Detail_Constraint.cshtml"
                     // Walks the same dictionaries as elementArray, so the server-side rows hold
                     // the same data the grid is fed.
                     foreach (System.Collections.Generic.IDictionary<string, string> itemDict in Model.Detail.Constraints)
                    {

#line default
#line hidden
            BeginContext(2582, 30, true);
            WriteLiteral("                        <tr>\r\n");
            EndContext();
#line 60 "/Views/Repository/Detail_Constraint.cshtml"
                             foreach (var key in keyVal.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(2724, 36, true);
            WriteLiteral("                                <td>");
            EndContext();
            BeginContext(2761, 12, false);
#line 62 "/Views/Repository/Detail_Constraint.cshtml"
                               // The indexer reads each column key directly, so every constraint
                               // dictionary is expected to hold every key listed in Item1. Write
                               // HTML-encodes the value. Line breaks are not turned into `<br/>`
                               // here as they are in elementArray.
                               Write(itemDict[key]);

#line default
#line hidden
            EndContext();
            BeginContext(2773, 7, true);
            WriteLiteral("</td>\r\n");
            EndContext();
#line 63 "/Views/Repository/Detail_Constraint.cshtml"
                            }

#line default
#line hidden
            BeginContext(2813, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 65 "/Views/Repository/Detail_Constraint.cshtml"
                             // The empty action cell keeps each body row as wide as the header.
                             if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
            BeginContext(2915, 77, true);
            WriteLiteral("                                <td>\r\n                                </td>\r\n");
            EndContext();
#line 68 "/Views/Repository/Detail_Constraint.cshtml"
                            }

#line default
#line hidden
            BeginContext(3023, 31, true);
            WriteLiteral("                        </tr>\r\n");
            EndContext();
#line 70 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(3077, 138, true);
            // The footer mirrors the header: an empty cell for the expand column, then one cell
            // per key.
            WriteLiteral("                </tbody>\r\n                <tfoot>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
            EndContext();
#line 76 "/Views/Repository/Detail_Constraint.cshtml"
                     // These labels appear only until the setup script replaces every footer cell
                     // with a text input.
                     foreach (var key in keyVal.Value.Item1)
                    {

#line default
#line hidden
            BeginContext(3319, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(3387, 17, false);
#line 78 "/Views/Repository/Detail_Constraint.cshtml"
                           Write(Localizer[key]);

#line default
#line hidden
            EndContext();
            BeginContext(3407, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 80 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(3472, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 82 "/Views/Repository/Detail_Constraint.cshtml"
                     // The same Editable-or-Deletable test as the header adds the footer's action
                     // cell.
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(3566, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 85 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(3662, 75, true);
            WriteLiteral("                    </tr>\r\n                </tfoot>\r\n            </table>\r\n");
            EndContext();
#line 88 "/Views/Repository/Detail_Constraint.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(3755, 111, true);
            // formatChildRow starts with text set to an empty string. If the bundle has no
            // "Constraint" entry it returns that empty string, and the child row shows nothing.
            WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
            EndContext();
#line 95 "/Views/Repository/Detail_Constraint.cshtml"
             // These loops run on the server and write JavaScript statements into the function
             // body. Each "Constraint" entry writes its own `text =` assignment, so with several
             // entries the last one written is what the function returns.
             foreach (var keyVal in Model.RepoPropertyBundle)
            {
                if (keyVal.Key == "Constraint")
                {

#line default
#line hidden
            BeginContext(3997, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(4019, 54, true);
            // The child table is one JavaScript string expression chained with `+` across the
            // lines written below, and it ends with the semicolon after `</table>`.
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 98 "/Views/Repository/Detail_Constraint.cshtml"
                     // Each element of Item2 becomes one `<tr>`, and each e inside it becomes one
                     // `<td>` that shows a label above a value.
                     foreach (var item in keyVal.Value.Item2)
                    {

#line default
#line hidden
            BeginContext(4143, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(4169, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 100 "/Views/Repository/Detail_Constraint.cshtml"
                             foreach (var e in item)
                            {

#line default
#line hidden
            BeginContext(4241, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4275, 17, true);
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(4294, 10, false);
#line 102 "/Views/Repository/Detail_Constraint.cshtml"
                            // Size becomes the cell's colspan. For example, a row holding one
                            // field of Size 2 and one of Size 1 spans three columns of the child
                            // table.
                            Write(e.Size);

#line default
#line hidden
            EndContext();
            BeginContext(4305, 44, true);
            WriteLiteral("\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(4351, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(4363, 21, false);
#line 103 "/Views/Repository/Detail_Constraint.cshtml"
                                                     // The label is the localized field name. The value
                                                     // below reads the raw Name.
                                                     Write(Localizer[e.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(4385, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
            BeginContext(4400, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(4438, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(4489, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(4502, 10, false);
#line 105 "/Views/Repository/Detail_Constraint.cshtml"
                                                            // Writes `data.` followed by Name, so the browser
                                                            // reads that property from the clicked row's
                                                            // elementArray object. Name must match a constraint
                                                            // dictionary key; otherwise the property is
                                                            // undefined and the concatenation shows the text
                                                            // "undefined". The values were HTML-encoded on the
                                                            // server, so they go in as markup, with `<br/>`
                                                            // breaking lines.
                                                            Write(e.Name);

#line default
#line hidden
            EndContext();
            BeginContext(4513, 39, true);
            WriteLiteral("+\r\n                                    ");
            EndContext();
            BeginContext(4554, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(4602, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 107 "/Views/Repository/Detail_Constraint.cshtml"
                            }

#line default
#line hidden
            BeginContext(4646, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(4672, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 109 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(4710, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(4732, 15, true);
            // Closes the child table string and ends the assignment statement.
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 110 "/Views/Repository/Detail_Constraint.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(4781, 679, true);
            // Sets up the grid: ten rows per page, a full numbered pager, no page-length selector,
            // and rows taken from elementArray. The first column has no data and an empty default,
            // is excluded from sorting, and carries the details-control class that the click
            // handler below uses to expand rows.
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
#line 138 "/Views/Repository/Detail_Constraint.cshtml"
                     // Adds one column per key, in Item1 order, after the expand column. The
                     // leading comma continues the columns array. `data` names the property of
                     // each elementArray object, and `render` returns it unchanged, so the escaped
                     // string and its `<br/>` tags are shown as markup.
                     foreach (var keyVal in Model.RepoPropertyBundle)
                    {
                        if (keyVal.Key == "Constraint")
                        {
                            foreach (var key in keyVal.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(5688, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(5722, 38, true);
            WriteLiteral("  ,{\r\n                                ");
            EndContext();
            BeginContext(5762, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(5777, 6, false);
#line 146 "/Views/Repository/Detail_Constraint.cshtml"
                                                                    Write(key);

#line default
#line hidden
            EndContext();
            BeginContext(5784, 36, true);
            WriteLiteral("\",\r\n                                ");
            EndContext();
            BeginContext(5822, 80, true);
            WriteLiteral("      render: function (data) { return data; }\r\n                                ");
            EndContext();
            BeginContext(5904, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 148 "/Views/Repository/Detail_Constraint.cshtml"
                            }
                        }
                    }

#line default
#line hidden
            BeginContext(5990, 28, true);
            WriteLiteral("                            ");
            EndContext();
#line 151 "/Views/Repository/Detail_Constraint.cshtml"
                     // The action column is added under the same Editable-or-Deletable condition
                     // as the header, body and footer action cells. Its render function builds the
                     // link markup for each row from that row's data.
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(6094, 145, true);
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 156 "/Views/Repository/Detail_Constraint.cshtml"
                                         // The Edit link is written only when Editable is true.
                                         // Deletable alone still adds the column but gives it only
                                         // a Delete link.
                                         if (Model.Editable)
                                        {

#line default
#line hidden
            BeginContext(6343, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(6389, 60, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(6451, 73, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                            // The Edit path is fixed on the server. The query
                                            // string is completed in the browser from the row's
                                            // own values.
                                            Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(6525, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(6528, 20, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                            Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(6549, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(6552, 10, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                  Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(6563, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(6571, 10, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                        Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(6582, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(6590, 28, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                       Write("Constraint");

#line default
#line hidden
            EndContext();
            BeginContext(6619, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(6627, 31, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                             // The value of ModelEntityConstraint.Object_ID is
                                                                                                                                             // written twice: once as the suffix of the `Keys.`
                                                                                                                                             // query parameter and once as the name of the row
                                                                                                                                             // property read for it. The Constraint and
                                                                                                                                             // ConstraintType keys below follow the same pattern,
                                                                                                                                             // and together the three identify the row.
                                                                                                                                             Write(ModelEntityConstraint.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6659, 10, true);
            // Setting html() on a detached textarea and reading text() back turns entities such as
            // `&amp;` into plain characters, undoing the server-side HTML encoding before
            // encodeURIComponent runs. For example, a row value `A&amp;B` becomes `A&B`, then
            // `A%26B` in the link.
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6671, 31, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                       Write(ModelEntityConstraint.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6703, 12, true);
            WriteLiteral("\"]).text()) + \"&Keys.");
            EndContext();
            BeginContext(6717, 32, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                              Write(ModelEntityConstraint.Constraint);

#line default
#line hidden
            EndContext();
            BeginContext(6750, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6762, 32, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                      Write(ModelEntityConstraint.Constraint);

#line default
#line hidden
            EndContext();
            BeginContext(6795, 11, true);
            WriteLiteral("\"]).text())+ \"&Keys.");
            EndContext();
            BeginContext(6807, 36, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                                              Write(ModelEntityConstraint.ConstraintType);

#line default
#line hidden
            EndContext();
            BeginContext(6843, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6855, 36, false);
#line 158 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                                                                                        Write(ModelEntityConstraint.ConstraintType);

#line default
#line hidden
            EndContext();
            BeginContext(6891, 52, true);
            // Ends the href attribute and styles the button. The Edit button uses no left margin;
            // the Delete button that follows uses 5px to keep the two apart.
            WriteLiteral("\"]).text())  + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(6945, 23, false);
#line 159 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(6968, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 160 "/Views/Repository/Detail_Constraint.cshtml"
                                        }

#line default
#line hidden
            BeginContext(7018, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 162 "/Views/Repository/Detail_Constraint.cshtml"
                                         // The Delete link is written only when Deletable is true.
                                         // It points at the Delete action and uses the same Guid,
                                         // View, Type and three Keys parameters as the Edit link,
                                         // so both act on the same row.
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(7125, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7171, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(7232, 75, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                            Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(7307, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(7310, 20, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                             Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(7331, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(7334, 10, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                   Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(7345, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(7353, 10, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                         Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(7364, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(7372, 28, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                        Write("Constraint");

#line default
#line hidden
            EndContext();
            BeginContext(7401, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(7409, 31, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                              Write(ModelEntityConstraint.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(7441, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(7453, 31, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                        Write(ModelEntityConstraint.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(7485, 12, true);
            WriteLiteral("\"]).text()) + \"&Keys.");
            EndContext();
            BeginContext(7499, 32, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                               Write(ModelEntityConstraint.Constraint);

#line default
#line hidden
            EndContext();
            BeginContext(7532, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(7544, 32, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                       Write(ModelEntityConstraint.Constraint);

#line default
#line hidden
            EndContext();
            BeginContext(7577, 11, true);
            WriteLiteral("\"]).text())+ \"&Keys.");
            EndContext();
            BeginContext(7589, 36, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                                               Write(ModelEntityConstraint.ConstraintType);

#line default
#line hidden
            EndContext();
            BeginContext(7625, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(7637, 36, false);
#line 164 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                                                                                                                                                                                                                                                                         Write(ModelEntityConstraint.ConstraintType);

#line default
#line hidden
            EndContext();
            BeginContext(7673, 52, true);
            WriteLiteral("\"]).text())  + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(7727, 25, false);
#line 165 "/Views/Repository/Detail_Constraint.cshtml"
                                                                                                 Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(7752, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 166 "/Views/Repository/Detail_Constraint.cshtml"
                                        }

#line default
#line hidden
            BeginContext(7803, 220, true);
            // Ends the render function and the action column object, which also carries a
            // `"targets": 0` property.
            WriteLiteral(@"
                                        return returnValue;
                                    },
                                    ""targets"": 0
                                }
                                ");
            EndContext();
#line 172 "/Views/Repository/Detail_Constraint.cshtml"
                    }

#line default
#line hidden
            BeginContext(8033, 76, true);
            // The grid's interface strings come from the shared resources. _START_, _END_, _TOTAL_
            // and _MAX_ are DataTables placeholders filled in at draw time, so a translation has
            // to keep them.
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
            EndContext();
            BeginContext(8110, 45, false);
#line 177 "/Views/Repository/Detail_Constraint.cshtml"
                       Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(8156, 27, true);
            WriteLiteral("\",\r\n                info: \"");
            EndContext();
            BeginContext(8185, 62, false);
#line 178 "/Views/Repository/Detail_Constraint.cshtml"
                    Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(8248, 32, true);
            WriteLiteral("\",\r\n                infoEmpty: \"");
            EndContext();
            BeginContext(8282, 46, false);
#line 179 "/Views/Repository/Detail_Constraint.cshtml"
                       Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(8329, 35, true);
            WriteLiteral("\",\r\n                infoFiltered: \"");
            EndContext();
            BeginContext(8366, 54, false);
#line 180 "/Views/Repository/Detail_Constraint.cshtml"
                          Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(8421, 34, true);
            WriteLiteral("\",\r\n                zeroRecords: \"");
            EndContext();
            BeginContext(8457, 44, false);
#line 181 "/Views/Repository/Detail_Constraint.cshtml"
                        Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(8502, 29, true);
            WriteLiteral("\",\r\n                search: \"");
            EndContext();
            BeginContext(8533, 26, false);
#line 182 "/Views/Repository/Detail_Constraint.cshtml"
                    Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(8560, 73, true);
            WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
            EndContext();
            BeginContext(8635, 24, false);
#line 184 "/Views/Repository/Detail_Constraint.cshtml"
                                   Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(8660, 31, true);
            WriteLiteral("\",\r\n                    last: \"");
            EndContext();
            BeginContext(8693, 23, false);
#line 185 "/Views/Repository/Detail_Constraint.cshtml"
                         Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(8717, 31, true);
            WriteLiteral("\",\r\n                    next: \"");
            EndContext();
            BeginContext(8750, 23, false);
#line 186 "/Views/Repository/Detail_Constraint.cshtml"
                         Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(8774, 35, true);
            WriteLiteral("\",\r\n                    previous: \"");
            EndContext();
            BeginContext(8811, 27, false);
#line 187 "/Views/Repository/Detail_Constraint.cshtml"
                             Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(8838, 1187, true);
            // The buttons container is moved in front of the global search box, and that box is
            // then hidden. Searching stays enabled in the options because per-column search needs
            // it. Every footer cell, including the expand and action cells, becomes a text input.
            // Each input filters its own column and redraws only when its text differs from the
            // column's current search, so keys that leave the text unchanged cause no redraw. The
            // click handler is delegated from tbody, so it also works on rows drawn on later
            // pages.
            WriteLiteral(@""",
                }
            }
        });

        table.buttons().container().insertBefore(""#repository-detail-constraint_filter"");
        $(""#repository-detail-constraint_filter"").css(""display"", ""none"");

        $(""#repository-detail-constraint tfoot th"").each(function() {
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

        $(""#repository-detail-constraint tbody"").on(""click"", ""td.details-control"", function() {
            var tr = $(this).closest(""tr"");
            var row = table.row(tr);

            if(row.child.isShown()) {
                row.child.hide();
                tr.removeClass(""shown"");
                tr.next().addClass(""cssFinalTable"");
  ");
            // Opening a row passes its elementArray object to formatChildRow, whose `data.` reads
            // fill in the child table. The shown class marks the open row. The hide branch above
            // removes that class and adds cssFinalTable to the row that follows.
            WriteLiteral("          } else {\r\n                row.child(formatChildRow(row.data())).show();\r\n                tr.addClass(\"shown\");\r\n            }\r\n        });\r\n    });\r\n</script>");
            EndContext();
        }
    }
}
#pragma warning restore 1591
