#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Repository_Detail_Scenario), @"mvc.1.0.view", @"/Views/Repository/Detail_Scenario.cshtml")]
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
#nullable restore
#line 14 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using Calvovia.AspNetCore.Enumeration;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using Calvovia.AspNetCore.Identity;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using Calvovia.AspNetCore.Model;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using EaInfoportT3.Controllers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using EaInfoportT3.Models.DynamicDetailDynamicItems;

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using EaInfoportT3.Models.RepositoryViewModels;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 27 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 28 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 29 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/_ViewImports.cshtml"
using EaInfoportT3.Services;

#line default
#line hidden
#nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"9163832799be5424b088039ce931b67b0c0ecd181fc26b8aa611636a3e7e9533", @"/Views/Repository/Detail_Scenario.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Repository/Detail_Scenario.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Repository_Detail_Scenario : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
#nullable restore
#line 4 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
   Layout = null;

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 6 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
   ViewData["Title"] = "Artefact Detail - Scenario";

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
#nullable restore
#line 10 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
         foreach (System.Collections.Generic.IDictionary<string, string> scenario in Model.Detail.Scenarios)
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            WriteLiteral("  {\r\n");
            WriteLiteral("            ");
            WriteLiteral("  \"Structured\": \'<div class=\"ui-click-event\" data-controller=\"Repository\" data-action=\"Detail_StructuredScenario\" data-attribute-ScenarioGuid=\"");
#nullable restore
#line 12 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                        Write(scenario["ScenarioGUID"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" data-attribute-guid=\"");
#nullable restore
#line 12 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                      Write(Model.Detail._key);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"><span class=\"colored-href\">");
#nullable restore
#line 12 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                        Write(Localizer["Detail"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span></div>\'\r\n");
            WriteLiteral("            ");
            WriteLiteral("  ,\r\n");
#nullable restore
#line 13 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
             foreach (var property in scenario)
            {

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                 if (property.Key == "XMLContent")
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  \"");
#nullable restore
#line 17 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                             Write(property.Key);

#line default
#line hidden
#nullable disable
            WriteLiteral("\": \'\'\r\n");
#nullable restore
#line 18 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                }
                else
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  \"");
#nullable restore
#line 21 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                             Write(property.Key);

#line default
#line hidden
#nullable disable
            WriteLiteral("\": \'");
#nullable restore
#line 21 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                  Write(Html.Raw(System.Web.HttpUtility.HtmlEncode(property.Value ?? "").Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
#nullable disable
            WriteLiteral("\'\r\n");
#nullable restore
#line 22 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                }
                if (!property.Equals(scenario.Last()))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  ,\r\n");
#nullable restore
#line 25 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                }
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("            ");
            WriteLiteral("  }\r\n");
#nullable restore
#line 29 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
            if (!scenario.Equals(((System.Collections.Generic.IEnumerable<System.Collections.Generic.IDictionary<string, string>>)Model.Detail.Scenarios).Last()))
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                ");
            WriteLiteral("  ,\r\n");
#nullable restore
#line 31 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
            }
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
#nullable restore
#line 36 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
     if (@Model.Creatable)
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            BeginWriteAttribute("href", " href=\"", 1687, "\"", 1861, 9);
#nullable restore
#line 38 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
WriteAttributeValue("", 1694, Url.Action("Add", "Model"), 1694, 75, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1769, "?", 1769, 1, true);
            WriteAttributeValue("", 1770, "Guid", 1770, 23, false);
            WriteAttributeValue("", 1793, "=", 1793, 1, true);
#nullable restore
#line 38 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
WriteAttributeValue("", 1794, Model.Guid, 1794, 13, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 1807, "&Type=", 1807, 6, true);
            WriteAttributeValue("", 1813, "Scenario", 1813, 29, false);
            WriteAttributeValue("", 1842, "&View=", 1842, 6, true);
#nullable restore
#line 38 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
WriteAttributeValue("", 1848, Model.View, 1848, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
#nullable restore
#line 39 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
#nullable restore
#line 42 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 43 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
     foreach (var pair in Model.RepoPropertyBundle)
    {
        if (pair.Key == "Scenario")
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <table id=\"repository-detail-scenario\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
#nullable restore
#line 51 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                         foreach (var item in pair.Value.Item1)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                                ");
#nullable restore
#line 53 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                           Write(Localizer[item]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                            </th>\r\n");
#nullable restore
#line 55 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <th>\r\n                            ");
#nullable restore
#line 57 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                       Write(Localizer["Structured Scenarios"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </th>\r\n\r\n");
#nullable restore
#line 60 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                         if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
#nullable restore
#line 64 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
#nullable restore
#line 67 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                     foreach (var element in Model.Detail.Scenarios)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <tr>\r\n");
#nullable restore
#line 69 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                             foreach (var item in pair.Value.Item1)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <td>");
#nullable restore
#line 71 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                               Write(element[item]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</td>\r\n");
#nullable restore
#line 72 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            <td></td>\r\n\r\n");
#nullable restore
#line 75 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                             if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <td>\r\n                                </td>\r\n");
#nullable restore
#line 79 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                            }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        </tr>\r\n");
#nullable restore
#line 81 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </tbody>\r\n            </table>\r\n");
#nullable restore
#line 84 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
        }
    }

#line default
#line hidden
#nullable disable
            WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
