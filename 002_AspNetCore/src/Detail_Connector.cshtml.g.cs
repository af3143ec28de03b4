[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Connector), @"mvc.1.0.view", @"/Views/Repository/Detail_Connector.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    
#line 2 "/Views/Repository/Detail_Connector.cshtml"
using System;
    
#line default
#line hidden
#line 3 "/Views/Repository/Detail_Connector.cshtml"
using System.Web;
    
#line default
#line hidden
#line 4 "/Views/Repository/Detail_Connector.cshtml"
    
#line default
#line hidden
#line 5 "/Views/Repository/Detail_Connector.cshtml"
    
#line default
#line hidden
#line 6 "/Views/Repository/Detail_Connector.cshtml"
using Calvovia.AspNetCore.Enumeration;
    
#line default
#line hidden
#line 7 "/Views/Repository/Detail_Connector.cshtml"
using Calvovia.AspNetCore.Identity;
    
#line default
#line hidden
#line 8 "/Views/Repository/Detail_Connector.cshtml"
using EaInfoportT3.Controllers;
    
#line default
#line hidden
#line 9 "/Views/Repository/Detail_Connector.cshtml"
using EaInfoportT3.Models;
    
#line default
#line hidden
#line 10 "/Views/Repository/Detail_Connector.cshtml"
    
#line default
#line hidden
#line 1 "/Views/Repository/Detail_Connector.cshtml"
using EaInfoportT3;
    
#line default
#line hidden
#line 2 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.AspNetCore.Html;
    
#line default
#line hidden
#line 3 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.AspNetCore.Http;
    
#line default
#line hidden
#line 4 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;
    
#line default
#line hidden
#line 5 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.AspNetCore.Razor.TagHelpers;
    
#line default
#line hidden
#line 6 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.AspNetCore.Authorization;
    
#line default
#line hidden
#line 7 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.EntityFrameworkCore;
    
#line default
#line hidden
#line 8 "/Views/Repository/Detail_Connector.cshtml"
using Microsoft.Extensions.Configuration;
    
#line default
#line hidden
#line 9 "/Views/Repository/Detail_Connector.cshtml"
using EaInfoportT3.Models.RepositoryViewModels;
    
#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a22854c5242d9c1da28b667c2858028aa33f654b", @"/Views/Repository/Detail_Connector.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Connector : Microsoft.AspNetCore.Mvc.Razor.RazorPage<ElementPropertyViewModel<string>>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(82, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 1 "/Views/Repository/Detail_Connector.cshtml"
  
    Layout = null;