#nullable restore
#line 92 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
             foreach (var pair in Model.RepoPropertyBundle)
            {
                if (pair.Key == "Scenario")
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
#nullable restore
#line 95 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                     foreach (var rows in pair.Value.Item2)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
            WriteLiteral("  \"<tr>\" +\r\n");
#nullable restore
#line 97 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                         foreach (var column in rows)
                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            WriteLiteral("  \"<td colspan=\\\"");
#nullable restore
#line 99 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                     Write(column.Size);

#line default
#line hidden
#nullable disable
            WriteLiteral("\\\">\" +\r\n                                    ");
            WriteLiteral("  \"<label>");
#nullable restore
#line 100 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                              Write(Localizer[column.Name]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label>\" +\r\n");
            WriteLiteral("                                    ");
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            WriteLiteral("      data.");
#nullable restore
#line 103 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                         Write(column.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("+\r\n                                    ");
            WriteLiteral("  \"</div>\" +\r\n                                ");
            WriteLiteral("  \"</td>\" +\r\n");
#nullable restore
#line 106 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("                        ");
            WriteLiteral("  \"</tr>\" +\r\n");
#nullable restore
#line 108 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ");
            WriteLiteral("  \"</table>\";\r\n");
#nullable restore
#line 110 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                }
            }

#line default
#line hidden
#nullable disable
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
#nullable restore
#line 135 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                     foreach (var pair in Model.RepoPropertyBundle)
                    {
                        if (pair.Key == "Scenario")
                        {
                            foreach (var item in pair.Value.Item1)
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                ");
            WriteLiteral("  ,{\r\n                                ");
            WriteLiteral("      data: \"");
#nullable restore
#line 140 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                        Write(item);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"\r\n                                ");
            WriteLiteral("  }\r\n");
#nullable restore
#line 142 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                            }
                        }
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    ,{\r\n                        data: \"Structured\"\r\n                    }\r\n");
#nullable restore
#line 147 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
#nullable restore
#line 151 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                         if (Model.Editable)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            ");
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
#nullable restore
#line 153 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                          Write(Url.Action("Edit", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 153 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                        Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 153 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                    Write(Model.Guid);

#line default
#line hidden
#nullable disable
            WriteLiteral("&View=");
#nullable restore
#line 153 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                Write(Model.View);

#line default
#line hidden
#nullable disable
            WriteLiteral("&Type=");
#nullable restore
#line 153 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                         Write("Scenario");

#line default
#line hidden
#nullable disable
            WriteLiteral("&Keys.");
#nullable restore
#line 154 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                 Write(ModelEntityScenario.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
#nullable restore
#line 154 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                     Write(ModelEntityScenario.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]).text()) + \"&Keys.");
#nullable restore
#line 154 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                   Write(ModelEntityScenario.Scenario);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
#nullable restore
#line 154 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                Write(ModelEntityScenario.Scenario);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]).text()) + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
#nullable restore
#line 154 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                Write(SharedLocalizer["Edit"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\";\r\n");
#nullable restore
#line 155 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 157 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                            ");
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
#nullable restore
#line 159 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                           Write(Url.Action("Delete", "Model"));

#line default
#line hidden
#nullable disable
            WriteLiteral("?");
#nullable restore
#line 159 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                           Write("Guid");

#line default
#line hidden
#nullable disable
            WriteLiteral("=");
#nullable restore
#line 159 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                       Write(Model.Guid);

#line default
#line hidden
#nullable disable
            WriteLiteral("&View=");
#nullable restore
#line 159 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                   Write(Model.View);

#line default
#line hidden
#nullable disable
            WriteLiteral("&Type=");
#nullable restore
#line 159 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                            Write("Scenario");

#line default
#line hidden
#nullable disable
            WriteLiteral("&Keys.");
#nullable restore
#line 160 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                 Write(ModelEntityScenario.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
#nullable restore
#line 160 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                     Write(ModelEntityScenario.Object_ID);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]).text()) + \"&Keys.");
#nullable restore
#line 160 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                   Write(ModelEntityScenario.Scenario);

#line default
#line hidden
#nullable disable
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
#nullable restore
#line 160 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                Write(ModelEntityScenario.Scenario);

#line default
#line hidden
#nullable disable
            WriteLiteral("\"]).text()) + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
#nullable restore
#line 160 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                                                                                                                                                                                                                                                                 Write(SharedLocalizer["Delete"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</a>\";\r\n");
#nullable restore
#line 161 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                        }

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
#nullable restore
#line 168 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
#nullable restore
#line 172 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                        Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                info: \"");
#nullable restore
#line 173 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                   Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                infoEmpty: \"");
#nullable restore
#line 174 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                      Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                infoFiltered: \"");
#nullable restore
#line 175 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                          Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                zeroRecords: \"");
#nullable restore
#line 176 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                        Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                search: \"");
#nullable restore
#line 177 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                    Write(SharedLocalizer["Search:"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                paginate: {
                                first: """);
#nullable restore
#line 179 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                                    Write(SharedLocalizer["First"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    last: \"");
#nullable restore
#line 180 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                      Write(SharedLocalizer["Last"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    next: \"");
#nullable restore
#line 181 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                      Write(SharedLocalizer["Next"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\",\r\n                    previous: \"");
#nullable restore
#line 182 "/mnt/Jenkins/build_workspace/repositories/documentservice/Tools/repo_v7/EaInfoportT3.WebPortal/Views/Repository/Detail_Scenario.cshtml"
                          Write(SharedLocalizer["Previous"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@""",
                }
            }
        });

        $(""#repository-detail-scenario tbody"").on(""click"", ""td.details-control"", function() {
            var tr = $(this).closest(""tr"");
            var row = table.row(tr);

            if(row.child.isShown()) {
                row.child.hide();
                tr.removeClass(""shown"");
            } else {
                row.child(formatChildRow(row.data())).show();
                tr.addClass(""shown"");
                tr.next().addClass(""cssFinalTable"");
            }
        });
    });
</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