#line default
#line hidden
            BeginContext(103, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 3 "/Views/Repository/Detail_Connector.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Connectors";

#line default
#line hidden
            BeginContext(161, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Views/Repository/Detail_Connector.cshtml"
 

#line default
#line hidden
            BeginContext(239, 38, true);
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
            EndContext();
#line 10 "/Views/Repository/Detail_Connector.cshtml"
         foreach (System.Collections.Generic.IDictionary<string, string> row in Model.Detail.Connectors)
        {

#line default
#line hidden
            BeginContext(407, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(421, 5, true);
            WriteLiteral("  {\r\n");
            EndContext();
#line 13 "/Views/Repository/Detail_Connector.cshtml"
             foreach (var pair in row)
            {

#line default
#line hidden
            BeginContext(471, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(489, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(494, 8, false);
#line 15 "/Views/Repository/Detail_Connector.cshtml"
                  Write(pair.Key);

#line default
#line hidden
            EndContext();
            BeginContext(503, 4, true);
            WriteLiteral("\": \'");
            EndContext();
            BeginContext(509, 207, false);
#line 15 "/Views/Repository/Detail_Connector.cshtml"
                           Write(Html.Raw(HttpUtility.HtmlEncode(pair.Value ?? "").Replace("\\", "\\\\").Replace("\'", "\\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
            EndContext();
            BeginContext(717, 3, true);
            WriteLiteral("\'\r\n");
            EndContext();
#line 16 "/Views/Repository/Detail_Connector.cshtml"
                 if (!pair.Equals(row.Last()))
                {

#line default
#line hidden
            BeginContext(775, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(797, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 18 "/Views/Repository/Detail_Connector.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(836, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(850, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 20 "/Views/Repository/Detail_Connector.cshtml"
             if (!row.Equals(((System.Collections.Generic.IEnumerable<System.Collections.Generic.IDictionary<string, string>>)Model.Detail.Connectors).Last()))
            {

#line default
#line hidden
            BeginContext(995, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(1013, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 22 "/Views/Repository/Detail_Connector.cshtml"
            }
        }

#line default
#line hidden
            BeginContext(1044, 64, true);
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 27 "/Views/Repository/Detail_Connector.cshtml"
     if (Model.Creatable)
    {
        

#line default
#line hidden
            BeginContext(1557, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 30 "/Views/Repository/Detail_Connector.cshtml"
    }

#line default
#line hidden
#line 30 "/Views/Repository/Detail_Connector.cshtml"
     foreach (var pair in Model.RepoPropertyBundle)
    {
        if (pair.Key == "Connector")
        {

#line default
#line hidden
            BeginContext(1689, 257, true);
            WriteLiteral("            <table id=\"repository-detail-connector\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                            ");
            EndContext();
            BeginContext(1947, 23, false);
#line 40 "/Views/Repository/Detail_Connector.cshtml"
                       Write(Localizer["ClientName"]);

#line default
#line hidden
            EndContext();
            BeginContext(1970, 91, true);
            WriteLiteral("\r\n                        </th>\r\n                        <th>\r\n                            ");
            EndContext();
            BeginContext(2062, 25, false);
#line 43 "/Views/Repository/Detail_Connector.cshtml"
                       Write(Localizer["SupplierName"]);

#line default
#line hidden
            EndContext();
            BeginContext(2087, 33, true);
            WriteLiteral("\r\n                        </th>\r\n");
            EndContext();
#line 45 "/Views/Repository/Detail_Connector.cshtml"
                         foreach (var col in pair.Value.Item1)
                        {

#line default
#line hidden
            BeginContext(2224, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(2292, 17, false);
#line 47 "/Views/Repository/Detail_Connector.cshtml"
                           Write(Localizer[col]);

#line default
#line hidden
            EndContext();
            BeginContext(2310, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 49 "/Views/Repository/Detail_Connector.cshtml"
                        }

#line default
#line hidden
            BeginContext(2374, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 50 "/Views/Repository/Detail_Connector.cshtml"
                         if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
            BeginContext(2470, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 53 "/Views/Repository/Detail_Connector.cshtml"
                        }

#line default
#line hidden
            BeginContext(2566, 78, true);
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
            EndContext();
#line 57 "/Views/Repository/Detail_Connector.cshtml"
                     foreach (System.Collections.Generic.IDictionary<string, string> row in Model.Detail.Connectors)
                    {

#line default
#line hidden
            BeginContext(2805, 147, true);
            WriteLiteral("                        <tr>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td></td>\r\n");
            EndContext();
#line 62 "/Views/Repository/Detail_Connector.cshtml"
                             foreach (var col in pair.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(3064, 36, true);
            WriteLiteral("                                <td>");
            EndContext();
            BeginContext(3102, 12, false);
#line 64 "/Views/Repository/Detail_Connector.cshtml"
                               Write(row[col]);

#line default
#line hidden
            EndContext();
            BeginContext(3115, 7, true);
            WriteLiteral("</td>\r\n");
            EndContext();
#line 65 "/Views/Repository/Detail_Connector.cshtml"
                            }

#line default
#line hidden
            BeginContext(3153, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 66 "/Views/Repository/Detail_Connector.cshtml"
                             if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
            BeginContext(3257, 77, true);
            WriteLiteral("                                <td>\r\n                                </td>\r\n");
            EndContext();
#line 69 "/Views/Repository/Detail_Connector.cshtml"
                            }

#line default
#line hidden
            BeginContext(3365, 31, true);
            WriteLiteral("                        </tr>\r\n");
            EndContext();
#line 71 "/Views/Repository/Detail_Connector.cshtml"
                    }

#line default
#line hidden
            BeginContext(3419, 260, true);
            WriteLiteral("                </tbody>\r\n                <tfoot>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                        </th>\r\n");
            EndContext();
#line 82 "/Views/Repository/Detail_Connector.cshtml"
                         foreach (var col in pair.Value.Item1)
                        {

#line default
#line hidden
            BeginContext(3783, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(3851, 17, false);
#line 84 "/Views/Repository/Detail_Connector.cshtml"
                           Write(Localizer[col]);

#line default
#line hidden
            EndContext();
            BeginContext(3869, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 86 "/Views/Repository/Detail_Connector.cshtml"
                        }

#line default
#line hidden
            BeginContext(3933, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 87 "/Views/Repository/Detail_Connector.cshtml"
                         if (Model.Editable || Model.Deletable)
                        {

#line default
#line hidden
            BeginContext(4029, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 90 "/Views/Repository/Detail_Connector.cshtml"
                        }

#line default
#line hidden
            BeginContext(4125, 75, true);
            WriteLiteral("                    </tr>\r\n                </tfoot>\r\n            </table>\r\n");
            EndContext();
#line 94 "/Views/Repository/Detail_Connector.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(4218, 111, true);
            WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
            EndContext();
#line 103 "/Views/Repository/Detail_Connector.cshtml"
             foreach (var pair in Model.RepoPropertyBundle)
            {
                if (pair.Key == "Connector")
                {
                    

#line default
#line hidden
            BeginContext(4459, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(4481, 54, true);
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 106 "/Views/Repository/Detail_Connector.cshtml"
                     foreach (var row in pair.Value.Item2)
                    {

#line default
#line hidden
            BeginContext(4609, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(4635, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 107 "/Views/Repository/Detail_Connector.cshtml"
                         foreach (var inner in row)
                        {

#line default
#line hidden
            BeginContext(4707, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4741, 17, true);
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(4760, 10, false);
#line 109 "/Views/Repository/Detail_Connector.cshtml"
                              Write(inner.Size);

#line default
#line hidden
            EndContext();
            BeginContext(4771, 44, true);
            WriteLiteral("\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(4817, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(4829, 21, false);
#line 110 "/Views/Repository/Detail_Connector.cshtml"
                                     Write(Localizer[inner.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(4851, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
#line 111 "/Views/Repository/Detail_Connector.cshtml"
                                    

#line default
#line hidden
            BeginContext(4866, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(4904, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(4955, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(4968, 10, false);
#line 112 "/Views/Repository/Detail_Connector.cshtml"
                      Write(inner.Name);

#line default
#line hidden
            EndContext();
            BeginContext(4979, 39, true);
            WriteLiteral("+\r\n                                    ");
            EndContext();
            BeginContext(5020, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(5068, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 114 "/Views/Repository/Detail_Connector.cshtml"
                        }

#line default
#line hidden
            BeginContext(5112, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(5138, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 115 "/Views/Repository/Detail_Connector.cshtml"
                    }

#line default
#line hidden
            BeginContext(5174, 21, true);
            WriteLiteral("                     ");
            EndContext();
            BeginContext(5197, 62, true);
            WriteLiteral("  \"<td colspan=\\\"2\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(5261, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(5272, 23, false);
#line 117 "/Views/Repository/Detail_Connector.cshtml"
                                 Write(Localizer["ClientName"]);

#line default
#line hidden
            EndContext();
            BeginContext(5295, 49, true);
            WriteLiteral("</label>\" +\r\n                                    ");
            EndContext();
            BeginContext(5346, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(5397, 84, true);
            WriteLiteral(" \"<span class=\\\"colored-href\\\" data-guid=\\\"\" +\r\n                                    ");
            EndContext();
            BeginContext(5483, 55, true);
            WriteLiteral("data.ClientGuid +\r\n                                    ");
            EndContext();
            BeginContext(5540, 45, true);
            WriteLiteral("\"\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(5587, 56, true);
            WriteLiteral(" data.ClientName +\r\n                                    ");
            EndContext();
            BeginContext(5645, 52, true);
            WriteLiteral(" \"</span > \" +\r\n                                    ");
            EndContext();
            BeginContext(5699, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(5747, 33, true);
            WriteLiteral("  \"</td>\" +\r\n                    ");
            EndContext();
            BeginContext(5782, 62, true);
            WriteLiteral("  \"<td colspan=\\\"2\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(5846, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(5857, 25, false);
#line 125 "/Views/Repository/Detail_Connector.cshtml"
                                 Write(Localizer["SupplierName"]);

#line default
#line hidden
            EndContext();
            BeginContext(5882, 49, true);
            WriteLiteral("</label>\" +\r\n                                    ");
            EndContext();
            BeginContext(5933, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(5984, 84, true);
            WriteLiteral(" \"<span class=\\\"colored-href\\\" data-guid=\\\"\" +\r\n                                    ");
            EndContext();
            BeginContext(6070, 57, true);
            WriteLiteral("data.SupplierGuid +\r\n                                    ");
            EndContext();
            BeginContext(6129, 45, true);
            WriteLiteral("\"\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(6176, 58, true);
            WriteLiteral(" data.SupplierName +\r\n                                    ");
            EndContext();
            BeginContext(6236, 52, true);
            WriteLiteral(" \"</span > \" +\r\n                                    ");
            EndContext();
            BeginContext(6290, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(6338, 33, true);
            WriteLiteral("  \"</td>\" +\r\n                    ");
            EndContext();
            BeginContext(6373, 15, true);
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 133 "/Views/Repository/Detail_Connector.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(6424, 1319, true);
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
                    },
                    {
                        ""render"": function (data, type, row) {
                            return ""<span class=\""colored-href\"" data-guid=\"""" + row[""ClientGuid""] + ""\"">"" + row[""ClientName""] + ""</span>"";
                        },
                        ""targets"": 0
                    },
                    {
   ");
            WriteLiteral("                     \"render\": function (data, type, row) {\r\n                            return \"<span class=\\\"colored-href\\\" data-guid=\\\"\" + row[\"SupplierGuid\"] + \"\\\">\" + row[\"SupplierName\"] + \"</span>\";\r\n                        },\r\n                        \"targets\": 0\r\n                    }\r\n");
            EndContext();
#line 167 "/Views/Repository/Detail_Connector.cshtml"
                     foreach (var pair in Model.RepoPropertyBundle)
                    {
                        if (pair.Key == "Connector")
                        {
                            foreach (var col in pair.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(7971, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(8005, 38, true);
            WriteLiteral("  ,{\r\n                                ");
            EndContext();
            BeginContext(8045, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(8060, 6, false);
#line 173 "/Views/Repository/Detail_Connector.cshtml"
                                Write(col);

#line default
#line hidden
            EndContext();
            BeginContext(8067, 35, true);
            WriteLiteral("\"\r\n                                ");
            EndContext();
            BeginContext(8104, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 175 "/Views/Repository/Detail_Connector.cshtml"
                            }
                        }
                    }

#line default
#line hidden
            BeginContext(8190, 24, true);
            WriteLiteral("                        ");
            EndContext();
#line 178 "/Views/Repository/Detail_Connector.cshtml"
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(8292, 145, true);
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 182 "/Views/Repository/Detail_Connector.cshtml"
                                         if (Model.Editable)
                                        {

#line default
#line hidden
            BeginContext(8541, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(8587, 60, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(8649, 73, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                         Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(8723, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(8726, 20, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                          Write(nameof(Model.Guid));

#line default
#line hidden
            EndContext();
            BeginContext(8747, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(8750, 10, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                    Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(8761, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(8769, 10, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                            Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(8780, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(8788, 27, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                                                      Write(nameof(Calvovia.AspNetCore.Model.ModelType.Connector));

#line default
#line hidden
            EndContext();
            BeginContext(8816, 71, true);
            WriteLiteral("&Keys.Connector_ID=\" + row[\"ID\"] + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(8889, 23, false);
#line 184 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                                                                                                                              Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(8913, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 185 "/Views/Repository/Detail_Connector.cshtml"
                                        }

#line default
#line hidden
            BeginContext(8964, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 186 "/Views/Repository/Detail_Connector.cshtml"
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(9071, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(9117, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(9178, 75, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                          Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(9254, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(9257, 20, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                           Write(nameof(Model.Guid));

#line default
#line hidden
            EndContext();
            BeginContext(9278, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(9281, 10, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                     Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(9292, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(9300, 10, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                             Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(9311, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(9319, 27, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                                                       Write(nameof(Calvovia.AspNetCore.Model.ModelType.Connector));

#line default
#line hidden
            EndContext();
            BeginContext(9347, 71, true);
            WriteLiteral("&Keys.Connector_ID=\" + row[\"ID\"] + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(9420, 25, false);
#line 188 "/Views/Repository/Detail_Connector.cshtml"
                                                                                                                                                                                                                                                                 Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(9446, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 189 "/Views/Repository/Detail_Connector.cshtml"
                                        }

#line default
#line hidden
            BeginContext(9497, 220, true);
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
            EndContext();
#line 195 "/Views/Repository/Detail_Connector.cshtml"
                    }

#line default
#line hidden
            BeginContext(9727, 76, true);
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
            EndContext();
            BeginContext(9805, 45, false);
#line 199 "/Views/Repository/Detail_Connector.cshtml"
                       Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(9851, 27, true);
            WriteLiteral("\",\r\n                info: \"");
            EndContext();
            BeginContext(9880, 62, false);
#line 200 "/Views/Repository/Detail_Connector.cshtml"
                  Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(9943, 32, true);
            WriteLiteral("\",\r\n                infoEmpty: \"");
            EndContext();
            BeginContext(9977, 46, false);
#line 201 "/Views/Repository/Detail_Connector.cshtml"
                      Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(10024, 35, true);
            WriteLiteral("\",\r\n                infoFiltered: \"");
            EndContext();
            BeginContext(10061, 54, false);
#line 202 "/Views/Repository/Detail_Connector.cshtml"
                         Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(10116, 34, true);
            WriteLiteral("\",\r\n                zeroRecords: \"");
            EndContext();
            BeginContext(10152, 44, false);
#line 203 "/Views/Repository/Detail_Connector.cshtml"
                        Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(10197, 29, true);
            WriteLiteral("\",\r\n                search: \"");
            EndContext();
            BeginContext(10228, 26, false);
#line 204 "/Views/Repository/Detail_Connector.cshtml"
                    Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(10255, 73, true);
            WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
            EndContext();
            BeginContext(10330, 24, false);
#line 206 "/Views/Repository/Detail_Connector.cshtml"
                           Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(10355, 31, true);
            WriteLiteral("\",\r\n                    last: \"");
            EndContext();
            BeginContext(10388, 23, false);
#line 207 "/Views/Repository/Detail_Connector.cshtml"
                         Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(10412, 31, true);
            WriteLiteral("\",\r\n                    next: \"");
            EndContext();
            BeginContext(10445, 23, false);
#line 208 "/Views/Repository/Detail_Connector.cshtml"
                         Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(10469, 35, true);
            WriteLiteral("\",\r\n                    previous: \"");
            EndContext();
            BeginContext(10506, 27, false);
#line 209 "/Views/Repository/Detail_Connector.cshtml"
                             Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(10534, 1557, true);
            WriteLiteral(@""",
                }
            }
        });

        table.buttons().container().insertBefore(""#repository-detail-connector_filter"");
        $(""#repository-detail-connector_filter"").css(""display"", ""none"");

        $(""#repository-detail-connector tfoot th"").each(function() {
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

        $(""#repository-detail-connector tbody"").on(""click"", ""td.details-control"", function() {
            var tr = $(this).closest(""tr"");
            var row = table.row(tr);

            if(row.child.isShown()) {
                row.child.hide();
                tr.removeClass(""shown"");
            } else {
                row.child(formatChildRow(row.d");
            WriteLiteral(@"ata())).show();
                tr.addClass(""shown"");
                tr.next().addClass(""cssFinalTable"");
            }
        });
        $(document).on(""click"", ""span.colored-href"", function () {
            History.pushState(
                {
                    guid: $(this).attr(""data-guid"")
                },
                """",
                ""/Repository?guid="" + $(this).attr(""data-guid"")
            );

            $(this).closest("".ui-dialog-content"").dialog(""close"");
        });
    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<ElementPropertyViewModel<string>> Html { get; private set; }
    }
}
#pragma warning restore 1591
